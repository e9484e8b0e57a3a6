using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для сохранения воздухопроницаемости глухих перемычек в файл.
    /// </summary>
    internal class SaveAirPermeabilitiesCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("03fdb046-40f4-4cd9-aff8-bd7399310eda");

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Видимое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Save the air permeabilities to a file";
                }
                else
                {
                    return "Сохранение воздухопроницаемости в файл";
                }
            }
        }

        /// <summary>
        /// Имя категории в панели управления.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        /// <summary>
        /// Выполнить.
        /// </summary>
        /// <param name="args">Аргументы команды.</param>
        public override void Execute(object args)
        {
            string filter;

            if (IoC.LanguageIsEnglish)
            {
                filter = "Permeabilities|*.bulk|All files|*.*";
            }
            else
            {
                filter = "Воздухопроницаемость|*.bulk|Все файлы|*.*";
            }

            // DefaultExt adds .bulk when the user types a name without an extension.
            var fileDialog = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "bulk",
                Filter = filter
            };

            // Both a cancel and a null result leave the disk untouched.
            if (fileDialog.ShowDialog() != true)
            {
                return;
            }

            // Writes the shared default list, the same one that is saved with the project.
            BulkheadPermeabilityService.Default.SaveToFile(fileDialog.FileName);

            // The base call is reached only when a file was chosen and saving did not throw.
            base.Execute(args);
        }

        /// <summary>
        /// Можно ли автоматически вызывать данную команду путём удержания основной клавиши сочетания клавиш.
        /// </summary>
        /// <remarks>
        /// Например, автоповорот вокруг оси.
        /// </remarks>
        public override bool CanBeAutoRepeated => false;
    }
}
