using System;

namespace InstallerUpdateRallatec.Services
{
    /// <summary>
    /// Описывает общие члены всех модулей
    /// </summary>
    public interface IModuleInfo
    {
        /// <summary>
        /// Идентификатор модуля
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Отображаемое имя модуля
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Группа модулей, например 'ControlPoints'
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Версия модуля
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Метод, инициализирующий модуль
        /// </summary>
        void Initialize();

        /// <summary>
        /// Строковое значение лицензии
        /// </summary>
        string IsLicensedStr { get; }  
    }
}
