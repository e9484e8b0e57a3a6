using System;
using System.Globalization;
using System.Text;

namespace BRASAREX.WelmeRen.Common
{
    public class PhysicalQuantityUnitFormatting
    {
        // 15 — это максимальное количество знаков после запятой, которые поддерживает `double`.
        // Т.е. если нужно больше, то нужно хранить десятичное число иначе.
        public const int MaxDigitsAfterComma = 15;

        // Всегда по умолчанию 1
        private int _digitsAfterCommaForDisplay;

        // Всегда по умолчанию 8, потому что мы, в общем случае, считаем, что запись
        // больше 8 знаков после запятой — неразумна (за исключением отдельных физических величин).
        private int _digitsAfterCommaForStorage;

        // Нужно для поддержки маленьких значений в формате, описанном в:
        // http://stackoverflow.com/questions/23249484/formatting-decimal-number-based-on-magnitude-of-value
        private int? _maxNonZeroDigitsAfterComma;

        // Нужно для поддержки округлений до нуля.
        private double _valueThatIsEqualToZero;

        /// <summary>
        /// Значение, которое считается "большим". По умолчанию, равно 1.
        /// </summary>
        /// <remarks>"Большое" значение в том смысле, что для него мы уже можем, в зависимости от режимов общего форматирования, округлить в сторону целых значений.</remarks>
        private double _valueThatIsLarge;

        public PhysicalQuantityUnitFormatting()
        {
            // Storage is set after display, but the display getter caps display at storage
            // whenever it is read, so the order does not matter.
            this.DigitsAfterCommaForDisplay = 1;
            this.DigitsAfterCommaForStorage = 8;
            this.GroupDigits = true;
            this.ShowTrailingZeros = false;
            this.RoundLargeValuesToInteger = false;

            // LargeValue rejects values below 1, so 1 is the smallest threshold.
            this.LargeValue = 1;
        }

        /// <summary>
        /// Сколько знаков после запятой выводить на экран в UI.
        /// </summary>
        public int DigitsAfterCommaForDisplay
        {
            get
            {
                // Если для отображения указывается число, которое больше,
                // чем для хранения, то используем для отображения тоже самое,
                // что и для хранения.
                if (_digitsAfterCommaForDisplay >= _digitsAfterCommaForStorage)
                {
                    return _digitsAfterCommaForStorage;
                }

                return _digitsAfterCommaForDisplay;
            }

            set
            {
                // Values out of range are silently ignored and the old value kept.
                if (value < 0) return;
                if (value > PhysicalQuantityUnitFormatting.MaxDigitsAfterComma) return;
                _digitsAfterCommaForDisplay = value;
            }
        }

        /// <summary>
        /// Сколько знаков после запятой хранить в внутренней БД.
        /// </summary>
        public int DigitsAfterCommaForStorage
        {
            get => _digitsAfterCommaForStorage;

            set
            {
                if (value < 0) return;
                if (value > PhysicalQuantityUnitFormatting.MaxDigitsAfterComma) return;
                _digitsAfterCommaForStorage = value;
            }
        }

        /// <summary>
        /// Ограничение на количество отображаемых знаков после запятой для малых, близких к нулю, по модулю, чисел.
        /// </summary>
        /// <remarks>
        /// Принцип работы: чем ближе значение к 0, тем больше знаков после запятой отбрасываем при выводе.
        /// Чрезвычайно удобно для отображения массовой доли.
        /// </remarks>
        public int? MaxNonZeroDigitsAfterComma
        {
            get
            {
                if (!_maxNonZeroDigitsAfterComma.HasValue)
                {
                    return null;
                }

                return _maxNonZeroDigitsAfterComma;
            }

            set
            {
                if (value < 0) return;
                if (value > PhysicalQuantityUnitFormatting.MaxDigitsAfterComma) return;
                _maxNonZeroDigitsAfterComma = value;
            }
        }

        public bool GroupDigits { get; set; }

        public bool ShowPlusSign { get; set; }

        public bool ShowTrailingZeros { get; set; }

        /// <summary>
        /// Будут ли округляться значения до целого числа
        /// </summary>
        /// <remarks>
        /// Для значений, равных и выше, чем LargeValue (по умолчанию 1).
        /// </remarks>
        public bool RoundLargeValuesToInteger { get; set; }

        /// <summary>
        /// Значение, которое считается "большим". По умолчанию, равно 1.
        /// </summary>
        /// <remarks>"Большое" значение в том смысле, что для него мы уже можем, в зависимости от режимов общего форматирования, округлить в сторону целых значений.</remarks>
        public double LargeValue
        {
            get => _valueThatIsLarge;
            set
            {
                // Values below 1 are ignored, so "large" never starts below 1.
                if (value < 1) return;
                _valueThatIsLarge = value;
            }
        }

        /// <summary>
        /// Значение, которое считается "равным нулю". По умолчанию — ноль. 
        /// </summary>
        public double EqualToZeroValue { get => _valueThatIsEqualToZero; set { if (value < 0) { return; } _valueThatIsEqualToZero = value; } }

        private int PositionsAfterComma(double value)
        {
            if (!this.MaxNonZeroDigitsAfterComma.HasValue)
            {
                return this.DigitsAfterCommaForDisplay;
            }

            // Only the fractional part counts; the cast to int overflows for magnitudes beyond
            // Int32.
            value = value - (int)value;

            int i = -1;
            double d = 1;
            // i counts leading zeros after the point: 0.003 gives i = 2 (0.003 × 100 = 0.3). With
            // MaxNonZero 2 that is min(display, 4) digits. A value with no fractional part never
            // reaches 0.1 and does not end.
            do
            {
                i++;
                double factor = Math.Pow(10, i);
                d = value * factor;
            }
            while (Math.Abs(d) < 0.1);

            return Math.Min(this.DigitsAfterCommaForDisplay, this.MaxNonZeroDigitsAfterComma.Value + i);
        }

        private string DisplayValueFormatString(double value)
        {
            string zeroSign = this.ShowTrailingZeros ? "0" : "#";
            // Values above 1 in magnitude get group separators; smaller ones keep a leading "0".
            StringBuilder format = Math.Abs(value) > 1 ? new StringBuilder("#,#.") : new StringBuilder("0.");

            int digits = this.PositionsAfterComma(value);
            for (int i = 0; i < digits; i++)
            {
                format.Append(zeroSign);
            }

            return format.ToString();
        }

        public string FormattedValueStr(double value)
        {
            // Magnitudes below the threshold print as "0"; with the default threshold of 0 this
            // never happens.
            if (Math.Abs(value) < this.EqualToZeroValue)
            {
                value = 0;
            }

            if (this.RoundLargeValuesToInteger && Math.Abs(value) >= this.LargeValue)
            {
                // Banker's rounding: 2.5 gives 2 and 3.5 gives 4.
                value = Math.Round(value, 0, MidpointRounding.ToEven);
            }

            if (value != 0)
            {
                // The culture format is cloned so the group separator can change without touching
                // the shared culture.
                NumberFormatInfo numberFormatInfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();

                if (this.GroupDigits)
                {
                    numberFormatInfo.NumberGroupSeparator = " ";
                }
                else
                {
                    numberFormatInfo.NumberGroupSeparator = "";
                }

                // Rounds to the display digits before formatting; the format string may show fewer
                // when MaxNonZeroDigitsAfterComma is set.
                double valueRoundedToViewDigits = Math.Round(value, this.DigitsAfterCommaForDisplay, MidpointRounding.ToEven);
                string formatString = this.DisplayValueFormatString(value);

                string result = valueRoundedToViewDigits.ToString(formatString, numberFormatInfo);
                // The plus sign depends on the rounded value, so 0.04 at one digit shows "0" with
                // no "+".
                if (this.ShowPlusSign && valueRoundedToViewDigits > 0) { result = "+" + result; }

                return result;
            }

            return "0";
        }

        public double ValueForStorage(double value)
        {
            // The same banker's rounding as display, applied to the storage digit count.
            return Math.Round(value, this.DigitsAfterCommaForStorage, MidpointRounding.ToEven);
        }
    }
}
