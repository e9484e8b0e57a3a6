/*
 * Lets the user pick a worksheet and a cell range from a ClosedXML workbook passed in by the
 * caller, builds a scene table from that range, and hands the table to a placement tool. The
 * constructor fills the sheet list and selects the first sheet. WorksheetChanged proposes the used
 * range of the chosen sheet. OK turns the typed address into 1-based bounds and builds the table
 * through TableBuilder. It then switches on the table display mode and makes an AddNodeAlgorithm
 * the current scene tool.
 */
namespace BRASAREX.Table
{
    using System.Linq;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using ClosedXML.Excel;

    /// <summary>
    /// Выбор листа и диапазона книги Excel, из которых создаётся таблица. Созданная таблица
    /// размещается на схеме щелчком мыши.
    /// </summary>
    internal partial class ImportForm : Window
    {
        private readonly XLWorkbook _workbook;

        public ImportForm(XLWorkbook workbook)
        {
            InitializeComponent();
            _workbook = workbook;

            var eng = IoC.LanguageIsEnglish;
            Title = eng ? "Add a table from an Excel file" : "Добавление таблицы из файла Excel";
            _tbWorksheet.Text = eng ? "Worksheet:" : "Лист:";
            _tbRange.Text = eng ? "Cell range:" : "Диапазон ячеек:";
            _bOk.Content = "OK";
            _bCancel.Content = eng ? "Cancel" : "Отмена";

            // Sheet names fill the list in workbook order; later the selected name is the only key
            // used to look the sheet up again.
            _cbWorksheet.ItemsSource = workbook.Worksheets.Select(w => w.Name).ToList();
            _cbWorksheet.SelectedIndex = 0;
        }

        /// <summary>
        /// Диапазон по умолчанию - занятые ячейки листа.
        /// </summary>
        private void WorksheetChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var usedRange = _workbook.Worksheet((string)_cbWorksheet.SelectedItem).RangeUsed();

            // An empty sheet has no used range, so RangeUsed gives null and the box falls back to
            // A1; a filled block from B2 to D5 gives B2:D5.
            _tbRangeAddress.Text = usedRange == null ? "A1" : usedRange.RangeAddress.ToStringRelative();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Without a chosen sheet the click does nothing, and the dialog stays open.
            if (_cbWorksheet.SelectedItem == null)
            {
                return;
            }

            var worksheet = _workbook.Worksheet((string)_cbWorksheet.SelectedItem);
            var range = worksheet.Range(_tbRangeAddress.Text);
            // ClosedXML numbers rows and columns from 1 and includes both ends, so B2:D5 gives
            // rows 2 to 5 and columns 2 to 4.
            var importedRange = new WorksheetRange
                                    {
                                        StartRow = range.RangeAddress.FirstAddress.RowNumber,
                                        EndRow = range.RangeAddress.LastAddress.RowNumber,
                                        StartColumn = range.RangeAddress.FirstAddress.ColumnNumber,
                                        EndColumn = range.RangeAddress.LastAddress.ColumnNumber
                                    };
            var table = new TableBuilder(new Worksheet(worksheet), importedRange).CreateTable();

            // SceneTable draws only while this display mode is on, so it is enabled before
            // placement to keep the new table visible.
            IoC.Scene.EnableDisplayMode(SceneTableDisplayMode.IdValue);

            var addNodeAlgorithm = new AddNodeAlgorithm(table);

            // Отмена размещения удаляет таблицу, поэтому в историю попадает только размещённая.
            addNodeAlgorithm.FinishedOrCancelled += (o, args) =>
                {
                    if (addNodeAlgorithm.IsFinished)
                    {
                        new AddNodeCommand(table).Register();
                    }
                };
            IoC.Algorithm.Current = addNodeAlgorithm;

            // Setting DialogResult closes the dialog, and the placement tool keeps running on the
            // scene.
            DialogResult = true;
        }
    }
}
