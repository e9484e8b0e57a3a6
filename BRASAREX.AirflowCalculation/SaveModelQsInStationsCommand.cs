using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Сохранить модельные расходы в станциях
    /// </summary>
    internal class SaveModelQsInStationsCommand: ShellCommandBase
    {
	    /// <summary>
	    /// Идентификатор команды.
	    /// </summary>
	    public static readonly Guid IdValue = new Guid("4462ca29-69c9-41f0-9580-625d0185773d");

	    /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish 
                                                ? "Save the calculated air quantities in the stations" 
                                                : "Сохранение модельных расходов в замерные станции";

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        /// <param name="args"> Экземпляр типа System.Object. </param>
        public override void Execute(object args)
        {
            var task = new SaveModelQsInStationsTask();
            // The callback receives false when the scheme has no stations, so a distinct message
            // is shown.
            task.Run(success =>
            {
                var messageText = IoC.LanguageIsEnglish
                                    ? "The calculated air quantities were saved in the stations."
                                    : "Текущие модельные расходы были сохранены в замерные станции.";
                var failureText = IoC.LanguageIsEnglish
                                      ? "Stations not found."
                                      : "Не найдено ни одной замерной станции.";
                var text = success ? messageText : failureText;
                IoC.MessageBox.ShowMessage(text);
            });
            // Runs whether or not any station was found.
            base.Execute(args);
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // Not auto-repeated; each run adds new measurements.
            get { return false; }
        }
    }
}
