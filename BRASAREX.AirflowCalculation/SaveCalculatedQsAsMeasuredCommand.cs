using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Shell command that copies every airway's calculated flow into its measured flow as one
	/// undoable action.
	/// </summary>
	internal class SaveCalculatedQsAsMeasuredCommand: ShellCommandBase
    {
	    public static readonly Guid IdValue = new Guid("14bbb177-4f81-41e2-b4a1-708c089e6b19");

	    public override Guid Id
	    {
		    get { return IdValue; }
	    }

	    /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get { return (IoC.LanguageIsEnglish ? "Save the calculated air quantities as the measured ones" : "Сохранение модельных расходов в качестве фактических"); }
        }

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        ///
        /// <param name="args">
        /// Экземпляр типа System.Object.
        /// </param>
        public override void Execute(object args)
        {
            var task = new SaveCalculatedQsAsMeasuredTask();
            // Runs synchronously. The message below appears only after all airways are updated.
            task.Run();
            var message = IoC.LanguageIsEnglish
                ? "The calculated air quantities were saved as the measured ones."
                : "Текущие модельные расходы в выработках сохранены в качестве фактических расходов.";
            IoC.MessageBox.ShowMessage(message);
            // Base logic runs after the confirmation has been shown.
            base.Execute(args);
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // Not auto-repeated; it is a one-off bulk change.
            get { return false; }
        }
    }
}
