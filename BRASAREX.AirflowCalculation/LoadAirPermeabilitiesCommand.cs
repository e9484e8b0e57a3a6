using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для загрузки воздухопроницаемости глухих перемычек из файла.
    /// </summary>
    internal class LoadAirPermeabilitiesCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("fd1c3e50-7321-4e62-b63f-375cacd0491a");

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
                    return "Load air permeabilities from a file";
                }
                else
                {
                    return "Загрузка воздухопроницаемости из файла";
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

            // The All files filter still allows any extension; DefaultExt is added only when the
            // user types a name without one.
            var fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = "bulk",
                Filter = filter
            };

            // ShowDialog returns a nullable bool, so both false and null count as a cancel, and
            // nothing is loaded.
            if (fileDialog.ShowDialog() != true)
            {
                return;
            }

            // Loads into the shared default service, the same one the drop handler and the project
            // save handler use.
            BulkheadPermeabilityService.Default.LoadFromFile(fileDialog.FileName);

            // The base call is reached only when a file was chosen and loading did not throw.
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
