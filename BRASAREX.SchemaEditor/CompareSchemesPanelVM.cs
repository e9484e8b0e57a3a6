/*
 * Keeps two cached lists, sorted by display name, of the visible ribs and rib items whose
 * AuraColor is nonzero. The lists are refilled whenever the scene switches into the
 * compare-schemes display mode. Items picks one list by SelectedObjectType and, unless
 * CompareHighlightType is None, builds a filtered copy that matches the highlight type. Changing
 * either filter and repopulating both go through Refresh, which drops the current selection and
 * raises change notifications so bindings read Items and ObjectsNotFound again.
 * SelectObjectCommand moves the view to the object picked in the list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Represents VisualObjects from single scheme that are "new" in comparison with other scheme. Or "old"
    /// </summary>
    class CompareSchemesPanelVM : ViewModelBase
    {
        /// <summary>
        /// Filters start on ribs with no highlight filter (None), so the first list shown holds every
        /// changed rib.
        /// </summary>
        public CompareSchemesPanelVM()
        {
            SelectedObjectType = VisualObjectTypes.Ribs;
            CompareHighlightType = HighlightModes.None;
            // The caches stay empty until the display mode changes to the compare-schemes mode,
            // because this handler is the only caller of PopulateObjects.
            IoC.Scene.DisplayModeChanged += (_, e) =>
            {
                if (e.ModeId == CompareSchemesMode.ModeId)
                    PopulateObjects();
            };
        }

        #region Properties
        public ReadOnlyObservableCollection<ChangedObjectVM> Items
        {
            get
            {
                // None acts as "show all": the full cached list is returned instead of one
                // filtered by highlight type.
                var isModifiedMode = CompareHighlightType == HighlightModes.None;

                // Any object type other than RibItems falls back to the rib list.
                if (SelectedObjectType == VisualObjectTypes.RibItems)
                {
                    var isModifiedItems = new SmartCollection<ChangedObjectVM>();

                    if (!isModifiedMode)
                        isModifiedItems.AddRange(_ribItems.Where(i => i.Type == CompareHighlightType));

                    // In None mode the cached collection itself is wrapped, so the view follows
                    // later refills; a filtered copy is a snapshot that is rebuilt on every get.
                    return new ReadOnlyObservableCollection<ChangedObjectVM>(isModifiedMode ? _ribItems : isModifiedItems);
                }
                else
                {
                    var isModifiedItems = new SmartCollection<ChangedObjectVM>();

                    if (!isModifiedMode)
                        isModifiedItems.AddRange(_ribs.Where(r => r.Type == CompareHighlightType));

                    return new ReadOnlyObservableCollection<ChangedObjectVM>(isModifiedMode ? _ribs : isModifiedItems);
                }
            }
        }

        public ChangedObjectVM SelectedObject { get; set; }


        private readonly SmartCollection<ChangedObjectVM> _ribs = new SmartCollection<ChangedObjectVM>();
        private readonly SmartCollection<ChangedObjectVM> _ribItems = new SmartCollection<ChangedObjectVM>();

        private VisualObjectTypes _selectedObjectType;
        public VisualObjectTypes SelectedObjectType
        {
            get => _selectedObjectType;
            set
            {
                if (_selectedObjectType == value) return;

                _selectedObjectType = value;
                Refresh();
            }
        }

        private HighlightModes _compareHighlightType;
        public HighlightModes CompareHighlightType
        {
            get => _compareHighlightType;
            set
            {
                if (_compareHighlightType == value) return;

                _compareHighlightType = value;
                Refresh();
            }
        }

        /// <summary>
        /// Reads Items, so in filtered mode each read builds a new filtered copy just to count it.
        /// </summary>
        public Visibility ObjectsNotFound => Items.Count > 0 ? Visibility.Hidden : Visibility.Visible;

        private RelayCommand _selectObjectCommand;
        public ICommand SelectObjectCommand => _selectObjectCommand ?? (_selectObjectCommand = new RelayCommand(_ => SelectObject()));


        #endregion

        private void PopulateObjects()
        {
            _ribs.Clear();
            _ribItems.Clear();

            // Objects whose AuraColor has the underlying value 0 are left out, and the rest are
            // sorted by DisplayName for the list.
            var ribs = IoC.Scene.VisibleRibs().Where(r => ((int) r.AuraColor) != 0).OrderBy(r => r.DisplayName);

            foreach (var rib in ribs)
            {
                _ribs.Add(new ChangedObjectVM(rib, rib.AuraColor));
            }

            var ribItems = IoC.Scene.VisibleRibItems().Where(ri => ((int) ri.AuraColor) != 0).OrderBy(i => i.DisplayName);

            foreach (var ribItem in ribItems)
            {
                _ribItems.Add(new ChangedObjectVM(ribItem, ribItem.AuraColor));
            }
            // Refresh is needed after the refill because the None-mode wrapper and the filtered
            // copies are only re-read when Items is raised.
            Refresh();
        }

        private void SelectObject()
        {
            if (SelectedObject == null)
                return;

            // The single selected object is wrapped in a one-element array for the move command.
            new MoveToSelectedObjectsCommand(new[] {SelectedObject.Object}).Execute().Register();
        }

        private void Refresh()
        {
            // The list item's flag is cleared along with the scene selection so that no row stays
            // marked for an object that is no longer selected.
            if (SelectedObject != null)
                SelectedObject.IsSelected = false;

            new ClearSelectionCommand().Execute();
            RaisePropertyChanged(nameof(Items));
            RaisePropertyChanged(nameof(ObjectsNotFound));
        }
    }
}
