/*
 * Represents one entry in the titles list, where a null title marks the trailing placeholder.
 * Setting a non-null title on the placeholder first asks the parent to append a new placeholder,
 * then stores the text. It then refreshes the number and the delete button, which are shown only
 * for created titles.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.Grid
{
    internal class GridTitleVM : ViewModelBase
    {
        private string _title;
        private GridPropsVM _parentVM;
        private RelayCommand _deleteCommand;

        public GridTitleVM(GridPropsVM parentVM, string title = null)
        {
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            _parentVM = parentVM;
            _title = title;
        }

        public ICommand DeleteCommand
        {
            get
            {
                // The command is created on first read and reused after that.
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(args => Delete()));
            }
        }

        public bool IsCreated => _title != null;

        public string Title
        {
            get => _title;
            set
            {
                // Null is ignored, so a created title can never go back to being a placeholder.
                if (value == null)
                    return;

                if (!IsCreated)
                    _parentVM.CreateTitle();

                _title = value;

                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(OrderIndex));
                RaisePropertyChanged(nameof(DeleteButtonVisibility));
            }
        }

        /// <summary>
        /// An uncreated placeholder shows "*" instead of a position number.
        /// </summary>
        public string OrderIndex => IsCreated ? _parentVM.IndexOfTitle(this).ToString() : "*";
        public Visibility DeleteButtonVisibility => IsCreated ? Visibility.Visible : Visibility.Collapsed;

        private void Delete()
        {
            _parentVM.DeleteTitle(this);
        }
    }
}
