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

            // The false flag opens the file in place of the current schema; the add path passes
            // true.
            IoC.Shell.OpenExternalSchemeFile(fileName, false);
        }
    }
}
