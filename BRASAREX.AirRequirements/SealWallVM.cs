/*
 * Wraps one seal wall for the SealPropsVM list, exposing its name and commands to edit or delete
 * it. Editing opens a dialog and writes the wall back to the parent's seal. Deleting hands the
 * wall to the parent, which asks for confirmation and owns both the list and the seal.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class SealWallVM : ViewModelBase
    {
        RelayCommand _deleteCommand;
        RelayCommand _editCommand;

        public SealWallVM(SealWall wall, SealPropsVM parentVM)
        {
            if (wall == null)
                throw new ArgumentNullException("wall");
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");
            Wall = wall;
            ParentVM = parentVM;
        }

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(args => Delete()));

        public ICommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(args => Edit()));

        public SealWall Wall { get; private set; }

        public SealPropsVM ParentVM { get; private set; }

        public string DisplayName => Wall.DisplayName;

        void Edit()
        {
            SealWallForm physPropsForm = new SealWallForm(Wall, ParentVM.OwnerWindow);
            // The dialog result is not checked. After the dialog closes, the wall is written back
            // to the seal and the name refresh is raised, whatever the result.
            physPropsForm.ShowDialog();
            AirComponentProps.UpdateSealWall(ParentVM.Seal, Wall);
            // DisplayName reads straight from Wall, so raising this change is enough to show a
            // rename in the list.
            RaisePropertyChanged("DisplayName");
        }

        void Delete()
        {
            ParentVM.DeleteWall(this);
        }
    }
}
