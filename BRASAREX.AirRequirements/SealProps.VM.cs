/*
 * Holds the bulkheads (seal walls) stored on one seal component and handles adding and deleting
 * them. The constructor loads the walls sorted by display name into _walls, wrapping each in a
 * SealWallVM that points back to this view model. AddWall opens a dialog for a new wall and, only
 * on confirmation, lists it and stores it on the seal. DeleteWall asks for confirmation and then
 * removes the wall from the seal and from the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class SealPropsVM : ViewModelBase
    {
        readonly SmartCollection<SealWallVM> _walls = new SmartCollection<SealWallVM>();
        RelayCommand _addWallCommand;

        public SealPropsVM(IAirComponent seal, Window ownerWindow = null)
        {
            if (seal == null)
                throw new ArgumentNullException("seal");
            Seal = seal;
            OwnerWindow = ownerWindow;
            PopulateWalls();
        }

        /// <summary>
        /// The command is created on first use and then reused.
        /// </summary>
        public ICommand AddWallCommand => _addWallCommand ?? (_addWallCommand = new RelayCommand(args => AddWall()));

        public Window OwnerWindow { get; private set; }

        public IAirComponent Seal { get; private set; }

        /// <summary>
        /// Each access builds a new read-only wrapper over the same _walls, so bindings still see
        /// every later insert or removal.
        /// </summary>
        public ReadOnlyObservableCollection<SealWallVM> Walls => new ReadOnlyObservableCollection<SealWallVM>(_walls);

        void PopulateWalls()
        {
            _walls.Clear();
            _walls.AddRange(AirComponentProps.SealWalls(Seal).OrderBy(w => w.DisplayName).Select(w => new SealWallVM(w, this)));
        }

        void AddWall()
        {
            // The default name numbers on from the current count. For example, three listed walls
            // give "Bulkhead 4". After a deletion, the number can repeat an existing name.
            string name = (IoC.LanguageIsEnglish ? "Bulkhead " : "Перемычка ") + (_walls.Count + 1);
            // A new wall starts at 5 Pa converted to mm of water column, Q 0.1, no surface, and
            // stopping type, before the user edits it in the dialog.
            SealWall newWall = new SealWall
            {
                DisplayName = name,
                DeltaP = Conversions.FromPascalToMmWaterColumn(5),
                Q = 0.1,
                Surface = SealWallSurfaces.None,
                WallType = SealWallTypes.Stopping
            };
            SealWallVM wallVM = new SealWallVM(newWall, this);
            SealWallForm physPropsForm = new SealWallForm(newWall, OwnerWindow);
            // A false or null dialog result discards the wall. Nothing has been listed or stored
            // at this point.
            if (!(physPropsForm.ShowDialog() ?? false))
                return;
            // The new wall is inserted at the front, not in sorted order. The name order is
            // restored only when PopulateWalls runs again.
            _walls.Insert(0, wallVM);
            AirComponentProps.AddSealWall(Seal, newWall);
        }

        internal void DeleteWall(SealWallVM wallVM)
        {
            if (wallVM == null)
                throw new ArgumentNullException("wallVM");

            string text = IoC.LanguageIsEnglish ? "Delete the '{0}' bulkhead?" : "Удалить перемычку '{0}'?";
            MessageBoxResult result = IoC.MessageBox.ShowAskMessage(string.Format(text, wallVM.DisplayName), false);
            if (result != MessageBoxResult.Yes)
                return;
            // The wall is removed from the seal by its id. Removal from the list is skipped if
            // this view model is no longer listed.
            AirComponentProps.RemoveSealWall(Seal, wallVM.Wall.Id);
            if (_walls.Contains(wallVM))
                _walls.Remove(wallVM);
        }
    }
}
