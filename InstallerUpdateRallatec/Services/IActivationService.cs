using System;

namespace InstallerUpdateRallatec.Services
{
    /// <summary>
    /// Интерфейс, который описывает методы получения лицензионных ключей
    /// </summary>
    public interface IActivationService
    {
        /// <summary>
        /// Метод, для данного модуля получает лицензионный ключ
        /// </summary>
        /// <param name="moduleId">Идентификатор модуля.</param>
        /// <returns>Возвращает лицензионный ключ для модуля.</returns>
        string ModuleLicenseKey(Guid moduleId);

        /// <summary>
        /// Метод получения основного лицензионного ключа
        /// </summary>
        /// <returns>Возвращает ключ лицензии.</returns>
        string DefaultLicenseKey();
    }
}
