using System;
using BRASAREX.WelmeRen.Common.Annotations;
using DocumentFormat.OpenXml.Wordprocessing;
using TableWidthUnitValues = DocumentFormat.OpenXml.Wordprocessing.TableWidthUnitValues;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Extensions
{
    /// <summary>
    /// Настройки параметров ячейки таблицы
    /// </summary>
    public class TableCellSettings : ParagraphSettings
    {
        /// <summary>
        /// Рамка ячейки таблицы
        /// </summary>
        [CanBeNull] private TableCellBorders _cellBorders;

        /// <summary>
        /// Границы ячейки для указания вида и ширины левых, правых, верхних и нижних рамок.
        /// </summary>
        public TableCellBorders CellBorders
        {
            // With no borders set, each read returns a new set of single borders, so changes made
            // to the returned object are not kept.
            get => _cellBorders ?? new TableCellBorders(
                new LeftBorder { Val = BorderValues.Single },
                new BottomBorder { Val = BorderValues.Single },
                new TopBorder { Val = BorderValues.Single },
                new RightBorder { Val = BorderValues.Single });
            set => _cellBorders = value;
        }
        /// <summary>
        /// Ширина ячейки
        /// </summary>
        [CanBeNull]
        private string _width;
        /// <summary>
        /// Ширина ячейки
        /// </summary>
        public string Width
        {
            // Without a set value the width is the string "Auto" together with a Dxa unit, unless
            // WidthType is also set.
            get => _width ?? "Auto";
            set => _width = value;
        }
        /// <summary>
        /// Тип ширины ячейки
        /// </summary>
        private TableWidthUnitValues? _widthType;
        /// <summary>
        /// Тип ширины ячейки
        /// </summary>
        public TableWidthUnitValues WidthType { 
            get => _widthType ?? TableWidthUnitValues.Dxa;
            set => _widthType = value;
        }

        /// <summary>
        /// Флаг для обновления значений объединенных ячеек в строках таблицы при разрыве
        /// </summary>
        private bool? _isMergedCellValuesRestart;

        /// <summary>
        /// Флаг для обновления значений объединенных ячеек в строках таблицы при разрыве
        /// </summary>
        public bool IsMergedCellValuesRestart
        {
            // A flag that was never set reads as false, the same as an explicit false.
            get => _isMergedCellValuesRestart ?? false;
            set => _isMergedCellValuesRestart = value;
        }
        /// <summary>
        /// Флаг для вертикального обьединения ячеек
        /// </summary>
        private bool? _isVerticalMerge;

        /// <summary>
        /// Флаг для вертикального обьединения ячеек
        /// </summary>
        public bool IsVerticalMerge
        {
            get => _isVerticalMerge ?? false;
            set => _isVerticalMerge = value;
        }
        /// <summary>
        /// Флаг для сброса отступов в ячейке
        /// </summary>
        private bool? _isResetMargin;

        /// <summary>
        /// Флаг для сброса отступов слева и справа в ячейке
        /// </summary>
        private bool? _isResetMarginLeftRight;

        /// <summary>
        /// Флаг для очистки сверху
        /// </summary>
        public bool IsResetMarginTopBottom
        {
            // Each reset property has its own field: when unset, top and bottom are reset and
            // left and right are not.
            get => _isResetMargin ?? true;
            set => _isResetMargin = value;
        }

        /// <summary>
        /// Флаг для очистки слева
        /// </summary>
        public bool IsResetMarginLeftRight
        {
            // Setting this does not change the top/bottom reset.
            get => _isResetMarginLeftRight ?? false;
            set => _isResetMarginLeftRight = value;
        }
        /// <summary>
        /// Выравниание ячейки
        /// </summary>
        public TableVerticalAlignmentValues VerticalAlign { get; set; }
    }
}
