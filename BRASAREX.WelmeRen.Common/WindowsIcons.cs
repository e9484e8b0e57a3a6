using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary> 
    /// Windows icon class 
    /// </summary> 
    public static class WindowsIcons
    {
        /// <summary> 
        /// System icon size 
        /// </summary> 
        public enum SystemIconSize
        {
            /// <summary> 
            /// 32-by-32 pixel 
            /// </summary> 
            Large,
            /// <summary> 
            /// 16-by-16 pixel 
            /// </summary> 
            Small
        }

        /// <summary> 
        /// API to extract icons from files 
        /// </summary> 
        /// <param name="lpszFile">File name</param> 
        /// <param name="nIconIndex">index</param> 
        /// <param name="phIconLarge">Icon</param> 
        /// <param name="phIconSmall">icon</param> 
        /// <param name="nIcons">Icon Quantity</param> 
        /// <returns></returns> 
        [DllImport("Shell32",EntryPoint = "ExtractIconEx",CharSet = CharSet.Auto)]
        private static extern int ExtractIconEx([MarshalAs(UnmanagedType.LPTStr)] string lpszFile,
            int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

        [DllImport("User32", EntryPoint = "DestroyIcon")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary> 
        /// Get the corresponding icon by extension 
        /// </summary> 
        /// <param name="extension">.xxx (with dot)</param> 
        /// <param name="size">Large or small icon</param> 
        public static Icon IconFromExtension(string extension, SystemIconSize size)
        {
            // A null extension is rejected, but an empty string is not checked and fails on the
            // index below.
            if (extension==null)
            {
                throw new ArgumentNullException("extension");
            }
            // Accepts both "txt" and ".txt"; the registry key under ClassesRoot always starts with
            // a dot.
            if (extension[0] != '.')
            {
                extension = "." + extension;
            }

            try
            {
                //Read the registration table to obtain the file type 
                Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);
                if (root == null)
                    return null;

                string[] names = root.GetValueNames();
                // The default value of the extension key names the file type key, whose
                // DefaultIcon subkey holds the icon location.
                var regkey = root.GetValue("");
                if (regkey == null)
                    return null;

                Microsoft.Win32.RegistryKey root_key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(regkey.ToString());
                if (root_key == null)
                    return null;

                Microsoft.Win32.RegistryKey rkey = root_key.OpenSubKey("DefaultIcon");
                if (rkey == null)
                    return null;

                //Read the registration table to obtain the path and icon 
                string[] temp = rkey.GetValue("").ToString().Split(',');

                // DefaultIcon holds "path,index"; without an index part the first icon (index 0)
                // is used.
                string num = "0";
                if (temp.Length > 1 && temp[1] != null)
                {
                    num = temp[1];
                }

                IntPtr[] large=new IntPtr[1]; 
                IntPtr[] small = new IntPtr[1];
                // Only one icon is requested; Convert.ToInt16 throws on a non-numeric or
                // out-of-range index, and only SecurityException is caught below.
                ExtractIconEx(temp[0], Convert.ToInt16(num), large, small, 1);

                // If extraction found nothing, the handle stays zero and no icon is returned.
                IntPtr handle = size == SystemIconSize.Large ? large[0] : small[0];
                Icon icon = handle == IntPtr.Zero ? null : (Icon)Icon.FromHandle(handle).Clone();
                if (large[0] != IntPtr.Zero)
                    DestroyIcon(large[0]);
                if (small[0] != IntPtr.Zero)
                    DestroyIcon(small[0]);
                return icon;
            }
            catch (SecurityException)
            {
                return null;
            }
        }
    }
}
