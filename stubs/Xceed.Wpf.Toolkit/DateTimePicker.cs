// Stands in for Xceed.Wpf.Toolkit.DateTimePicker: a date and time typed in the current culture's form.
using System;
using System.Globalization;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : ValueTextBox<DateTime>
    {
        protected override string Format(DateTime value) => value.ToString("g", CultureInfo.CurrentCulture);

        protected override bool TryParse(string text, out DateTime value) =>
            DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value);
    }
}
