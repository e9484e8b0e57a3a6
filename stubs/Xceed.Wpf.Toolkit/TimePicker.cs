// Stands in for Xceed.Wpf.Toolkit.TimePicker: a time of day typed in the current culture's form; the date is kept.
using System;
using System.Globalization;

namespace Xceed.Wpf.Toolkit
{
    public class TimePicker : ValueTextBox<DateTime>
    {
        protected override string Format(DateTime value) => value.ToString("t", CultureInfo.CurrentCulture);

        protected override bool TryParse(string text, out DateTime value)
        {
            var date = (Value ?? DateTime.Today).Date;
            if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out value))
            {
                return false;
            }
            value = date + value.TimeOfDay;
            return true;
        }
    }
}
