/*
 * Drives the position redactor window. It lists the scene's emergency position nodes, keeps one of
 * them as the current position, and hosts every registered IPositionRedactorSection as a
 * selectable section bound to that position. Construction first builds the position list and moves
 * to the current position, then loads the sections and initializes them against it. Choosing
 * another position and closing the drop-down runs MoveToPosition: it saves every section for the
 * position being left, selects and centres the new node in the scene, and initializes the sections
 * again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    public class PositionRedactorFormVM : ViewModelBase
    {
        /// <summary>
        /// Holds the full, unfiltered list; Positions returns it directly or a filtered copy built
        /// from it.
        /// </summary>
        private readonly SmartCollection<PositionWithNameVM> _positions = new SmartCollection<PositionWithNameVM>();

        private RelayCommand _positionsDropDownClosedCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// PopulatePositions must run first, because it sets CurrentPosition and Initialize in
        /// PopulateSectionsList passes _currentPosition.Position to every section.
        /// </summary>
        public PositionRedactorFormVM()
        {
            PopulatePositions();
            PopulateSectionsList();

            DownloadPositionCommand = new RelayCommand(_ => DownloadPosition());
            DownloadOldPositionCommand = new RelayCommand(_ => DownloadPosition(true));

            var commonSectionVM = new CommonPositionRedactorSectionVM();
            // Only the description-change shell event is handled. It pushes the description held
            // by commonSectionVM into the current position and re-raises Description so bindings
            // read it again.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId != CommonPositionRedactorSectionVM.ChangePositionDescriptionEventId)
                {
                    return;
                }

                _currentPosition.RefreshDescription(commonSectionVM.Description);
                _description = commonSectionVM.Description;
                RaisePropertyChanged(nameof(Description));
            };
        }

        public ICommand PositionsDropDownClosedCommand =>
            _positionsDropDownClosedCommand ??
            (_positionsDropDownClosedCommand = new RelayCommand(_ => MoveToPosition()));

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(_ => Save()));
        public ICommand DownloadPositionCommand { get; }
        public ICommand DownloadOldPositionCommand { get; }

        public SmartCollection<PositionWithNameVM> Positions
        {
            get
            {
                var searchedPositionList = new SmartCollection<PositionWithNameVM>();
                var searchText = _searchPositionText.Trim();
                if (!string.IsNullOrEmpty(searchText))
                {
                    // Matching is case-insensitive through ToUpper on both sides. DisplayName
                    // matches come first, then Description matches, and Union drops a position
                    // matching both. For a search of "12", a position shown as "Pos 12" whose
                    // description also contains "12" is listed once.
                    searchedPositionList.AddRange(
                        _positions.Where(p => p.DisplayName.ToUpper().Contains(searchText.ToUpper()))
                            .Union(_positions.Where(p => p.Description.ToUpper().Contains(searchText.ToUpper()))));
                }

                if (!string.IsNullOrEmpty(searchText))
                {
                    return searchedPositionList;
                }

                // With empty or whitespace search text the live collection itself is returned, not
                // a copy.
                return _positions;
            }
        }

        private PositionWithNameVM _previousPosition;
        private PositionWithNameVM _currentPosition;

        /// <summary>
        /// Setting a position only updates the displayed values; the scene selection and the
        /// sections follow when MoveToPosition runs.
        /// </summary>
        public PositionWithNameVM CurrentPosition
        {
            get { return _currentPosition; }
            set
            {
                if (_currentPosition == value)
                {
                    return;
                }

                _currentPosition = value;
                RaisePropertyChanged(nameof(CurrentPosition));
                RaisePropertyChanged(nameof(Description));
                RaisePropertyChanged(nameof(OuterBorderBrush));
                RaisePropertyChanged(nameof(InnerBorderBrush));
                RaisePropertyChanged(nameof(InnerBrushBackground));
                RaisePropertyChanged(nameof(OuterBorderBackground));
                SetCurrentPositionText();
            }
        }

        private string _currentPositionText;

        public string CurrentPositionText
        {
            get { return _currentPositionText ?? ""; }
            set
            {
                if (_currentPositionText == value)
                {
                    return;
                }

                _currentPositionText = value;
                RaisePropertyChanged(nameof(CurrentPositionText));
            }
        }

        private string _description;

        /// <summary>
        /// This getter and the four brush getters cache the last value read from a non-null current
        /// position. While CurrentPosition is null they keep returning that value instead of null.
        /// </summary>
        public string Description
        {
            get
            {
                if (_currentPosition != null)
                {
                    _description = _currentPosition.Description;
                }

                return _description;
            }
        }

        private Brush _outerBorderBrush;

        public Brush OuterBorderBrush
        {
            get
            {
                if (_currentPosition != null)
                {
                    _outerBorderBrush = _currentPosition.OuterBorderBrush;
                }

                return _outerBorderBrush;
            }
        }

        private Brush _innerBorderBrush;

        public Brush InnerBorderBrush
        {
            get
            {
                if (_currentPosition != null)
                {
                    _innerBorderBrush = _currentPosition.InnerBorderBrush;
                }

                return _innerBorderBrush;
            }
        }

        private Brush _innerBrushBackground;

        public Brush InnerBrushBackground
        {
            get
            {
                if (_currentPosition != null)
                {
                    _innerBrushBackground = _currentPosition.InnerBrushBackground;
                }

                return _innerBrushBackground;
            }
        }

        private Brush _outerBorderBackground;

        public Brush OuterBorderBackground
        {
            get
            {
                if (_currentPosition != null)
                {
                    _outerBorderBackground = _currentPosition.OuterBorderBackground;
                }

                return _outerBorderBackground;
            }
        }

        private string _searchPositionText;

        /// <summary>
        /// Every assignment, even an identical one, re-raises Positions so the list is filtered
        /// again.
        /// </summary>
        public string SearchPositionText
        {
            get { return _searchPositionText; }
            set
            {
                _searchPositionText = value;
                RaisePropertyChanged(nameof(SearchPositionText));
                RaisePropertyChanged(nameof(Positions));
            }
        }

        /// <summary>
        /// Mirrors the current position's DisplayName into CurrentPositionText. When
        /// CurrentPosition has been set to null, it falls back to _previousPosition, the last
        /// position moved to, so the form keeps a position.
        /// </summary>
        private void SetCurrentPositionText()
        {
            CurrentPositionText = CurrentPosition?.DisplayName;
            if (_currentPosition != null)
            {
                return;
            }

            // The field is written directly so the CurrentPosition setter does not run again; only
            // its change notification is raised.
            _currentPosition = _previousPosition;
            RaisePropertyChanged(nameof(CurrentPosition));
            CurrentPositionText = CurrentPosition?.DisplayName;
        }

        private readonly SmartCollection<PositionRedactorSectionVM> _sectionsList =
            new SmartCollection<PositionRedactorSectionVM>();

        /// <summary>
        /// Exposes the same collection instance, so changes to _sectionsList reach the view.
        /// </summary>
        public ObservableCollection<PositionRedactorSectionVM> Sections => _sectionsList;

        private PositionRedactorSectionVM _selectedSection;

        public PositionRedactorSectionVM SelectedSection
        {
            get { return _selectedSection; }
            set
            {
                if (_selectedSection == value)
                {
                    return;
                }

                _selectedSection = value;
                RaisePropertyChanged(nameof(SelectedSection));
                RaisePropertyChanged(nameof(SectionContent));
            }
        }

        /// <summary>
        /// The index refers to a section in Sections, which are in OrderIndex order.
        /// </summary>
        public bool IsValidate(int index)
        {
            return _sectionsList?[index].IsValidate ?? true;
        }

        /// <summary>
        /// True only when every section reports valid; with no sections it is true.
        /// </summary>
        public bool EnabledOk => _sectionsList.All(s => s.IsValidate);

        /// <summary>
        /// Null while no section is selected.
        /// </summary>
        public FrameworkElement SectionContent => SelectedSection?.Section.UI;

        private void PopulatePositions()
        {
            var numbers = "0123456789".ToCharArray();
            // Positions are sorted by where the last digit sits in the name, then by name.
            // LastIndexOfAny gives -1 for a name without digits, so such names come first, and
            // "P3" (last digit at index 1) precedes "Pos 12" (index 5). The same order picks which
            // of several selected scene positions becomes current.
            var selectedPosition = IoC.Scene.SelectedObjects.OfType<INode>().Where(n => n.IsEmergencyPosition())
                .OrderBy(n => PositionProperties.Name(n).LastIndexOfAny(numbers))
                .ThenBy(c => PositionProperties.Name(c)).FirstOrDefault();
            var positionNodes = IoC.Scene.AllNodes().Where(n => n.IsEmergencyPosition())
                .OrderBy(n => PositionProperties.Name(n).LastIndexOfAny(numbers))
                .ThenBy(c => PositionProperties.Name(c)).ToList();

            _positions.Clear();
            foreach (var node in positionNodes)
            {
                _positions.Add(new PositionWithNameVM(node));
            }

            var currentPosition = selectedPosition != null
                ? _positions.FirstOrDefault(p => p.Id == selectedPosition.Id)
                : _positions.FirstOrDefault();

            // When no position is found, the constructor throws, so the form cannot be built
            // without a current position.
            CurrentPosition = currentPosition ?? throw new ArgumentNullException(nameof(currentPosition));

            // During construction the sections list is still empty, so this call selects the node
            // and clears the search but initializes no section; PopulateSectionsList does that
            // next.
            MoveToPosition();
        }

        private void PopulateSectionsList()
        {
            // Sections come from every IPositionRedactorSection binding in the Ninject kernel, in
            // ascending OrderIndex.
            var sections = IoC.Default.GetAll<IPositionRedactorSection>()
                .OrderBy(f => f.OrderIndex).ToList();

            _sectionsList.Clear();
            foreach (var section in sections)
            {
                _sectionsList.Add(new PositionRedactorSectionVM(section));
            }

            Initialize();

            // Initialize may already have selected an invalid section; only when it did not does
            // the first section become selected.
            if (SelectedSection == null)
            {
                SelectedSection = _sectionsList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Binds every section to the current position's node and this view model and refreshes
        /// them. It then selects the first section that fails validation, so the user lands on it.
        /// </summary>
        private void Initialize()
        {
            foreach (var section in _sectionsList)
            {
                section.Section.Initialize(_currentPosition.Position, this);
            }

            Refresh();
            var invalidSection = _sectionsList.ToList().Find(s => !s.IsValidate);
            if (invalidSection != null)
            {
                SelectedSection = invalidSection;
            }
        }

        private void Save()
        {
            foreach (var section in _sectionsList)
            {
                section.Section.Save();
            }
        }

        /// <summary>
        /// Refreshes each section, then re-raises EnabledOk and Sections so the shown validity is
        /// recomputed.
        /// </summary>
        public void Refresh()
        {
            foreach (var section in _sectionsList)
            {
                section.Refresh();
            }

            RaisePropertyChanged(nameof(EnabledOk));
            RaisePropertyChanged(nameof(Sections));
        }

        private void DownloadPosition(bool isOld = false)
        {
            // Saving first makes the report include edits not yet saved; isOld is passed straight
            // through to the report generator.
            Save();
            var currentEmergencyPosition = _currentPosition.Position;
            Utils.GenerateAndDownloadReport(currentEmergencyPosition, isOld);
        }

        /// <summary>
        /// Runs during construction and whenever the position drop-down closes.
        /// </summary>
        private void MoveToPosition()
        {
            var node = CurrentPosition.Position;
            // Closing the drop-down on the same position does nothing, so sections are neither
            // saved nor reloaded.
            if (_previousPosition == CurrentPosition)
            {
                return;
            }

            // Save must come before Initialize rebinds the sections, since they still hold the
            // position being left. On the first move there is no such position, so nothing is
            // saved.
            if (_previousPosition != null)
            {
                Save();
            }

            // The scene selection is replaced by this single node, then the scene is refreshed and
            // moved to the node's location.
            IoC.Scene.ClearSelection();
            IoC.Scene.AddSelectedObject(node);
            new SetSelectedObjectCommand(node).Execute();

            IoC.Scene.Refresh();
            IoC.Scene.MoveToLocation(node.Location);

            // Recorded before SetCurrentPositionText so it becomes the fallback if CurrentPosition
            // is later set to null.
            _previousPosition = CurrentPosition;
            SetCurrentPositionText();
            SearchPositionText = string.Empty;
            Initialize();
        }
    }
}
