/*
 * Node of the schema check tree. Top-level nodes carry a rule result's messages, severity and
 * inspector, while child nodes also carry the Guid of the object a message refers to.
 * AddChildCategory builds children from result view models, and ShowCommand passes the node's Guid
 * to its inspector.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace BRASAREX
{
    public class SchemaControlTreeVM : ViewModelBase
    {
        private SchemaControlTreeVM _parentVM;
        private bool _isSelected;
        public IVerificationRule Inspector { get; set; }
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        private readonly SmartCollection<SchemaControlTreeVM> _children = new SmartCollection<SchemaControlTreeVM>();
        public ReadOnlyObservableCollection<SchemaControlTreeVM> Children => new ReadOnlyObservableCollection<SchemaControlTreeVM>(_children);
        public string ErrorMessage { get; set; }
        public string CommentMessage { get; set; }
        /// <summary>
        /// Defaults to Message, which Icon maps to no image. AddChildCategory never sets it on the
        /// nodes it builds, so child nodes show no icon.
        /// </summary>
        public ErrorSeverities Severity { get; set; } = ErrorSeverities.Message;

        /// <summary>
        /// The drawing is loaded again on every get, and only Error and Warning have an image.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                switch (Severity)
                {
                    case ErrorSeverities.Error:
                        return UIHelpers.LoadDrawing("/Resources/Images/error.xaml");
                    case ErrorSeverities.Warning:
                        return UIHelpers.LoadDrawing("/Resources/Images/warning.xaml");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Id of the object a child node refers to. It is null on nodes built without one and is
        /// handed unchanged to the inspector.
        /// </summary>
        public Guid? HiddenField { get; set; }

        private RelayCommand _showCommand;

        public ICommand ShowCommand => _showCommand ?? (_showCommand = new RelayCommand(args => ExecuteCommand()));


        public SchemaControlTreeVM()
        {

        }

        /// <summary>
        /// Copies the result's data into this node instead of keeping the result. parentVM.Result
        /// must be non-null.
        /// </summary>
        public SchemaControlTreeVM(SchemaControlCheckResultVM parentVM)
        {
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");
            ErrorMessage = parentVM.ErrorMessage;
            CommentMessage = parentVM.CommentMessage;
            Severity = parentVM.Result.Severity;
            Inspector = parentVM.Result.Inspector;
        }

        public void AddChildCategory(SchemaControlCheckResultVM childrenVM)
        {
            if (childrenVM == null)
                throw new ArgumentNullException("childrenVM");
            // Only the messages, HiddenField and the inspector are copied, and childrenVM.Result
            // must be non-null.
            var newItem = new SchemaControlTreeVM()  { ErrorMessage = childrenVM.ErrorMessage, CommentMessage = childrenVM.CommentMessage, HiddenField = childrenVM.HiddenField,Inspector = childrenVM.Result.Inspector };
            if (!_children.Contains(newItem))
            {
                // Inserting at index 0 puts the most recently added child first.
                _children.Insert(0, newItem);
            }
            // Raised on every call, including calls that inserted nothing.
            RaisePropertyChanged(nameof(Children));
        }

        private void ExecuteCommand()
        {
            // Does nothing when no inspector is set.
            Inspector?.ExecuteCommand(HiddenField);
        }
    }
}
