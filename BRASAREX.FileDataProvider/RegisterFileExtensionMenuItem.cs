using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда меню "Register file extension".
    /// </summary>
    internal class RegisterFileExtensionMenuItem : MenuItemBase
    {
        #region MenuItemBase

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string Name => "RegisterBrasarexFileExtension";

        /// <summary>
        /// Наименование корневого пункта меню для команды.
        /// </summary>
        public override string ParentMenuName => "Service";

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Register *.brasarex File Extension" : "Зарегистрировать расширение *.brasarex";

        /// <summary>
        /// Порядковый номер команды.
        /// </summary>
        public override double OrderIndex => 3.9;

        /// <summary>
        /// Иконка команды.
        /// </summary>
        public override ImageSource Icon => null;

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        public override void Execute()
        {
            // A new command object is created on each click, so nothing is kept between
            // registrations.
            new RegisterFileExtensionCommand().Execute(null);
            // The base runs only after the registration command.
            base.Execute();
        }
        #endregion
    }
}
