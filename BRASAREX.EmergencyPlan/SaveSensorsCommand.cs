/*
 * Lets the user pick a target file and writes the sensors held by the shared
 * SensorsService.Default instance to it. LoadSensorsCommand reads into the same instance.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Выгрузка данных в файл.
    /// </summary>
    public class SaveSensorsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("B6481E85-2546-4BDD-AD7A-E82BD52AE1B9");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Выгрузка данных в файл." : "Uploading data to a file.";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override void Execute(object args)
        {
            string filter = IoC.LanguageIsEnglish ? "Sensors|*.xml|All files|*.*" : "Датчики|*.xml|Все файлы|*.*";
            // DefaultExt adds .xml when the user types a name without an extension.
            var dialog = new SaveFileDialog { DefaultExt = "xml", Filter = filter };

            // A cancelled dialog writes nothing and skips base.Execute.
            if (dialog.ShowDialog() != true) return;

            SensorsService.Default.SaveToFile(dialog.FileName);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
