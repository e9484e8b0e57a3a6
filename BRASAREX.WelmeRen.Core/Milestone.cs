/*
 * Holds a string value together with the display name and optional date that CommonUtils derives
 * from it, plus a counter that starts at 1.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Пример реализации «Отметки».
    /// </summary>
    public class Milestone : IMilestone
    {
        public Milestone(string value)
        {
            // A null value throws before any parsing is attempted.
            this.Value = value ?? throw new ArgumentNullException(nameof(value));
            this.DisplayName = CommonUtils.GetDisplayNameOfDatetime(value);
            this.DateTime = CommonUtils.StringToDatetime(value);
            this.Count = 1;
        }

        /// <inheritdoc />
        public string Value { get; }

        /// <inheritdoc />
        public string DisplayName { get; }

        /// <inheritdoc />
        public DateTime? DateTime { get; }

        /// <inheritdoc />
        public int Count { get; set; }
    }
}
