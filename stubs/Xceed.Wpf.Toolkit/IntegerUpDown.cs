// Stands in for Xceed.Wpf.Toolkit.IntegerUpDown: a whole number typed in, kept within Minimum and Maximum.
using System;
using System.Globalization;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : ValueTextBox<int>
    {
        public int Minimum { get; set; } = int.MinValue;

        public int Maximum { get; set; } = int.MaxValue;

        protected override string Format(int value) => value.ToString(CultureInfo.CurrentCulture);

        protected override bool TryParse(string text, out int value) =>
            int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);

        protected override int Coerce(int value) => Math.Min(Math.Max(value, Minimum), Maximum);
    }
}
