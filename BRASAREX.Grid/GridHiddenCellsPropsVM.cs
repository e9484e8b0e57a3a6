/*
 * Edits a grid node's list of hidden cells, each given as a row and column pair. On construction
 * the pairs from GridProps are sorted by row and then column, wrapped in HiddenCellVM items, and
 * followed by one empty placeholder. When the user types into that placeholder, it becomes a real
 * entry and asks this view model to append a fresh placeholder. Deleting an entry first asks the
 * user to confirm, and Save writes back only the entries whose row and column are both set.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BRASAREX.Grid
{
    internal class GridHiddenCellsPropsVM : ViewModelBase
    {
        private SmartCollection<HiddenCellVM> _hiddenCells = new SmartCollection<HiddenCellVM>();

        public GridHiddenCellsPropsVM(INode grid)
        {
            if (grid == null)
                throw new ArgumentNullException("grid");

            Grid = grid;

            PopulateHiddenCells();
        }

        /// <summary>
        /// Each read wraps the live backing collection in a new read-only view, so edits show up in
        /// the view but callers cannot add or remove items.
        /// </summary>
        public ReadOnlyObservableCollection<HiddenCellVM> HiddenCells => new ReadOnlyObservableCollection<HiddenCellVM>(_hiddenCells);
        public INode Grid { get; private set; }

        internal void AddNewEmptyCell()
        {
            _hiddenCells.Add(new HiddenCellVM(this));
        }

        private void PopulateHiddenCells()
        {
            _hiddenCells.Clear();
            _hiddenCells.AddRange(GridProps.HiddenCells(Grid)
                .OrderBy(c => c.Item1).ThenBy(c => c.Item2)
                .Select(c => new HiddenCellVM(this, c.Item1, c.Item2)));
            // The trailing empty item is the entry row where a new hidden cell is typed.
            AddNewEmptyCell();
        }

        internal void DeleteHiddenCell(HiddenCellVM hiddenCell)
        {
            if (hiddenCell == null)
                throw new ArgumentNullException("hiddenCell");

            var uiText = IoC.LanguageIsEnglish ? "Delete the '{0}' hidden cell?" : "Удалить скрытую ячейку '{0}'?";
            if (IoC.MessageBox.ShowAskMessage(string.Format(uiText, hiddenCell.DisplayName)) != MessageBoxResult.Yes)
                return;

            if (_hiddenCells.Contains(hiddenCell))
                _hiddenCells.Remove(hiddenCell);
        }

        internal void Save()
        {
            // Uncreated placeholder items are dropped here, so they never reach GridProps.
            var hiddenCells = _hiddenCells
                .Where(c => c.IsCreated)
                .Select(c => Tuple.Create(c.RowValue, c.ColumnValue))
                .ToArray();

            GridProps.SetHiddenCells(Grid, hiddenCells);
        }
    }
}
