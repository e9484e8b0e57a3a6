namespace BRASAREX.Table
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using Newtonsoft.Json;

    /// <summary>
    /// Правка таблицы. Высоты строк, ширины столбцов (в пикселях) и описания ячеек хранятся в
    /// полях узла таблицы и сохраняются вместе со схемой.
    /// </summary>
    internal static class EditOperations
    {
        public const string RowHeightsField = "SceneTable.RowHeights";

        public const string ColumnWidthsField = "SceneTable.ColumnWidths";

        public const string CellsField = "SceneTable.Cells";

        public static List<double> RowHeights(IObjectWithCustomFields table)
        {
            return Sizes(table, RowHeightsField);
        }

        public static List<double> ColumnWidths(IObjectWithCustomFields table)
        {
            return Sizes(table, ColumnWidthsField);
        }

        /// <summary>
        /// Задаёт строки и столбцы таблицы; прежние описания ячеек удаляются.
        /// </summary>
        public static void CreateTable(IObjectWithCustomFields table, IEnumerable<double> rowHeights, IEnumerable<double> columnWidths)
        {
            SetSizes(table, RowHeightsField, rowHeights.ToList());
            SetSizes(table, ColumnWidthsField, columnWidths.ToList());
            SetCells(table, new List<CellProperties>());
        }

        public static void InsertRow(IObjectWithCustomFields table, int index, double height)
        {
            var heights = RowHeights(table);
            heights.Insert(index, height);
            SetSizes(table, RowHeightsField, heights);
            ShiftCells(table, true, index, 1);
        }

        public static void InsertColumn(IObjectWithCustomFields table, int index, double width)
        {
            var widths = ColumnWidths(table);
            widths.Insert(index, width);
            SetSizes(table, ColumnWidthsField, widths);
            ShiftCells(table, false, index, 1);
        }

        public static void AddColumn(IObjectWithCustomFields table, double width)
        {
            InsertColumn(table, ColumnWidths(table).Count, width);
        }

        public static void RemoveRow(IObjectWithCustomFields table, int index)
        {
            var heights = RowHeights(table);
            heights.RemoveAt(index);
            SetSizes(table, RowHeightsField, heights);
            ShiftCells(table, true, index, -1);
        }

        public static void RemoveColumn(IObjectWithCustomFields table, int index)
        {
            var widths = ColumnWidths(table);
            widths.RemoveAt(index);
            SetSizes(table, ColumnWidthsField, widths);
            ShiftCells(table, false, index, -1);
        }

        /// <summary>
        /// Описания ячеек, заданные в таблице; ячейки без описания имеют свойства по умолчанию.
        /// </summary>
        public static List<CellProperties> Cells(IObjectWithCustomFields table)
        {
            var value = table.CustomFields[CellsField];

            if (string.IsNullOrEmpty(value))
            {
                return new List<CellProperties>();
            }

            return JsonConvert.DeserializeObject<List<CellProperties>>(value);
        }

        public static CellProperties Cell(IObjectWithCustomFields table, int row, int column)
        {
            return Cells(table).FirstOrDefault(c => c.Row == row && c.Column == column)
                   ?? new CellProperties { Row = row, Column = column };
        }

        public static void UpdateCell(IObjectWithCustomFields table, int row, int column, Action<CellProperties> update)
        {
            var cells = Cells(table);
            var cell = cells.FirstOrDefault(c => c.Row == row && c.Column == column);

            if (cell == null)
            {
                cell = new CellProperties { Row = row, Column = column };
                cells.Add(cell);
            }

            update(cell);
            SetCells(table, cells);
        }

        /// <summary>
        /// Заменяет описания ячеек в указанных положениях.
        /// </summary>
        public static void UpdateCells(IObjectWithCustomFields table, CellInfo[] cellInfos)
        {
            var cells = Cells(table);

            foreach (var cellInfo in cellInfos)
            {
                cells.RemoveAll(c => c.Row == cellInfo.Row && c.Column == cellInfo.Column);
                cellInfo.Properties.Row = cellInfo.Row;
                cellInfo.Properties.Column = cellInfo.Column;
                cells.Add(cellInfo.Properties);
            }

            SetCells(table, cells);
        }

        /// <summary>
        /// Сдвигает ячейки после вставки (delta = 1) или удаления (delta = -1) строки или столбца
        /// index. Объединённая ячейка, через которую проходит вставка или удаление, меняет размер;
        /// ячейки удалённой строки или столбца удаляются.
        /// </summary>
        private static void ShiftCells(IObjectWithCustomFields table, bool rows, int index, int delta)
        {
            var cells = new List<CellProperties>();

            foreach (var cell in Cells(table))
            {
                var start = rows ? cell.Row : cell.Column;
                var span = rows ? cell.RowSpan : cell.ColumnSpan;

                if (start > index || (delta > 0 && start == index))
                {
                    start += delta;
                }
                else if (index < start + span)
                {
                    if (delta < 0 && span == 1)
                    {
                        continue;
                    }

                    span += delta;
                }

                if (rows)
                {
                    cell.Row = start;
                    cell.RowSpan = span;
                }
                else
                {
                    cell.Column = start;
                    cell.ColumnSpan = span;
                }

                cells.Add(cell);
            }

            SetCells(table, cells);
        }

        private static void SetCells(IObjectWithCustomFields table, List<CellProperties> cells)
        {
            table.CustomFields[CellsField] = JsonConvert.SerializeObject(cells);
        }

        private static List<double> Sizes(IObjectWithCustomFields table, string field)
        {
            var value = table.CustomFields[field] ?? string.Empty;

            return value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture))
                .ToList();
        }

        private static void SetSizes(IObjectWithCustomFields table, string field, List<double> sizes)
        {
            table.CustomFields[field] = string.Join(";", sizes.Select(s => s.ToString("R", CultureInfo.InvariantCulture)));
        }
    }
}
