/*
 * Dialog that writes the measurements of journal stations for a chosen period to a CSV file, with
 * ';' separators and a header row in the user's language. Stations returned by RibItems for
 * StationCode and used in the journal are taken in order of station number, and each station's
 * measurements inside the period are taken in date order. Every row carries the value converted to
 * the user's unit together with that unit's name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Выгрузка замеров с замерных станций вентжурнала за период в файл CSV: по строке на замер
    /// (номер и место станции, дата, тип замера, значение в единицах пользователя, единица).
    /// </summary>
    internal partial class ExportStationsDataToCsvForm : Window
    {
        public const int StationCode = 20;

        public ExportStationsDataToCsvForm()
        {
            InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Export stations data to CSV" : "Экспорт данных с замерных станций в CSV";
            _tbPeriod.Text = IoC.LanguageIsEnglish ? "Period:" : "Период:";
            _btnExport.Content = IoC.LanguageIsEnglish ? "Export..." : "Экспорт...";
            // The period defaults to the first day of the current month through today.
            _dpFrom.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            _dpTo.SelectedDate = DateTime.Today;
        }

        private void Export(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = IoC.LanguageIsEnglish ? "CSV files|*.csv" : "Файлы CSV|*.csv" };
            if (dialog.ShowDialog(this) != true)
                return;

            // The end day is included whole.
            DateTime from = _dpFrom.SelectedDate ?? DateTime.MinValue;
            // An empty From gives no lower bound and an empty To gives no upper bound. A To of day
            // D becomes D+1 at midnight and is compared with <.
            DateTime to = _dpTo.SelectedDate?.AddDays(1) ?? DateTime.MaxValue;
            var csv = new StringBuilder();
            csv.AppendLine(IoC.LanguageIsEnglish ? "Number;Location;Date;Measurement;Value;Unit" : "Номер;Место;Дата;Замер;Значение;Единица");
            // StationNumber is text, so stations are ordered as strings and a number like 10 sorts
            // before 2.
            foreach (IRibItem station in IoC.Scene.RibItems(StationCode).Where(s => s.IsUsedInJournal()).OrderBy(s => s.StationNumber()))
            {
                foreach (Measurement measurement in IoC.Measurements.MeasurementsByObject(station.Id).Where(m => m.Date >= from && m.Date < to).OrderBy(m => m.Date))
                {
                    IMeasurementType type = measurement.Type();
                    // Measurements whose type cannot be resolved are left out of the file.
                    if (type == null)
                        continue;
                    // Date and value are written unquoted, and only the text fields go through
                    // Escape.
                    csv.AppendLine(string.Join(";", Escape(station.StationNumber()), Escape(station.StationLocation()),
                        measurement.Date.ToString("dd.MM.yyyy HH:mm"), Escape(type.DisplayName),
                        IoC.UnitDisplayValueStr(type.QuantityId, measurement.MeasuredValue()), Escape(IoC.UnitStr(type.QuantityId))));
                }
            }

            // The result is set to true only when the write succeeds; otherwise the dialog stays
            // open. Encoding.UTF8 makes WriteAllText start the file with a byte-order mark.
            if (ErrorHandler.TryExecuteFileAction(() => File.WriteAllText(dialog.FileName, csv.ToString(), Encoding.UTF8)))
                DialogResult = true;
        }

        /// <summary>
        /// Text in quotes, inner quotes doubled, so a ';' inside it stays in one field.
        /// </summary>
        private static string Escape(string value) => "\"" + (value ?? "").Replace("\"", "\"\"") + "\"";
    }
}
