using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для открытия редактора шаблонов вентиляторов в главном меню.
    /// </summary>
    internal class OpenFanTemplateEditorCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d536f1f6-69c3-4d02-805a-8e49067f3bb5");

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
                    return "Open the fan editor";
                }
                else
                {
                    return "Открытие редактора вентиляторов";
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
            var setElements = new FanTemplateForm();
            // The owner is set before ShowDialog, so the modal form stays tied to the shell
            // window.
            setElements.Owner = IoC.Shell.OwnerForDialogs;
            // The dialog result is not checked, so the base call runs whether the user confirmed
            // or cancelled.
            setElements.ShowDialog();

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
