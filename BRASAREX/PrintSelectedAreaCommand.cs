namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для печати выделенной области
    /// </summary>
    internal class PrintSelectedAreaCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("b981c436-286e-4938-ad32-2bb6eafba9ad");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Print a selected area" : "Печать выделенной области";

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // This does not print immediately; it switches the scene to an area selection
            // algorithm, and printing follows once the user has chosen an area.
            IoC.Algorithm.ReplaceCurrentAlgorithm(new SetExportAreaAlgorithm());

            // Unlike the other commands here, this one may auto-repeat while its key combination
            // is held.
            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => true;
    }
}
