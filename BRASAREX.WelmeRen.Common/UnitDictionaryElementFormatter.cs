namespace BRASAREX.WelmeRen.Common
{
	using System;
    
    /// <summary>
    /// Форматор значений элементов словаря в неродных физических единицах измерения.
    /// </summary>
    public class UnitDictionaryElementFormatter : IDictionaryElementValueFormatter
    {
        public UnitDictionaryElementFormatter(string unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }       

            this.Unit = unit;
        }

        /// <summary>
        /// Неродная единица измерения физической величины.
        /// </summary>
        public string Unit { get; private set; }

        #region Интерфейс IDictionaryElementValueFormatter

        /// <summary>
        /// Возвращает отформатированное значение элемента словаря, заданное в неродных единицах измерения.
        /// </summary>
        public string Format(string elementValue)
        {
            // The value is used as is, with no parsing: "5" and "м" give "5 м". A null value gives
            // just " м".
            return String.Format("{0} {1}", elementValue, this.Unit);
        }
        #endregion
    }
}
