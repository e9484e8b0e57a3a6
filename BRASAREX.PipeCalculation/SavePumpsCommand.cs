/*
 * Lets the user choose a .pump file name and writes the pump templates held by the shared pump
 * template service to that file. It mirrors the load command but uses a save dialog.
 */
using System;
using Microsoft.Win32;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class SavePumpsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("812613fc-2884-4e13-aaea-c2c7195bb063");

        public override Guid Id => IdValue;

        public override String DisplayName
            => IoC.LanguageIsEnglish ? "Save the pumps to a file" : "Сохранение насосов в файл";

        public override String CategoryName => IoC.Language.Text(CommonUITextModule.PipesId);

        public override void Execute(Object args)
        {
            String filter = IoC.LanguageIsEnglish ? "Pumps|*.pump|All files|*.*" : "Насосы|*.pump|Все файлы|*.*";
            SaveFileDialog saveDialog = new SaveFileDialog()
            {
                DefaultExt = "pump",
                Filter = filter,
            };
            // A null or false dialog result means the user cancelled, so nothing is written and
            // the base Execute is skipped.
            if (saveDialog.ShowDialog() != true)
                return;
            ((DataDocumentService)PumpTemplateService.Default).SaveToFile(saveDialog.FileName);
            base.Execute(args);
        }

        public override Boolean CanBeAutoRepeated => false;
    }
}
