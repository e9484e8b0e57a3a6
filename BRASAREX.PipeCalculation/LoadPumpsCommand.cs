/*
 * Lets the user pick a .pump file and loads pump templates from it into the shared pump template
 * service. The shell command base supplies the id, captions and category, and the display text
 * switches between English and Russian.
 */
using System;
using Microsoft.Win32;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class LoadPumpsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("3249afbd-4fcb-4af1-889a-76fc71019b0b");

        public override Guid Id => IdValue;

        public override String DisplayName
            => IoC.LanguageIsEnglish ? "Load pumps from a file" : "Загрузка насосов из файла";

        public override String CategoryName => IoC.Language.Text(CommonUITextModule.PipesId);

        public override void Execute(Object args)
        {
            String filter = IoC.LanguageIsEnglish ? "Pumps|*.pump|All files|*.*" : "Насосы|*.pump|Все файлы|*.*";
            OpenFileDialog openDialog = new OpenFileDialog()
            {
                DefaultExt = "pump",
                Filter = filter,
            };
            // ShowDialog returns a nullable bool, so a cancel (false) and no result (null) both
            // end the command before anything is loaded and before the base Execute runs.
            if (openDialog.ShowDialog() != true)
                return;
            ((DataDocumentService)PumpTemplateService.Default).LoadFromFile(openDialog.FileName);
            base.Execute(args);
        }

        public override Boolean CanBeAutoRepeated => false;
    }
}
