/*
 * Maps a numeric update error code to its Russian message text through a switch over fixed values:
 * 0 and 1001 to 1013. Any other code, including negative ones, yields an empty string.
 */
namespace ProductLicensingWebApi.Enums
{
    public static class UpdatingErrorCodesMessage
    {
        /// <summary>
        /// Every member of UpdatingErrorCodes, cast to int, matches one of the cases below, so a
        /// caller can pass an enum value directly.
        /// </summary>
        public static string GetMessage(int code)
        {
            // With no default branch, this initial value is what an unknown code returns; for
            // example, GetMessage(42) gives an empty string.
            string message = string.Empty;
            switch (code)
            {
                case 0:
                    message = "Никакой ошибки нет.";
                    break;
                case 1001:
                    message = "Сообщение имеет неверный формат.";
                    break;
                case 1002:
                    message = "Никакого обновления не требуется.";
                    break;
                case 1003:
                    message = "Неправильно указан ключ продукта.";
                    break;
                case 1004:
                    message = "Указанный ключ продукта был заблокирован.";
                    break;
                case 1005:
                    message = " Лицензионный ключ не активирован для указанной машины.";
                    break;
                case 1006:
                    message = "Активация ключа на компьютере была заблокирована.";
                    break;
                case 1007:
                    message = "Файл с обновлением отсутствует.";
                    break;
                case 1008:
                    message = "Не указан лицензионный ключ.";
                    break;
                case 1009:
                    message = "По лицензионному ключу уже нельзя получать обновления.";
                    break;
                case 1010:
                    message = "Лицензионный ключ имеет пустое значение (null)."; //LicenseKey-is-NULL
                    break;
                case 1011:
                    message = "Отсутствует политика управления лицензионным ключом."; //Policy-is-NULL
                    break;
                case 1012:
                    message = "Не удалось получить активацию для лицензионного ключа."; //Activation-is-Null
                    break;
                case 1013:
                    message = "Не найден договор для лицензионного ключа."; //Contract-is-Null
                    break;
            }
            // No branch throws, so a caller has to treat an empty result as an unrecognised code
            // rather than expect an exception.
            return message;
        }
    }
}
