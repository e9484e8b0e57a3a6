using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для открытия редактора воздухопроницаемости в главном меню.
    /// </summary>
    internal class OpenAirPermeabilityEditorCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("59471732-4908-4f9b-8713-9072f0c37199");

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
                    return "Open the air permeability editor";
                }
                else
                {
                    return "Открытие редактора воздухопроницаемости";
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
            var setElements = new BulkheadPermeabilityForm();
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
