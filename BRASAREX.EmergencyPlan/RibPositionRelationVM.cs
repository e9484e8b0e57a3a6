/*
 * Serves as the shared view model for one link between a rib and a position node, shown as a list
 * row. It checks and holds the rib and position, and exposes their names, the rib's formatted
 * length and style values. Its commands move the scene to either object, toggle highlighting of
 * the rib or of the position together with its copies, and delete the link. Deletion confirms with
 * the user, clears both highlights, lets the subclass remove the link, re-renders the rib and
 * raises LinkWasDeleted. The mode passed in decides which object selecting the row jumps to.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    // базовая модель вида связи между объектом Rib и объектом Node
    public abstract class RibPositionRelationVM : ViewModelBase
    {
        /// <summary>
        /// Chooses what IsSelected navigates to: Ribs moves the scene to the rib's midpoint,
        /// Positions to the position's location.
        /// </summary>
        public enum Modes { Ribs, Positions }

        private Guid _id; // идент.провязки.
        public Guid Id { get { return _id; } }
        protected INode Position { get; private set; }
        private readonly IRib _rib;
        public IRib Rib { get { return _rib; } }
        private bool _isSelected;
        private Modes _currentMode;


        protected RibPositionRelationVM(Modes currentMode, IRib rib, INode position)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            if (position == null)
                throw new ArgumentNullException("position");

            _currentMode = currentMode;
            _rib = rib;
            Position = position;
            // A fresh Guid per instance, so Id identifies this view model, not the rib or the
            // position; two view models for the same pair get different Ids.
            _id = Guid.NewGuid();
        }


        public event EventHandler LinkWasDeleted;


        #region Команды
        #region DeleteLinkCommand

        private RelayCommand _deleteLinkCommand;
        public ICommand DeleteLinkCommand
        {
            get
            {
                return _deleteLinkCommand ??
                      (_deleteLinkCommand = new RelayCommand((args) => DeleteLink()));
            }
        }
        /// <summary>
        /// Subclasses remove the actual link here; DeleteLink calls it only after the user confirms
        /// and both highlights are cleared, and re-renders the rib afterwards.
        /// </summary>
        protected abstract void DeleteLinkInternal();
        #endregion // DeleteLinkCommand

        #region GoToPositionCommand

        private RelayCommand _goToPositionCommand;
        public ICommand GoToPositionCommand
        {
            get
            {
                return _goToPositionCommand ??
                      (_goToPositionCommand = new RelayCommand((args) => GoToPosition()));
            }
        }
        #endregion // GoToPositionCommand

        #region HighlightPositionCommand

        private RelayCommand _highlightPositionCommand;
        public ICommand HighlightPositionCommand
        {
            get
            {
                return _highlightPositionCommand ??
                      (_highlightPositionCommand = new RelayCommand((args) => HighlightPosition()));
            }
        }
        #endregion // HighlightPositionCommand
        #region UnhighlightPositionCommand

        private RelayCommand _unhighlightPositionCommand;
        public ICommand UnhighlightPositionCommand
        {
            get
            {
                return _unhighlightPositionCommand ??
                      (_unhighlightPositionCommand = new RelayCommand((args) => UnhighlightPosition()));
            }
        }
        #endregion // UnhighlightPositionCommand

        #region GoToRibCommand

        private RelayCommand _goToRibCommand;
        public ICommand GoToRibCommand
        {
            get
            {
                return _goToRibCommand ??
                      (_goToRibCommand = new RelayCommand((args) => GoToRib()));
            }
        }
        #endregion // GoToRibCommand

        #region HighlightRibCommand

        private RelayCommand _highlightRibCommand;
        public ICommand HighlightRibCommand
        {
            get
            {
                return _highlightRibCommand ??
                      (_highlightRibCommand = new RelayCommand((args) => HighlightRib()));
            }
        }
        #endregion // HighlightRibCommand
        #region UnhighlightRibCommand

        private RelayCommand _unhighlightRibCommand;
        public ICommand UnhighlightRibCommand
        {
            get
            {
                return _unhighlightRibCommand ??
                      (_unhighlightRibCommand = new RelayCommand((args) => UnhighlightRib()));
            }
        }
        #endregion // UnhighlightRibCommand
        #endregion Команды

        public string PositionNumber { get { return PositionProperties.Name(Position); } }
        public Guid PositionId { get { return Position.Id; } }

        public string RibDisplayName
        {
            get { return _rib.Name; }
            set
            {
                // The input is trimmed before it is stored, and the rib is re-rendered so the
                // scene shows the new name.
                _rib.Name = value.Trim();
                _rib.Render();
            }
        }

        public abstract string LinkDisplayName { get; }

        /// <summary>
        /// Must be assigned before RibDisplayRemoveFunction is read, since that getter queries it.
        /// </summary>
        public List<IRib> PositionRibs { get; set; }
        public Visibility RibDisplayRemoveFunction
        {
            get
            {
                // Collects the Ids of the other ribs meeting at each end of this rib, leaving out
                // the rib itself.
                List<Guid> fromNumbers = this._rib.FromNode.AdjacentRibs.Where(w => !w.Id.Equals(this._rib.Id)).Select(s => s.Id).ToList();
                List<Guid> toNumbers = this._rib.ToNode.AdjacentRibs.Where(w => !w.Id.Equals(this._rib.Id)).Select(s => s.Id).ToList();

                // Visible only when both ends touch at least one other rib from PositionRibs; e.g.
                // with ribs A and B at the from end, only C at the to end, and PositionRibs
                // holding just A, the to end has no match and the result is Hidden.
                if (!fromNumbers.Any(a => PositionRibs.Select(s => s.Id).Contains(a))
                      || !toNumbers.Any(a => PositionRibs.Select(s => s.Id).Contains(a)))
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }
        public string RibLengthStr
        {
            get
            {
                // The rib's real length is formatted for the display unit set for the rib-length
                // quantity, and its unit symbol follows after one space.
                string unitDisplayValueStr = IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, _rib.RealLength());
                string unitStr = IoC.UnitStr(RibLengthQuantity.IdValue);
                return string.Format("{0} {1}", unitDisplayValueStr, unitStr);
            }
        }

        #region MenuIsOpen

        private bool _menuIsOpen;
        public bool MenuIsOpen
        {
            get { return _menuIsOpen; }
            set
            {
                if (_menuIsOpen == value)
                    return;

                _menuIsOpen = value;
                RaisePropertyChanged("MenuIsOpen");
            }
        }
        #endregion // MenuIsOpen

        #region IsSelected

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;

                // Navigation happens only when the row becomes selected; deselecting just raises
                // the change notification.
                if (value)
                    switch (_currentMode)
                    {
                        case Modes.Ribs: GoToRib(); break;
                        case Modes.Positions: GoToPosition(); break;
                    }

                RaisePropertyChanged("IsSelected");
            }
        }
        #endregion // IsSelected

        #region Implementation
        private void GoToPosition()
        {
            IoC.Scene.MoveToLocation(Position.Location);
            MenuIsOpen =
              false;
        }
        //выделить осн.позицию и копии. аргумент позиция, т.к. должна быть возможность изменить ее вручную.
        public static void HighlightPosition(INode position)
        {
            if (position == null)
                throw new ArgumentNullException("position");

            // Each object is rendered right after its flag changes so the scene shows the
            // highlight at once, first the position, then every copy PositionProperties returns.
            position.IsHighlighted = true;
            position.Render();
            foreach (var copy in PositionProperties.Copies(position))
            {
                copy.IsHighlighted = true;
                copy.Render();
            }
        }
        private void HighlightPosition()
        {
            HighlightPosition(this.Position);
        }
        //снять выделение с осн.позиции и копии. аргумент позиция, т.к. должна быть возможность изменить ее вручную.
        public static void UnhighlightPosition(INode position)
        {
            if (position == null)
                throw new ArgumentNullException("position");

            position.IsHighlighted = false;
            position.Render();
            foreach (var copy in PositionProperties.Copies(position))
            {
                copy.IsHighlighted = false;
                copy.Render();
            }
        }
        private void UnhighlightPosition()
        {
            UnhighlightPosition(this.Position);
        }

        private void GoToRib()
        {
            Point p1 = _rib.FromNode.Location;
            Point p2 = _rib.ToNode.Location;
            // The scene centres on the rib's midpoint, e.g. ends at (0,0) and (10,4) give (5,2).
            Point location = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
            IoC.Scene.MoveToLocation(location);
            MenuIsOpen =
              false;
        }
        private void HighlightRib()
        {
            _rib.IsHighlighted = true;
            _rib.Render();
        }
        private void UnhighlightRib()
        {
            _rib.IsHighlighted = false;
            _rib.Render();
        }
        private void DeleteLink()
        {
            string message = string.Format(IoC.LanguageIsEnglish ? "Delete the connection that denotes the hazard's location?" : "Удалить связь с позицией '{0}'?",
                                            PositionProperties.Name(Position));
            // Any answer other than Yes aborts with nothing changed.
            if (IoC.MessageBox.ShowAskMessage(message) != MessageBoxResult.Yes)
            {
                return;
            }
            // Highlights are cleared before the link is removed so neither object stays
            // highlighted after the row goes away.
            UnhighlightRib();
            UnhighlightPosition();
            DeleteLinkInternal();
            _rib.Render();
            // Raised last, after the rib has been re-rendered without the link.
            if (LinkWasDeleted != null)
                LinkWasDeleted(this, EventArgs.Empty);
        }

        #endregion // Implementation

        /// <summary>
        /// Both style properties depend on the vent type of this node's main position: Regular
        /// gives a gray border and bold text, any other type a white border and normal text.
        /// </summary>
        public Brush BorderBrush2 => PositionProperties.VentType(PositionProperties.MainPosition(Position)) == VentTypes.Regular ? Brushes.Gray : Brushes.White;
        public FontWeight FontWeight => PositionProperties.VentType(PositionProperties.MainPosition(Position)) == VentTypes.Regular ? FontWeights.Bold : FontWeights.Normal;
    }
}
