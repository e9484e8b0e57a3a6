using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для сохранения типов выработок в файл.
    /// </summary>
    internal class SaveRibTypesToFileCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("b4756e4f-5f96-474e-bbdc-92750b64a5de");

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
                    return "Save the airway types to a file";
                }
                else
                {
                    return "Сохранение типов выработок в файл";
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

            // DefaultExt adds .ribtypes when the user types a name without an extension.
            var fileDialog = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = "ribtypes",
                Filter = filter
            };

            // Both a cancel and a null result leave the disk untouched.
            if (fileDialog.ShowDialog() != true)
            {
                return;
            }

            // Writes the shared default airway type list, the same one that is saved with the
            // project.
            RibTypeService.Default.SaveToFile(fileDialog.FileName);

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
