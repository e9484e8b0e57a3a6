using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Команда для открытия редактора типов выработок в главном меню.
    /// </summary>
    internal class OpenRibTypeEditorCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0bf6d513-9c48-4bea-bf65-181a989cf8e0");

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
                    return "Open the airway type editor";
                }
                else
                {
                    return "Открытие редактора типов выработок";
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
            var form = new RibTypesForm();
            // The owner is set before ShowDialog, so the modal form stays tied to the shell
            // window.
            form.Owner = IoC.Shell.OwnerForDialogs;

            // Both a cancel and a null result leave the scene as it is, and the base call is
            // skipped.
            if (form.ShowDialog() != true)
            {
                return;
            }

            var scene = IoC.Scene;
            // Redraws the scene after a confirmed edit, so airways pick up the changed type data.
            scene.Refresh();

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
