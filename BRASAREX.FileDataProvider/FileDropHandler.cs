using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Lets the shell open files with the plug-in extension that are dropped on the window.
    /// </summary>
    internal class FileDropHandler : IFileDropHandler
    {
        /// <summary>
        /// Includes the leading dot; the shell matches dropped files against this value.
        /// </summary>
        public string FileExtension => ".brasarex";

        public void Handle(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            // The shell picks the provider by the extension, so a dropped file opens in place of the
            // current schema whichever provider (database, .pla) holds it.
            IoC.Shell.OpenSchemaFromFile(fileName);
        }
    }
}
