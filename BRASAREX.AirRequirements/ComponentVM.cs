/*
 * Presents one air component of a mine section as a list row, with delete and edit commands that
 * hand the work back to the owning section model. The airflow figure and its tooltip are not
 * cached: on every read they pick a calculation for the component and run it against the parent's
 * section. The parent calls Refresh after list changes so bound views re-read those computed
 * values.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
    internal class ComponentVM: ViewModelBase
    {
        private RelayCommand _deleteCommand;
        private RelayCommand _editCommand;

        public ComponentVM(IAirComponent component, MineSectionComponentsPropsVM parentVM)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");

            Component = component;
            ParentVM = parentVM;
        }

        public ICommand DeleteCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                if (_deleteCommand == null)
                    _deleteCommand = new RelayCommand(args => { Delete(); });

                return _deleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                    _editCommand = new RelayCommand(args => { Edit(); });

                return _editCommand;
            }
        }

        public IAirComponent Component { get; private set; }
        public MineSectionComponentsPropsVM ParentVM { get; private set; }

        public string DisplayName
        {
            get
            {
                return Component.DisplayName;
            }
        }

        public ImageSource Icon
        {
            get
            {
                return Component.IconSource;
            }
        }

        /// <summary>
        /// When no calculation applies to the component, an empty consumption is returned so Q and
        /// QTooltip still have something to format.
        /// </summary>
        private AirConsumption AirConsumption()
        {
            var calc = new MineSectionCalculation().ComponentCalculation(Component);

            if (calc == null)
                return new AirConsumption();

            return calc.Calculate(Component, ParentVM.Section);
        }

        public string Q
        {
            get
            {
                // The maximum airflow is converted from the internal value into a display string
                // in the user's unit for airflow.
                return IoC.UnitDisplayValueStr(
                    AirQQuantity.IdValue, AirConsumption().MaxQ);
            }
        }

        public string QTooltip
        {
            get
            {
                return AirConsumption().QTooltip(Component);
            }
        }

        public Visibility DeleteButtonVisibility
        {
            get
            {
                // Components already placed on the schema cannot be deleted from this list, so
                // their delete button is hidden.
                if (Component.PlacedOnSchema)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public Color Foreground
        {
            get
            {
                VentMode mode = MineSectionProps.VentMode(ParentVM.Section);

                var enabledColor = Color.FromRgb(85, 136, 194);
                
                // With no vent mode for the section, every row shows the enabled colour, and only
                // types the mode reports as disabled are greyed.
                if (mode == null)
                    return enabledColor;

                if (!mode.TypeIsEnabled(Component.TypeId))
                    return Colors.Gray;

                return enabledColor;
            }
        }

        private void Delete()
        {
            ParentVM.DeleteComponent(this);
        }

        private void Edit()
        {
            // The dialog is modal. After it closes, all rows re-read their computed values and the
            // scene is told the component changed so its visual matches the edits.
            var form = new AirComponentPropsForm(Component, ParentVM.OwnerWindow);
            form.ShowDialog();

            ParentVM.RefreshComponents();

            IoC.Scene.RaiseVisualObjectChanged(Component);
        }

        /// <summary>
        /// Only the computed values are re-announced, because DisplayName and Icon are not expected
        /// to change through this list.
        /// </summary>
        internal void Refresh()
        {
            RaisePropertyChanged("Q");
            RaisePropertyChanged("QTooltip");
            RaisePropertyChanged("Foreground");
        }
    }
}
