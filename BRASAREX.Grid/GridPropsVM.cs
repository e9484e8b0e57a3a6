/*
 * Edits one list of a grid node's text titles, either the vertical or the horizontal titles as
 * chosen at construction. Existing titles are wrapped in GridTitleVM items and followed by one
 * empty placeholder. When the placeholder receives text, it calls CreateTitle to append a new
 * placeholder. Deleting asks the user first, IndexOfTitle supplies one-based numbers for display,
 * and Save writes the titles that have text, in list order, to the matching GridProps setter.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BRASAREX.Grid
{
    internal class GridPropsVM : ViewModelBase
    {
        private SmartCollection<GridTitleVM> _titles = new SmartCollection<GridTitleVM>();

        public GridPropsVM(INode grid, TitleTypes titleType)
        {
            if (grid == null)
                throw new ArgumentNullException("grid");

            Grid = grid;
            TitleType = titleType;

            PopulateTitles();
        }

        public INode Grid { get; private set; }
        public TitleTypes TitleType { get; private set; }
        public ReadOnlyObservableCollection<GridTitleVM> Titles => new ReadOnlyObservableCollection<GridTitleVM>(_titles);

        internal void CreateTitle()
        {
            _titles.Add(new GridTitleVM(this));
        }

        internal void DeleteTitle(GridTitleVM gridTitleVM)
        {
            if (gridTitleVM == null)
                throw new ArgumentNullException("gridTitleVM");

            var uiText = IoC.LanguageIsEnglish ? "Delete the '{0}' title?" : "Удалить подпись '{0}'?";
            if (IoC.MessageBox.ShowAskMessage(string.Format(uiText, gridTitleVM.Title)) != MessageBoxResult.Yes)
                return;

            if (_titles.Contains(gridTitleVM))
                _titles.Remove(gridTitleVM);
        }

        internal int IndexOfTitle(GridTitleVM gridTitleVM)
        {
            // Gives the one-based position shown to the user: the first title gets 1, and a title
            // not in the list gets -1 + 1 = 0.
            return _titles.IndexOf(gridTitleVM) + 1;
        }

        private void PopulateTitles()
        {
            _titles.Clear();

            var titles = (TitleType == TitleTypes.Vertical) ?
                GridProps.VerticalTitles(Grid) : GridProps.HorizontalTitles(Grid);

            _titles.AddRange(titles.Select(t => new GridTitleVM(this, t)));
            // This trailing placeholder has a null title and is where the user types a new title.
            _titles.Add(new GridTitleVM(this));
        }

        internal void Save()
        {
            // The placeholder's null title fails IsCreated, so it is left out of the saved array.
            var titles = _titles.Where(t => t.IsCreated).Select(t => t.Title).ToArray();

            if (TitleType == TitleTypes.Vertical)
                GridProps.SetVerticalTitles(Grid, titles);
            else if (TitleType == TitleTypes.Horizontal)
                GridProps.SetHorizontalTitles(Grid, titles);
        }

        public enum TitleTypes
        {
            Vertical,
            Horizontal
        }
    }
}
