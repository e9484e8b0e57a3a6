namespace BRASAREX.Table
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using Ninject;
    using Ninject.Parameters;

    /// <summary>
    /// Представляет класс, предназначенный для создания таблицы.
    /// </summary>
    internal class TableBuilder
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TableBuilder"/>.
        /// </summary>
        /// <param name="worksheet">Рабочий лист, на основании которого создаётся таблица.</param>
        /// <param name="importedRange">Диапазон описаний ячеек на рабочем листе.</param>
        public TableBuilder(Worksheet worksheet, WorksheetRange importedRange)
        {
            // Both arguments are required because every later step reads from them.
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (importedRange == null)
            {
                throw new ArgumentNullException("importedRange");
            }

            this.Worksheet = worksheet;
            this.ImportedRange = importedRange;
        }

        /// <summary>
        /// Рабочий лист, на основании которого создаётся таблица.
        /// </summary>
        public Worksheet Worksheet { get; private set; }

        /// <summary>
        /// Диапазон описаний ячеек на рабочем листе.
        /// </summary>
        public WorksheetRange ImportedRange { get; private set; }

        /// <summary>
        /// Создаёт таблицу.
        /// </summary>
        /// <param name="table">Таблица, в которую будут вставлены те значения, которые считаны
        /// с файла. Если не указана, создаётся новая.</param>
        public INode CreateTable(INode table = null)
        {
            // Если не указана таблица, куда добавить параметры,
            // создать новую таблицу.
            table = table ?? IoC.Default.Get<INode>(new ConstructorArgument("itemCode", SceneTable.CodeValue));

            // The template is refreshed before sizes and cells are written into the table.
            table.RefreshTemplate();
            // Sizes are written before the cell descriptions, so the grid exists when cells are
            // addressed by row and column.
            this.SetColumnsAndRows(table);
            this.SetCellProperties(table);

            return table;
        }

        /// <summary>
        /// Устанавливает высоту строк и ширину столбцов в таблице.
        /// </summary>
        /// <param name="table">Таблица, высота строк и ширина столбцов которой будут изменены.</param>
        private void SetColumnsAndRows(INode table)
        {
            var columnWidths = new List<double>();

            // The range is inclusive: StartColumn 3 and EndColumn 5 give three widths. If
            // EndColumn is below StartColumn the list stays empty.
            for (var column = this.ImportedRange.StartColumn;
                column <= this.ImportedRange.EndColumn;
                column++)
            {
                // Widths are taken as the sheet reports them, without conversion, in column order.
                var columnWidth = this.Worksheet.ColumnWidth(column);

                columnWidths.Add(columnWidth);
            }

            var rowHeights = new List<double>();

            // Inclusive as well: StartRow 2 and EndRow 2 give one height.
            for (var row = this.ImportedRange.StartRow; row <= this.ImportedRange.EndRow; row++)
            {
                var rowHeight = this.Worksheet.RowHeight(row);

                rowHeights.Add(rowHeight);
            }

            // Сохраняем табличные данные.
            EditOperations.CreateTable(table, rowHeights, columnWidths);
        }

        /// <summary>
        /// Устанавливает описания ячеек в таблице.
        /// </summary>
        /// <param name="table">Таблица, описания ячеек в которой будут изменены.</param>
        private void SetCellProperties(INode table)
        {
            // Обновляем описания ячеек.
            var cellsInfos = new List<CellInfo>();

            // Rows are the outer loop and columns the inner one, so cells are collected row by
            // row.
            for(var row = this.ImportedRange.StartRow; row <= this.ImportedRange.EndRow; row++)
            {
                for(var column = this.ImportedRange.StartColumn; column <= this.ImportedRange.EndColumn; column++)
                {
                    // Фактический индекс строки (всегда начинается с 0).
                    var actualRow = row - this.ImportedRange.StartRow;

                    // Фактический индекс столбца (всегда начинается с 0).
                    var actualColumn = column - this.ImportedRange.StartColumn;

                    // Sheet positions are shifted to zero-based table positions: with StartRow 4
                    // and StartColumn 2, sheet cell (4, 2) becomes (0, 0) and (5, 3) becomes (1,
                    // 1).
                    var cellInfo = new CellInfo
                                       {
                                           Row = actualRow,
                                           Column = actualColumn,
                                           Properties = this.Worksheet.CellDescription(row, column)
                                       };

                    // Переопределяем ряд и столбец.
                    cellInfo.Properties.Row = actualRow;
                    // The description object carries its own row and column; they are overwritten
                    // so they hold table positions rather than sheet positions and match the
                    // CellInfo.
                    cellInfo.Properties.Column = actualColumn;

                    cellsInfos.Add(cellInfo);
                }
            }

            // All cells are sent in a single update once the whole range has been read.
            EditOperations.UpdateCells(table, cellsInfos.ToArray());
        }
    }
}
