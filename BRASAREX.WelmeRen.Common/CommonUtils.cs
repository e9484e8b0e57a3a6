/*
 * Static helpers: number parsing that treats '.' and ',' alike, rounding and range checks,
 * interpolation, parsing and redisplay of 'yyyy[-MM[-dd[ HH:mm]]]' date strings, date-window
 * checks, count-dependent word forms, email checks, brush conversion and clipboard copying.
 * GetDouble and GetDecimal normalize through ReplaceDecimalSeparator on each call.
 * ReplaceSeparatorToDouble instead relies on the separator captured once in a static field.
 * GetDisplayNameOfDatetime goes through ConvertDatetimeToFormat with ever shorter formats.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media;
using System.Net.Mail;
using System.Threading;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public static class CommonUtils
    {
        /// <summary>
        /// Read once, at type initialization, from the current thread's culture, so later culture
        /// changes do not reach ReplaceSeparatorToDouble.
        /// </summary>
        static readonly char _numberDecimalSeparator = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

        /// <summary>
        /// Both '2.5' and '2,5' parse as 2.5; null, empty or unparsable text gives 0.0.
        /// </summary>
        public static double GetDouble(string value)
        {
            double result;
            return double.TryParse(ReplaceDecimalSeparator(value), out result) ? result : 0.0;
        }

        public static decimal GetDecimal(string value)
        {
            decimal result;
            return decimal.TryParse(ReplaceDecimalSeparator(value), out result) ? result : 0.0M;
        }

        public static bool DoubleInRange(double value, double? minValue, double? maxValue)
        {
            return (!minValue.HasValue || value.CompareTo(minValue.Value) >= 0) &&
                (!maxValue.HasValue || value.CompareTo(maxValue.Value) <= 0);
        }

        /// <summary>
        /// Every '.' and ',' becomes the culture's decimal mark, so input must carry no thousands
        /// separators: '1,234.5' ends up with two marks, fails to parse, and the caller returns
        /// zero.
        /// </summary>
        private static string ReplaceDecimalSeparator(string value)
        {
            var groupSeparator = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            return string.IsNullOrEmpty(value) ? string.Empty : value.Replace(".", groupSeparator).Replace(",", groupSeparator);
        }

        /// <summary>
        /// 2.5 gives 3 and -2.5 gives -3, where Math.Round's default would give 2 and -2.
        /// </summary>
        public static double RoundAwayFromZero(double value, int digits = 0)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Parses with the invariant culture, so only '.' is a decimal mark whatever the user's
        /// locale; failure returns defaultValue.
        /// </summary>
        public static double StringToDouble(this string value, double defaultValue = 0.0)
        {
            double result;
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return defaultValue;
            }
            return result;
        }

        public static SolidColorBrush HexColorToSolidColorBrush(string colorString)
        {
            return (SolidColorBrush)new BrushConverter().ConvertFromString(colorString);
        }

        /// <summary>
        /// An address is valid only if MailAddress parses it and its bare Address equals the
        /// trimmed input, which rejects forms with a display name. A trailing dot is rejected up
        /// front, and parse exceptions count as invalid.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            var trimedEmail = email.Trim();

            if (trimedEmail.EndsWith("."))
            {
                return false;
            }

            try
            {
                var emailAddress = new MailAddress(email);
                return emailAddress.Address == trimedEmail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disabled when the milestone is before the start, or at or after the end, so the window
        /// is start-inclusive and end-exclusive; no milestone, or no dates at all, means enabled.
        /// </summary>
        public static bool VisualObjectIsDisabled(DateTime? currentMilestone, string startDate, string endDate)
        {
            if (!currentMilestone.HasValue)
            {
                return false;
            }

            if (string.IsNullOrEmpty(startDate) && string.IsNullOrEmpty(endDate))
            {
                return false;
            }

            var start = StringToDatetime(startDate);
            var end = StringToDatetime(endDate);

            return (start.HasValue && currentMilestone < start) ||
                (end.HasValue && currentMilestone >= end);
        }

        /// <summary>
        /// Accepts the same four shapes that GetDisplayNameOfDatetime recognizes; a missing month
        /// or day defaults to 1.
        /// </summary>
        public static DateTime? StringToDatetime(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            var formats = new[] { "yyyy", "yyyy-MM", "yyyy-MM-dd", "yyyy-MM-dd HH:mm" };
            DateTime date;
            DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date);
            return date;
        }

        /// <summary>
        /// Both bounds are inclusive and optional; a null date counts as in range.
        /// </summary>
        public static bool IsDateInRange(DateTime? date, DateTime? startDate, DateTime? endDate)
        {
            if (!date.HasValue)
            {
                return true;
            }

            if (!startDate.HasValue && !endDate.HasValue)
            {
                return true;
            }

            if ((!startDate.HasValue || date >= startDate) && (!endDate.HasValue || date <= endDate))
            {
                return true;
            }

            return false;
        }

        public static string ConvertDatetimeToFormat(string value, string fromFormat, string toFormat)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            DateTime date;
            var parsed = DateTime.TryParseExact(value.Trim(), fromFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal, out date);

            if (!parsed)
            {
                return string.Empty;
            }
            return date.ToString(toFormat);
        }

        public static string GetFirstMonthDate()
        {
            var now = DateTime.Now;
            var date = new DateTime(now.Year, now.Month, 1);
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 'yyyy-MM-dd HH:mm' becomes 'dd.MM.yyyy HH:mm' and 'yyyy-MM' becomes 'MM.yyyy', while a
        /// bare year stays as it is; anything else gives an empty string.
        /// </summary>
        public static string GetDisplayNameOfDatetime(string date)
        {
            var d = date.Trim();

            var result = ConvertDatetimeToFormat(d, "yyyy-MM-dd HH:mm", "dd.MM.yyyy HH:mm");
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            result = ConvertDatetimeToFormat(d, "yyyy-MM-dd", "dd.MM.yyyy");
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            result = ConvertDatetimeToFormat(d, "yyyy-MM", "MM.yyyy");
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            result = ConvertDatetimeToFormat(d, "yyyy", "yyyy");
            return string.IsNullOrEmpty(result) ? string.Empty : result;
        }

        /// <summary>
        /// Last two digits 5–19 always take the plural; otherwise last digit 1 takes nominative,
        /// 2–4 take genetive, and 0 or 5–9 take plural. So 21 gives nominative, 3 gives genetive
        /// and 12 gives plural; the sign is ignored.
        /// </summary>
        public static string DeclinesWord(int number, string nominative, string genetive, string plural)
        {
            var absoluteNumber = Math.Abs(number);
            var titles = new[] { nominative, genetive, plural };
            var cases = new[] { 2, 0, 1, 1, 1 };

            var preLastDigit = absoluteNumber % 100;
            if (preLastDigit > 4 && preLastDigit < 20)
            {
                return titles[2];
            }

            var lastDigit = absoluteNumber % 10;
            return lastDigit < 5 ? titles[cases[lastDigit]] : titles[2];
        }


        /// <summary>
        /// The text stays on the clipboard after the application exits; a busy clipboard is retried
        /// 10 times, 100 ms apart.
        /// </summary>
        public static void CopyToClipboard(string data)
        {
            Clipboard.SetDataObject(data, true, 10, 100);
        }

        public static string ReplaceSeparatorToDouble(string text)
        {
            text = _numberDecimalSeparator switch
            {
                ',' => text.Replace('.', ','),
                '.' => text.Replace(',', '.'),
                _ => text
            };
            return text;
        }

        /// <summary>
        /// Maps sourceValue from the source range onto [leftBound, rightBound]. For example, bounds
        /// 0–10, source 0–100 and value 25 give 10 - 0.1 × 75 = 2.5; a zero-width source range
        /// returns 0.
        /// </summary>
        public static double InterpolateLinearly(double leftBound, double rightBound,
            double sourceLeftBound, double sourceRightBound, double sourceValue)
        {
            if ((sourceRightBound - sourceLeftBound).CompareTo(0) == 0)
            {
                return 0;
            }
            return rightBound -
                (((rightBound - leftBound) / (sourceRightBound - sourceLeftBound)) * (sourceRightBound - sourceValue));
        }

        /// <summary>
        /// Takes the first 'yyyy.M.d' run, with a one- or two-digit month and day. Null or empty
        /// input throws ArgumentNullException, and no match throws Exception.
        /// </summary>
        public static DateTime DateFromVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }
            var v = new Regex(@"(\d{4}\.\d{1,2}\.\d{1,2})");
            var m = v.Match(version);

            if (!m.Success)
            {
                throw new Exception("Формат версии программы не распознан.");
            }

            DateTime result;

            DateTime.TryParseExact(m.ToString(), new[] { "yyyy.MM.dd", "yyyy.M.d", "yyyy.MM.d", "yyyy.M.dd" },
                CultureInfo.CurrentCulture, DateTimeStyles.None, out result);

            return result;
        }

        public static void AddLogInFile(List<string> data, bool isAppend = true)
        {
        }
    }
}
