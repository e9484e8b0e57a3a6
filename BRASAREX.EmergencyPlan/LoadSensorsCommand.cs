/*
 * Lets the user pick an XML file and loads sensors from it into the shared SensorsService.Default
 * instance, which SaveSensorsCommand also writes from.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Загрузка данных из файла.
    /// </summary>
    public class LoadSensorsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("1EA7B563-99F8-4D5A-A940-52DD35159A10");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Загрузка данных из файла." : "Loading data from a file.";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override void Execute(object args)
        {
            // The filter follows the UI language; XML is listed first in both versions, so it is
            // the filter shown at first.
            string filter = IoC.LanguageIsEnglish ? "Sensors|*.xml|All files|*.*" : "Датчики|*.xml|Все файлы|*.*";
            var dialog = new OpenFileDialog { DefaultExt = "xml", Filter = filter };

            // Cancelling the dialog skips both the load and base.Execute.
            if (dialog.ShowDialog() != true) return;

            SensorsService.Default.LoadFromFile(dialog.FileName);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
