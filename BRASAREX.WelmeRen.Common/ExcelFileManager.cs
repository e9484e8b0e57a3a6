namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Адреса ячеек Excel для выгрузок в шаблоны
    /// </summary>
    public class ExcelFileManager
    {
        /// <summary>
        /// Номер столбца (с 1) в буквы: 1 - A, 26 - Z, 27 - AA; 0 - null
        /// </summary>
        public string NumberToLetters(uint number)
        {
            if (number == 0)
            {
                return null;
            }
            uint mod = (number - 1) / 26;
            string str = ((char)('A' + (number - 1) % 26)).ToString();
            return mod > 0 ? NumberToLetters(mod) + str : str;
        }
    }
}
