/*
 * Registers a file extension with the running executable under HKEY_CLASSES_ROOT and reports the
 * outcome to the user. SetAssociationSafely checks IsAssociated and asks before overwriting an
 * existing entry. It then calls Associate, which writes the extension, program ID, icon and
 * open-command keys.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public class FileAssociation
    {
        /// <summary>
        /// Sets the extension key's default value to progId. Under the progId key it then writes
        /// the description, a DefaultIcon key and a Shell\Open\Command key, each only when its
        /// argument is not null. With an empty progId only the extension key is written. The
        /// command is application followed by a quoted placeholder for the opened file, so app.exe
        /// gives app.exe "%1".
        /// </summary>
        public static void Associate(string extension, string progId, string description, string icon, string application)
        {
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension);
            if (registryKey != null)
            {
                registryKey.SetValue("", progId);
            }
            if (!String.IsNullOrEmpty(progId))
                using (Microsoft.Win32.RegistryKey progIdKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId))
                {

                    if (progIdKey != null)
                    {

                        if (description != null)
                            progIdKey.SetValue("", description);

                        if (icon != null)
                            using (Microsoft.Win32.RegistryKey iconKey = progIdKey.CreateSubKey("DefaultIcon"))
                            {
                                if (iconKey != null)
                                {
                                    iconKey.SetValue("", icon);
                                }
                            }
                        if (application != null)
                            using (Microsoft.Win32.RegistryKey openCommandKey = progIdKey.CreateSubKey(@"Shell\Open\Command"))
                            {
                                if (openCommandKey != null)
                                {
                                    openCommandKey.SetValue("", application + " \"%1\"");
                                }
                            }
                    }
                }
        }

        /// <summary>
        /// Проверяет, ассоциировано ли расширение с какой-либо программой.
        /// </summary>
        /// <param name="extension">Расширение файла. Например, ".eplx".</param>
        public static bool IsAssociated(string extension)
        {
            // Any existing key named after the extension counts, whatever it points to; the key is
            // opened read-only.
            return Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension, false) != null;
        }
        /// <summary>
        /// Ставит ассоциацию расширения с программой exe, запущенной в данный момент.
        /// Если ассоциация уже существует, то спрашивает у пользователя подтверждение на повторную ассоциацию.
        /// </summary>
        public static void SetAssociationSafely(string extension)
        {
            try
            {
                if (IsAssociated(extension))
                {
                    string message = IoC.LanguageIsEnglish
                        ? "The " + extension +
                          " file extension has already been registered. Do you want to register the file extension again?"
                        : "Для файлов схем " + extension +" уже существует ассоциация. Задать ассоциацию заново?";
                    // Only an explicit No cancels; any other answer goes on to register again.
                    if (IoC.MessageBox.ShowAskMessage(message, false) == MessageBoxResult.No)
                        return;
                }
                // The program ID and description are fixed. The icon is brasarex_file.ico in the
                // running executable's folder, and the open command launches that executable.
                Associate(extension, "IxleRel.ePLA", "RallaTec",
                    Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\brasarex_file.ico",
                    Process.GetCurrentProcess().MainModule.FileName);
                string successMessage = IoC.LanguageIsEnglish
                    ? "The file extension has been registered successfully."
                    : "Задание ассоциации прошло успешно.";
                IoC.MessageBox.ShowMessage(successMessage);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Writing under HKEY_CLASSES_ROOT without administrator rights raises
                // UnauthorizedAccessException. Other exceptions are not caught here and propagate
                // to the caller.
                string errorMess = IoC.LanguageIsEnglish
                    ? "The current user doesn't have the necessary permissions. Please, try to run the program with the administrative privileges.\n\n"
                    : "У вас не хватает прав, чтобы установить ассоциацию с расширением файла. Попробуйте запустить программу от имени администратора.\n\n";
                IoC.MessageBox.ShowError(errorMess + ex.Message);
            }
        }
    }
}
