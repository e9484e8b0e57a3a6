/*
 * Wraps one object found by a text search so a list can show its icon and name. Toggling the
 * item's selection flag runs a command that adds that object to the current selection or removes
 * it, then raises a change notification.
 */
using System;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class FoundObjectVM: ViewModelBase
    {
        private bool _isSelected;

        public ITextSearchable Object { get; private set; }

        public FoundObjectVM(ITextSearchable foundObject)
        {
            if (foundObject == null) throw new ArgumentNullException("foundObject");
            this.Object = foundObject;
        }

        public ImageSource IconSource
        {
            get { return this.Object.Icon; }
        }

        public string DisplayName
        {
            get { return this.Object.DisplayName; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning on an unchanged value keeps a repeated set from running and
                // registering a second selection command and from raising a redundant
                // notification.
                if (_isSelected == value) return;

                _isSelected = value;

                if (_isSelected)
                {
                    new AddSelectedObjectsCommand(new IVisualObject[] { Object }).Execute().Register();
                }
                else
                {
                    new RemoveSelectedObjectsCommand(new IVisualObject[] { Object }).Execute().Register();
                }

                // Raised only after the selection command has run, so listeners see the flag once
                // the selection already holds the change.
                this.RaisePropertyChanged("IsSelected");
            }
        }
    }
}
