namespace ProductLicensingWebApi.Enums
{
    /// <summary>
    /// Коды ошибок при обработке запроса на обновление
    /// </summary>
    public enum UpdatingErrorCodes
    {
        /// <summary>
        /// Никакой ошибки нет.
        /// </summary>
        NoError = 0,
        /// <summary>
        /// Сообщение имеет неверный формат.
        /// </summary>
        BadMessageFormat = 1001,
        /// <summary>
        /// Никакого обновления не требуется.
        /// </summary>
        NoUpdateNeeded = 1002,
        /// <summary>
        /// Неправильно указан ключ продукта.
        /// </summary>
        IncorrectLicenseKey = 1003,
        /// <summary>
        ///  Лицензионный ключ не активирован для указанной машины.
        /// </summary>
        NotActivatedMachineKey = 1005 - 1,
        /// <summary>
        /// Активация ключа на компьютере была заблокирована.
        /// </summary>
        ActivationWasBlocked = 1006,
        /// <summary>
        /// Файл с обновлением отсутствует.
        /// </summary>
        NoInstallPackage = 1007,
        /// <summary>
        /// Не указан лицензионный ключ.
        /// </summary>
        LicenseKeyRequired = 1008,
        /// <summary>
        /// По лицензионному ключу уже нельзя получать обновления.
        /// </summary>
        LicenseKeyIsOutdated = 1009,
        /// <summary>
        /// Лицензионный ключ имеет пустое значение (null).
        /// </summary>
        LicenseKeyIsNull = 1010,
        /// <summary>
        /// Отсутствует политика управления лицензионным ключом.
        /// </summary>
        PolicyIsNull=1011,
        /// <summary>
        /// Не удалось получить активацию для лицензионного ключа.
        /// </summary>
        ActivationIsNul=1012,
        /// <summary>
        /// Не найден договор для лицензионного ключа.
        /// </summary>
        ContractNotFound=1013,
    }
}
