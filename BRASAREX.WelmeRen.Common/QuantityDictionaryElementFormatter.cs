namespace BRASAREX.WelmeRen.Common
{
	using System;
    using System.Globalization;

    /// <summary>
    /// Форматор значений элементов словаря в виде родной физической величины.
    /// </summary>
    public class QuantityDictionaryElementFormatter : IDictionaryElementValueFormatter
    {
        public QuantityDictionaryElementFormatter(Guid quantityId)
        {
            this.QuantityId = quantityId;
            // Unit and formatting are looked up once, at construction.
            this.Unit = IoC.QuantityService.QuantityUnit(quantityId);
            this.Formatting = IoC.QuantityService.QuantityFormatting(quantityId);
        }

        /// <summary>
        /// Id физической величины, в формате которой представлены значения элементов.
        /// </summary>
        public Guid QuantityId { get; private set; }

        /// <summary>
        /// Единица измерения физической величины.
        /// </summary>
        public IPhysicalQuantityUnit Unit { get; private set; }

        /// <summary>
        /// Параметры форматирования.
        /// </summary>
        public PhysicalQuantityUnitFormatting Formatting { get; private set; }
        #region Интерфейс IDictionaryElementValueFormatter

        /// <summary>
        /// Возвращает отформатированное значение элемента словаря, заданное в неродных единицах измерения.
        /// </summary>
        public string Format(string elementValue)
        {
            if (this.Formatting == null || this.Unit == null)
            {
                // Without a unit or formatting, nothing is shown rather than the raw value.
                return "";
            }

            double nativeValue ;
            // Stored values are in native units with invariant-culture numbers; a value that does
            // not parse shows as empty.
            if (Double.TryParse(elementValue, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out nativeValue))
            {
                double displayedValue = this.Unit.DisplayValue(nativeValue);
                // For example, a native 1000 with a unit whose DisplayValue divides by 1000 shows
                // as the formatted 1 followed by a space and UnitStr.
                return String.Format("{0} {1}", this.Formatting.FormattedValueStr(displayedValue), this.Unit.UnitStr);
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
