using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для загрузки типов выработок из файла.
    /// </summary>
    internal class LoadRibTypesFromFileCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("f7fea431-f202-4e32-a488-3de5fe68de9d");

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
                    return "Load airway types from a file";
                }
                else
                {
                    return "Загрузка типов выработок из файла";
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
                filter = "Airway types|*.ribtypes|All files|*.*";
            }
            else
            {
                filter = "Типы выработок|*.ribtypes|Все файлы|*.*";
            }

            // The All files filter still allows any extension; DefaultExt is added only when the
            // user types a name without one.
            var fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = "ribtypes",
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
            RibTypeService.Default.LoadFromFile(fileDialog.FileName);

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
