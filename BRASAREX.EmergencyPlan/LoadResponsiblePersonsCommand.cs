/*
 * Lets the user pick an XML file and loads responsible persons from it into the shared
 * ResponsiblePersonsService.Default instance; SaveResponsiblePersonsCommand writes from that same
 * instance.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Загрузка данных из файла.
    /// </summary>
    public class LoadResponsiblePersonsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("60BBEEC1-9776-4D4C-A4BD-B46CE9995B6C");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Загрузка данных из файла." : "Loading data from a file.";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override void Execute(object args)
        {
            // The filter text follows the UI language; both versions list XML first, so the dialog
            // opens filtered to *.xml.
            string filter = IoC.LanguageIsEnglish ? "Responsible persons|*.xml|All files|*.*" : "Ответственные лица|*.xml|Все файлы|*.*";
            var dialog = new OpenFileDialog { DefaultExt = "xml", Filter = filter };

            // A cancelled dialog returns before anything is loaded, and base.Execute is not
            // reached.
            if (dialog.ShowDialog() != true) return;

            ResponsiblePersonsService.Default.LoadFromFile(dialog.FileName);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
