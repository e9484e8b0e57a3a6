/*
 * Opens a dropped .pla file as a schema in a new shell window, obtained through IoC.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
    internal class FileDropHandler : IFileDropHandler
    {
        public string FileExtension
        {
            get { return ".pla"; }
        }

        public void Handle(string fileName)
        {
            // A null name is rejected before the shell is ever reached.
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            IoC.Shell.OpenSchemaFromFileInNewWindow(fileName);
        }
    }
}
