using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для сохранения вентиляторов в файл.
    /// </summary>
    internal class SaveFanTemplatesCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a872fa6d-8d66-48a1-a4ae-71cf6be1869f");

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
                    return "Save the fans to a file";
                }
                else
                {
                    return "Сохранение вентиляторов в файл";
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
                filter = "Fans|*.vent|All files|*.*";
            }
            else
            {
                filter = "Вентиляторы|*.vent|Все файлы|*.*";
            }

            // DefaultExt adds .vent when the user types a name without an extension.
            var fileDialog = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "vent",
                Filter = filter
            };

            // Both a cancel and a null result leave the disk untouched.
            if (fileDialog.ShowDialog() != true)
            {
                return;
            }

            // Writes the shared default fan list, the same one that is saved with the project.
            FanTemplateService.Default.SaveToFile(fileDialog.FileName);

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
