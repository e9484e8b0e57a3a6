/*
 * Lets the user pick a target file and writes the responsible persons held by the shared
 * ResponsiblePersonsService.Default instance to it. LoadResponsiblePersonsCommand reads into that
 * same instance.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Выгрузка данных в файл.
    /// </summary>
    public class SaveResponsiblePersonsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("3D69C9C3-DFD2-4FB5-804B-F67427EBC0EA");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Выгрузка данных в файл." : "Uploading data to a file.";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override void Execute(object args)
        {
            string filter = IoC.LanguageIsEnglish
                ? "Responsible persons|*.xml|All files|*.*"
                : "Ответственные лица|*.xml|Все файлы|*.*";
            // With DefaultExt set, a file name typed without an extension gets .xml added.
            var dialog = new SaveFileDialog { DefaultExt = "xml", Filter = filter };

            // Cancelling returns before any write, and base.Execute is skipped too.
            if (dialog.ShowDialog() != true) return;

            ResponsiblePersonsService.Default.SaveToFile(dialog.FileName);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
