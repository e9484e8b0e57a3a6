/*
 * Wraps one air component type as a selectable item in the new-component form and exposes its name
 * and icon for binding. Each change of IsSelected raises a change notification and then asks the
 * parent form model to recompute its all-selected state, so the parent stays in step with every
 * toggle.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
    internal class ComponentTypeVM : ViewModelBase
    {
        private bool _isSelected;

        public ComponentTypeVM(IAirComponentType componentType, NewComponentFormVM parentVM)
        {
            if (componentType == null)
                throw new ArgumentNullException("componentType");

            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            ComponentType = componentType;
            ParentVM = parentVM;
        }

        public IAirComponentType ComponentType { get; private set; }
        public NewComponentFormVM ParentVM { get; private set; }

        public string DisplayName
        {
            get
            {
                return ComponentType.Name;
            }
        }

        public ImageSource Icon
        {
            get
            {
                return ComponentType.Icon;
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value avoids a redundant notification and a
                // redundant recount in the parent.
                if (_isSelected == value)
                    return;

                _isSelected = value;
                RaisePropertyChanged("IsSelected");

                ParentVM.UpdateAllTypesAreSelected();
            }
        }
    }
}
