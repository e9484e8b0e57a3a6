namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;

    using BRASAREX.WelmeRen.Common.Annotations;

    /// <summary>
    /// Модель-представление элемента "Дата время".
    /// </summary>
    public class DatetimePanelVM : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Разделитель для времени.
        /// </summary>
        private const char TimeSeparator = ':';

        /// <summary>
        /// Шаблон "Время не задано".
        /// </summary>
        private static readonly string TimeTemplate = "__" + TimeSeparator + "__";

        /// <summary>
        /// Строковое представление значения "Несколько значений".
        /// </summary>
        private const string MultiValueStr = "...";

        /// <summary>
        /// Команда для кнопки "Очистить".
        /// </summary>
        private RelayCommand _clearCommand;

        #region Источники данных

        /// <summary>
        /// Год.
        /// </summary>
        private DateTime? _year;

        /// <summary>
        /// Месяц.
        /// </summary>
        private DateTime? _month;

        /// <summary>
        /// День.
        /// </summary>
        private DateTime? _day;

        /// <summary>
        /// Время.
        /// </summary>
        [CanBeNull]
        private string _time;

        /// <summary>
        /// Был ли получен элемент с несколькими значениями.
        /// </summary>
        private bool _isMulti;

        #endregion

        #region Свойства

        /// <summary>
        /// Команда для кнопки "Очистить".
        /// </summary>
        public ICommand ClearCommand => _clearCommand ??
                                        (_clearCommand =
                                            new RelayCommand(
                                                args =>
                                                {
                                                    Clear();
                                                }));

        #region Год

        /// <summary>
        /// Получить или задать год.
        /// </summary>
        public DateTime? Year
        {
            // The stored value may carry any month and day; only its year is used, so the getter
            // always returns 1 January of that year.
            get => _year == null ? (DateTime?)null : new DateTime(_year.Value.Year, 1, 1);
            set
            {
                // Setting the year clears the multi-value state, so the labels go back to their
                // normal text once the user picks a year.
                _year = value;
                IsMulti = false;
                // Raising the year notifications cascades to month, day and time, because each
                // lower field's enabled state and range depend on the year.
                RefreshYearProperties();
            }
        }

        #endregion

        #region Месяц

        /// <summary>
        /// Получить или задать месяц.
        /// </summary>
        public DateTime? Month
        {
            // The month comes from the stored month but the year from the year field, so changing
            // the year moves the month into the new year without resetting it.
            get => _month == null || _year == null ? (DateTime?)null : new DateTime(_year.Value.Year, _month.Value.Month, 1);
            set
            {
                _month = value;
                RefreshMonthProperties();
            }
        }

        #endregion

        #region День

        /// <summary>
        /// Получить или задать день.
        /// </summary>
        public DateTime? Day
        {
            // The day is clamped into the current month: day 31 stored with a year and month of
            // 2023 and February gives 28 February 2023.
            get =>
                _day == null || _month == null || _year == null
                    ? (DateTime?)null
                    : new DateTime(_year.Value.Year, _month.Value.Month, Math.Max(Math.Min(_day.Value.Day, DateTime.DaysInMonth(_year.Value.Year, _month.Value.Month)), 1));
            set
            {
                // No notifications are raised for anything above the day, since the day does not
                // affect year or month properties.
                _day = value;
                RefreshDayProperties();
            }
        }

        #endregion

        #region Время

        /// <summary>
        /// Получить или задать время.
        /// </summary>
        [CanBeNull]
        public string Time
        {
            get => _time;
            set
            {
                _time = value;
                RaisePropertyChanged(nameof(Time));
            }
        }

        #endregion

        #region Свойства для управления доступом

        /// <summary>
        /// Доступен ли ввод месяца.
        /// </summary>
        public bool MonthEnabled => _year != null;

        /// <summary>
        /// Доступен ли ввод дня.
        /// </summary>
        public bool DayEnabled => MonthEnabled && _month != null;

        /// <summary>
        /// Доступен ли ввод времени.
        /// </summary>
        public bool TimeEnabled => DayEnabled && _day != null;

        /// <summary>
        /// Маска ввода для времени.
        /// </summary>
        public string TimeMask => TimeEnabled ? "00:00" : string.Empty;

        #endregion

        #region Свойства для выпадающих списков

        /// <summary>
        /// Начало года.
        /// </summary>
        public DateTime? MonthStart => MonthEnabled ? new DateTime(_year.Value.Year, 1, 1) : (DateTime?)null;

        /// <summary>
        /// Конец года.
        /// </summary>
        public DateTime? MonthEnd => MonthEnabled ? new DateTime(_year.Value.Year, 12, 31) : (DateTime?)null;

        /// <summary>
        /// Начало месяца.
        /// </summary>
        public DateTime? DayStart => DayEnabled ? new DateTime(_year.Value.Year, _month.Value.Month, 1) : (DateTime?)null;

        /// <summary>
        /// Конец месяца.
        /// </summary>
        public DateTime? DayEnd => DayEnabled ? new DateTime(_year.Value.Year, _month.Value.Month, DateTime.DaysInMonth(_year.Value.Year, _month.Value.Month)) : (DateTime?)null;

        #endregion

        #region Отображаемый текст

        /// <summary>
        /// Был ли восстановлен элемент со множеством значений.
        /// </summary>
        public bool IsMulti
        {
            get => _isMulti;
            set
            {
                _isMulti = value;
                RaisePropertyChanged(nameof(IsMulti));
                // The label texts read IsMulti, so they must be re-raised whenever it changes.
                RaisePropertyChanged(nameof(YearText));
                RaisePropertyChanged(nameof(MonthText));
                RaisePropertyChanged(nameof(DayText));
            }
        }

        /// <summary>
        /// Текст для надписи "Год".
        /// </summary>
        public string YearText => IsMulti ? MultiValueStr : IoC.Language.Text(DatetimePanelText.YearId);

        /// <summary>
        /// Текст для надписи "Месяц".
        /// </summary>
        public string MonthText => IsMulti ? MultiValueStr : IoC.Language.Text(DatetimePanelText.MonthId);

        /// <summary>
        /// Текст для надписи "День".
        /// </summary>
        public string DayText  => IsMulti ? MultiValueStr : IoC.Language.Text(DatetimePanelText.DayId);

        #endregion

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DatetimePanelVM()
        {
            IsMulti = false;
        }

        /// <summary>
        /// Обновить значения года, месяца, дня, времени.
        /// </summary>
        /// <param name="datetime">Дата время.</param>
        public void UpdateDateTime(string datetime)
        {
            // Clearing first means a null or partial input leaves no stale fields from the
            // previous value.
            Clear();
            if (datetime == null)
            {
                return;
            }

            var timeStr = string.Empty;
            // The expected form is "yyyy-MM-dd HH:mm"; the time is taken only when there is
            // exactly one space, otherwise it stays empty.
            var datetimeStrSplit = datetime.Split(' ');
            if (datetimeStrSplit.Length == 2)
            {
                timeStr = datetimeStrSplit.Last();
            }

            var dateSplit = datetimeStrSplit.First().Split('-');
            // Failed parses leave zero, which the checks below treat as "not given", so "2023"
            // alone sets only the year.
            int.TryParse(dateSplit[0], out var yearInt);
            int.TryParse(dateSplit.Length > 1 ? dateSplit[1] : string.Empty, out var monthInt);
            int.TryParse(dateSplit.Length > 2 ? dateSplit[2] : string.Empty, out var dayInt);

            Year = yearInt <= 0 ? (DateTime?)null : new DateTime(yearInt, 1, 1);
            // A month above 12 makes the DateTime constructor throw; only zero or negative values
            // are filtered here.
            Month = monthInt <= 0 || yearInt <= 0 ? (DateTime?)null : new DateTime(yearInt, monthInt, 1);
            // The day is clamped into the month, so "2023-02-31" becomes 28 February 2023 instead
            // of throwing.
            Day = dayInt <= 0 || monthInt <= 0 || yearInt <= 0
                      ? (DateTime?)null
                      : new DateTime(yearInt, monthInt, Math.Max(Math.Min(dayInt, DateTime.DaysInMonth(yearInt, monthInt)), 1));
            // Time is set last; its enabled state already depends on the day being set above.
            Time = timeStr;
        }

        /// <summary>
        /// Получить дату время в текстовом представлении.
        /// </summary>
        /// <returns>Дата время.</returns>
        public string GetDateTime()
        {
            // A time is written only when a full date exists and the time passes validation;
            // otherwise the result falls back to the most precise part of the date available.
            if (!TimeIsEmpty(Time)
                && TimeIsValid(Time)
                && Day != null)
            {
                // Unfilled mask positions are written as zeros, so "1_:3_" becomes "10:30".
                return $"{Day.Value:yyyy-MM-dd} {Time?.Replace('_', '0')}";
            }

            if (Day != null)
            {
                return Day.Value.ToString("yyyy-MM-dd");
            }

            if (Month != null)
            {
                return Month.Value.ToString("yyyy-MM");
            }

            // With nothing set, the result is an empty string, which UpdateDateTime reads back as
            // a cleared panel.
            return Year == null ? string.Empty : Year.Value.ToString("yyyy");
        }

        /// <summary>
        /// Получить информацию об ошибке.
        /// </summary>
        /// <param name="columnName">Имя свойства.</param>
        /// <returns>Сообщение об ошибке.</returns>
        public string this[string columnName]
        {
            get
            {
                var errorStr = string.Empty;
                // Only Time is validated; an error shows only for a non-empty time that fails
                // TimeIsValid.
                if (columnName == nameof(Time))
                {
                    if (!TimeIsValid(Time))
                    {
                        errorStr = IoC.Language.Text(DatetimePanelText.TimeIsNotValidId);
                    }
                }

                return errorStr;
            }
        }

        /// <summary>
        /// Получить сообщение об ошибке.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Проверка того, что время не задано.
        /// </summary>
        /// <param name="time">Время.</param>
        /// <returns>Не задано ли время.</returns>
        private static bool TimeIsEmpty(string time)
        {
            // The unfilled mask "__:__" counts as empty, the same as null.
            return string.IsNullOrEmpty(time) || time == TimeTemplate;
        }

        /// <summary>
        /// Проверка правильности времени.
        /// </summary>
        /// <param name="time">Время для проверки.</param>
        /// <returns>Время корректно?</returns>
        private static bool TimeIsValid(string time)
        {
            // An empty time is valid, so leaving the field blank never raises a validation error.
            if (TimeIsEmpty(time))
            {
                return true;
            }

            // Blanks become zeros before parsing, so partial entry "2_:__" is read as 20:00.
            var timeStrSplit = time.Replace('_', '0').Split(TimeSeparator);
            if (timeStrSplit.Length != 2)
            {
                return false;
            }

            if (!int.TryParse(timeStrSplit.First(), out var hoursInt)
                || !int.TryParse(timeStrSplit.Last(), out var minutesInt))
            {
                return false;
            }

            if (hoursInt < 0
                || hoursInt > 23)
            {
                return false;
            }

            return minutesInt >= 0 && minutesInt <= 59;
        }

        /// <summary>
        /// Очистить все значения.
        /// </summary>
        private void Clear()
        {
            // Year is cleared first; its notifications cascade down and disable the month, day and
            // time fields.
            Year = null;
            Month = null;
            Day = null;
            Time = null;
            // IsMulti is reset last because the Year setter has already set it to false; this line
            // also raises the label refresh.
            IsMulti = false;
        }

        /// <summary>
        /// Обновить свойства года.
        /// </summary>
        private void RefreshYearProperties()
        {
            // Year is raised first, then the dependent month chain, so bindings see the new year
            // before recomputing ranges.
            RaisePropertyChanged(nameof(Year));
            RefreshMonthProperties();
            RaisePropertyChanged(nameof(MonthEnabled));
            RaisePropertyChanged(nameof(MonthStart));
            RaisePropertyChanged(nameof(MonthEnd));
        }

        /// <summary>
        /// Обновить свойства месяца.
        /// </summary>
        private void RefreshMonthProperties()
        {
            RaisePropertyChanged(nameof(Month));
            RefreshDayProperties();
            RaisePropertyChanged(nameof(DayEnabled));
            RaisePropertyChanged(nameof(DayStart));
            RaisePropertyChanged(nameof(DayEnd));
        }

        /// <summary>
        /// Обновить свойства дня.
        /// </summary>
        private void RefreshDayProperties()
        {
            RaisePropertyChanged(nameof(Day));
            RaisePropertyChanged(nameof(TimeEnabled));
            RaisePropertyChanged(nameof(TimeMask));
        }
    }
}
