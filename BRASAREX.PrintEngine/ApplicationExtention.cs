/*
 * Adds two WPF helper extensions. One strips the minimize box from a window's Win32 style through
 * user32 GetWindowLong and SetWindowLong. The other lets the dispatcher drain its queued work
 * before returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace BRASAREX.PrintEngine
{
    public  static class ApplicationExtention
    {
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        internal static void HideMinimizeButton(this Window window)
        {
            // The handle is only valid once the window has a Win32 source, so call this after the
            // window is shown or source-initialized.
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            int currentStyle = GetWindowLong(hwnd, GWL_STYLE);

            SetWindowLong(hwnd, GWL_STYLE, (currentStyle & ~WS_MINIMIZEBOX));
        }

        public static void DoEvents(this Application source)
        {
            if (source == null)
            {
                return;
            }

            // Invoking an empty delegate at Background priority blocks until queued operations of
            // higher priority, such as rendering and input, have run.
            source.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        }
    }
}
