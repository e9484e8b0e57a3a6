/*
 * Hosts year, month and day pickers bound to a DatetimePanelVM, and passes date-time strings in
 * and out through it. DatetimePanelText supplies the panel's English or Russian labels. The view
 * model is created in the constructor and kept only as the DataContext, so SetDateTime and the
 * Result properties act on whatever view model the DataContext holds. Escape pressed anywhere
 * inside the panel closes all three drop-downs before child controls receive the key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Interaction logic for DatetimePanel.xaml
    /// </summary>
    public partial class DatetimePanel : UserControl
    {
        public DatetimePanel()
        {
            this.InitializeComponent();

            // The view model is stored only as the DataContext, so bindings and the wrapper
            // property share one instance.
            this.ViewModel = new DatetimePanelVM();
            this.PreviewKeyDown += this.HandlePreviewKeyDown;
        }

        /// <summary>
        /// Returns null if the DataContext is later replaced by something that is not a
        /// DatetimePanelVM.
        /// </summary>
        private DatetimePanelVM ViewModel 
        {
            get
            {
                return this.DataContext as DatetimePanelVM;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Loads the text into the view model first, then sets the multi flag, which is passed
        /// separately from the string.
        /// </summary>
        public void SetDateTime(string datetime, bool isMulti = false) 
        {
            this.ViewModel.UpdateDateTime(datetime);
            this.ViewModel.IsMulti = isMulti;
        }

        /// <summary>
        /// Computed by the view model on each read rather than stored in this control.
        /// </summary>
        public string ResultDateTime 
        {
            get 
            {
                return ViewModel.GetDateTime();
            }
        }

        public bool ResultIsMulti
        {
            get
            {
                return ViewModel.IsMulti;
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels from the panel downward, so Escape is caught before any child
        /// control sees it. Marking it handled also stops the bubbling KeyDown that would follow.
        /// </summary>
        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                _DPYear.IsDropDownOpen = false;
                _DPMonth.IsDropDownOpen = false;
                _DPDay.IsDropDownOpen = false;
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Supplies the panel's labels and its invalid-time message to the UI text system, in English
    /// or Russian.
    /// </summary>
    public class DatetimePanelText : IUITextModule
    {
        public static readonly Guid ClearId = new Guid("47f3b8d2-3541-4bb6-a259-3a439b567b1a");
        public static readonly Guid YearId = new Guid("d3274f6e-93de-4144-9685-92d8410341d6");
        public static readonly Guid MonthId = new Guid("b56e5ef3-dcdd-4add-8e43-4df20bba5d8a");
        public static readonly Guid DayId = new Guid("e53d8e0a-0dc7-4638-909f-738364d9e416");
        public static readonly Guid TimeIsNotValidId = new Guid("ad9e6313-4305-4c93-b54d-bd0703391c98");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ClearId;
                yield return YearId;
                yield return MonthId;
                yield return DayId;
                yield return TimeIsNotValidId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls back to Russian.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == ClearId)
            {
                return isEnglish ? "Clear" : "Очистить";
            }
            if (textId == YearId)
            {
                return isEnglish ? "Year" : "Год";
            }
            if (textId == MonthId)
            {
                return isEnglish ? "Month" : "Месяц";
            }
            if (textId == DayId)
            {
                return isEnglish ? "Day" : "День";
            }
            if (textId == TimeIsNotValidId)
            {
                return isEnglish ? "Time is not valid. Correct format: «HH:MM»." : "Время задано некорректно. Формат времени: «ЧЧ:ММ».";
            }

            // Unknown ids yield an empty string.
            return "";
        }
    }
}
