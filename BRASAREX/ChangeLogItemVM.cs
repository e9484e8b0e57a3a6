/*
 * View model for one change-log entry, filled once in the constructor from a ChangeLog's date
 * text, change text and version, plus an initial expanded state.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class ChangeLogItemVM : ViewModelBase
    {
        #region Конструктор состояния
        /// <summary>
        /// A null change throws ArgumentNullException before any property is assigned.
        /// </summary>
        public ChangeLogItemVM(ChangeLog change, bool isExpanded = false)
        {
            if (change == null)
            {
                throw new ArgumentNullException(nameof(change));
            }

            this.DateFormatted = change.DateFormatted;
            this.Changes = change.Changes;
            this.Version = change.Version;
            this.IsExpanded = isExpanded;
        }
        #endregion

        public string DateFormatted { get; set; }

        public string Changes { get; set; }

        public string Version { get; set; }

        public bool IsExpanded { get; set; }
    }
}
