/*
 * Wraps one searchable object as a list entry for compared schemes. The entry keeps the object,
 * its change type and a display name that is fixed when the entry is built. Setting IsSelected
 * runs an add or remove selected-objects command for the wrapped object and registers it, then
 * raises the change notification. GetDisplayName uses the object's own name first, then falls back
 * to localized rib or rib-item text.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
 {
    public class ChangedObjectVM : ViewModelBase
    {
        #region Fields

        private bool _isSelected;

        #endregion

        #region ChangedObjectVM


        public ChangedObjectVM(ITextSearchable changedObject, HighlightModes type)
        {
            // A null object throws at once, so every later member can read Object without a null
            // check.
            Object = changedObject ?? throw new ArgumentNullException("changedObject");

            Type = type;
            // The name must be computed after Object is assigned, because GetDisplayName reads it.
            // It is then stored, so later renames of the object do not show here.
            DisplayName = GetDisplayName();
        }

        #endregion

        #region Properties

        public ITextSearchable Object { get; }
        public ImageSource IconSource => Object.Icon;

        public string DisplayName { get; }

        public HighlightModes Type { get; }


        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value keeps repeated sets from issuing and
                // registering duplicate select or deselect commands.
                if(_isSelected == value)
                    return;

                _isSelected = value;

                if(_isSelected == true)
                    new AddSelectedObjectsCommand(new IVisualObject[] { Object }).Execute().Register();
                else
                    new RemoveSelectedObjectsCommand(new IVisualObject[] { Object }).Execute().Register();


               RaisePropertyChanged(nameof(IsSelected));
            }
        }
        #endregion

        #region Private methods

        private string GetDisplayName()
        {
            if(string.IsNullOrEmpty(Object.DisplayName) == false)
                return Object.DisplayName;

            if (Object is IRib)
                return IoC.Language.Text(CommonUITextModule.RibId);

            // A rib item whose own name is empty uses its template's name, or the localized
            // rib-item text if that is empty too.
            if (Object is IRibItem ribItem)
                return string.IsNullOrEmpty(ribItem.Template.DisplayName) ?
                    IoC.Language.Text(CommonUITextModule.RibItemId) : ribItem.Template.DisplayName;

            // Objects that are neither ribs nor rib items and have no name get an empty display
            // name.
            return string.Empty;
        }

        #endregion
    }
}
