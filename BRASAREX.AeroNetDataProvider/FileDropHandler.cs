/*
 * Handles dropped ".aero_net" files: FileExtension gives the extension to match, and Handle passes
 * the dropped path to the shell to open as a schema.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class FileDropHandler : IFileDropHandler
    {
        public string FileExtension
        {
            get { return ".aero_net"; }
        }

        public void Handle(string fileName)
        {
            // A null path is rejected before the shell sees it.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            IoC.Shell.OpenSchemaFromFile(fileName);
        }
    }
}
