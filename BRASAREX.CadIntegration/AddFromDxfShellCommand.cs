/*
 * Imports a schema from a DXF file. The user first picks a file, and the chosen path is wrapped in
 * a DxfSchemaProvider. ImportForm is then shown over that provider, owned by the shell's dialog
 * owner. Cancelling either dialog returns before base.Execute, so the base step runs only after
 * the import form is confirmed.
 */
using Microsoft.Win32;

using BRASAREX.WelmeRen.Common;

using System;

namespace BRASAREX.CadIntegration
{
    internal class AddFromDxfShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("cc80b2d7-699d-4086-bfc8-6b04c628844d");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Add a schema from a DXF file" : "Добавить схему из DXF файла";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public override void Execute(object args)
        {
            var filter = IoC.LanguageIsEnglish ? "DXF files|*.dxf|All files|*.*" : "DXF файлы|*.dxf|Все файлы|*.*";
            var dialog = new OpenFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The provider receives only the selected path; this method opens no file itself.
            var schemaProvider = new DxfSchemaProvider(dialog.FileName);
            var window = new ImportForm(schemaProvider)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            if (window.ShowDialog() != true)
            {
                return;
            }

            // Reached only when both the file dialog and ImportForm returned true.
            base.Execute(args);
        }
    }
}
