using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Shell command that points airway directions along the calculated flow.
	/// </summary>
	internal class SetRibDirectionsCommand: ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("d747a05c-3b5b-45df-ac85-5c0b6e3de8d7");

        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get { return (IoC.LanguageIsEnglish ? "Align airways' directions with the calculated airflow" : "Задание направления выработок по направлению модельных расходов"); }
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
            // Runs synchronously, before the confirmation message.
            new SetRibDirectionsTask().Run();
            var message = IoC.LanguageIsEnglish
                ? "The airway directions were pointed towards the corresponding calculated airflow."
                : "Направления выработок были приведены в соответствие с модельными расходами.";
            IoC.MessageBox.ShowMessage(message);
            // Base logic runs after the message has been shown.
            base.Execute(args);
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // Not auto-repeated.
            get { return false; }
        }
    }
}
