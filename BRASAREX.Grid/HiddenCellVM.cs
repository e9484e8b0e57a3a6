/*
 * Represents one entry in the hidden-cells list, holding a one-based row and column. An entry
 * counts as created only when both values are set, and the trailing placeholder has neither.
 * Typing the first valid value into the placeholder fills the other coordinate with 1 and asks the
 * parent to append a new placeholder; later edits just overwrite that value. Text that is empty,
 * not an integer, or below 1 is ignored, and the old value stays.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.Grid
{
    internal class HiddenCellVM : ViewModelBase
    {
        private int? _row;
        private int? _column;
        private RelayCommand _deleteCommand;

        public HiddenCellVM(GridHiddenCellsPropsVM parentVM, int? row = null, int? column = null)
        {
            // A comparison with a null value is false, so omitted coordinates pass and only
            // explicit values below 1 are rejected.
            if (row < 1)
                throw new ArgumentOutOfRangeException("row");

            if (column < 1)
                throw new ArgumentOutOfRangeException("column");

            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            _row = row;
            _column = column;

            ParentVM = parentVM;
        }

        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(args => Delete()));
            }
        }

        public Visibility DeleteButtonVisibility => IsCreated ? Visibility.Visible : Visibility.Collapsed;

        public GridHiddenCellsPropsVM ParentVM { get; private set; }

        public string Row
        {
            get => _row?.ToString() ?? "";
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;

                int newRow = 1;
                if (!int.TryParse(value, out newRow))
                    return;

                if (newRow < 1)
                    return;

                if (!IsCreated)
                    Create(row: newRow);
                else
                    _row = newRow;

                RaisePropertyChanged(nameof(Row));
            }
        }
        public string Column
        {
            get => _column?.ToString() ?? "";
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;

                int newColumn = 1;
                if (!int.TryParse(value, out newColumn))
                    return;

                if (newColumn < 1)
                    return;

                if (!IsCreated)
                {
                    var column = (int?)newColumn;
                    Create(column: column);
                }
                else
                    _column = newColumn;

                RaisePropertyChanged(nameof(Column));
            }
        }
        /// <summary>
        /// The fallback of 1 matters only for uncreated items, which Save filters out.
        /// </summary>
        public int RowValue => _row ?? 1;
        public int ColumnValue => _column ?? 1;
        public bool IsCreated => _row != null && _column != null;
        /// <summary>
        /// Shown in the delete confirmation; for example, row 3 and column 4 display as "3 - 4".
        /// </summary>
        public string DisplayName => Row + " - " + Column;

        /// <summary>
        /// For example, typing "5" into the placeholder's Row gives row 5 and column 1, and the
        /// calling setter then raises Row again.
        /// </summary>
        private void Create(int? row = null, int? column = null)
        {
            _row = row ?? 1;
            _column = column ?? 1;

            ParentVM.AddNewEmptyCell();

            RaisePropertyChanged(nameof(Row));
            RaisePropertyChanged(nameof(Column));
            RaisePropertyChanged(nameof(DeleteButtonVisibility));
        }

        private void Delete()
        {
            ParentVM.DeleteHiddenCell(this);
        }
    }
}
