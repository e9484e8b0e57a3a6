/*
 * Backs the panel listing a mine section's air components and keeps the visible rows and the
 * section's stored components in step. At construction, rows are built from the section, sorted by
 * type name, with seals left out. Adding, replacing or deleting changes both the list and the
 * section store, then refreshes every row and re-runs the warning check, which flags more than one
 * auxiliary fan. Rows call back into this model to delete themselves or to refresh after editing.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionComponentsPropsVM: ViewModelBase
    {
        private RelayCommand _addComponentCommand;
        private Visibility _ventModeVisible;
        private readonly SmartCollection<ComponentVM> _components = new SmartCollection<ComponentVM>();
        /// <summary>
        /// Calculation methods for which the vent mode area is shown. Any other current method
        /// collapses it.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>
            {
                RenvitroMethod.IdValue,
                BranotixMethod.IdValue,
                Galravex1Method.IdValue,
                Calculation.Methods.Dalnora.DalnoraMethod.IdValue,
                MelnoroMethod.IdValue,
                CyrerixMethod.IdValue
            };

        public MineSectionComponentsPropsVM(MineSection section, Window ownerWindow)
        {
            Section = section ?? throw new ArgumentNullException(nameof(section));
            OwnerWindow = ownerWindow ?? throw new ArgumentNullException(nameof(ownerWindow));

            PopulateComponents();
            // The warning check must run after populating, because it counts the listed rows.
            CheckForErrors();

            // Visibility is decided once here, and the setter raises no change notification.
            VentModeVisible = _availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir) ? Visibility.Visible : Visibility.Collapsed;
        }

        public ICommand AddComponentCommand
        {
            get
            {
                if (_addComponentCommand == null)
                    _addComponentCommand = new RelayCommand(args => { AddComponent(); });

                return _addComponentCommand;
            }
        }

        public MineSection Section { get; private set; }
        public Window OwnerWindow { get; private set; }

        public ReadOnlyObservableCollection<ComponentVM> Components
        {
            // A new read-only wrapper is returned on each read, and it still follows later changes
            // to the underlying collection.
            get { return new ReadOnlyObservableCollection<ComponentVM>(_components); }
        }

        private void PopulateComponents()
        {
            _components.Clear();
            
            _components.AddRange(
                MineSectionProps.Components(Section).Where(c => c.TypeId != Seal.IdValue)
                    .OrderBy(c => AirService.Default.ComponentType(c.TypeId).Name)
                    .Select(c => new ComponentVM(c, this)));
        }

        private void AddComponent()
        {
            // The form is told whether an auxiliary fan is already listed.
            NewComponentForm form = new NewComponentForm(_components.Any(c => c.Component.TypeId == AuxiliaryFan.IdValue));
            form.Owner = OwnerWindow;

            bool? dialogResult = form.ShowDialog();
            if (dialogResult != true || form.SelectedTypes == null)
                return;

            List<IAirComponentType> components = form.SelectedTypes.ToList();

            // Walking the selection backward while inserting at index 0 keeps the selected order
            // at the top of the list. For example, selecting A, B, C inserts C, then B, then A,
            // giving A, B, C ahead of the existing rows.
            for (int i = components.Count - 1; i >= 0; i--)
            {
                var newComponent = new VanillaComponent(components[i].Id, Section);

                _components.Insert(0, new ComponentVM(newComponent, this));
                MineSectionProps.AddVanillaComponent(Section, newComponent);
            }

            RefreshComponents();
            CheckForErrors();
        }

        /// <summary>
        /// Replaces the visible list with new components, and the section's stored components that
        /// were listed are replaced as well.
        /// </summary>
        public void UpdateComponents(List<IAirComponentType> components)
        {
            // Seals are never listed, so they are not removed here.
            foreach (var componentVM in _components)
                MineSectionProps.RemoveVanillaComponent(Section, componentVM.Component.Id);

            _components.Clear();

            // This uses the same reverse walk as AddComponent, so the new rows keep the order of
            // the given list.
            for (int i = components.Count - 1; i >= 0; i--)
            {
                var newComponent = new VanillaComponent(components[i].Id, Section);

                _components.Insert(0, new ComponentVM(newComponent, this));
                MineSectionProps.AddVanillaComponent(Section, newComponent);
            }

            RefreshComponents();
            CheckForErrors();
        }

        internal void DeleteComponent(ComponentVM componentVM)
        {
            if (componentVM == null)
                throw new ArgumentNullException("componentVM");

            string messageText = IoC.LanguageIsEnglish ? "Delete the {0} component?" : "Удалить компонент '{0}'?";

            // Any answer other than Yes cancels without touching the list or the section.
            if (IoC.MessageBox.ShowAskMessage(String.Format(messageText, componentVM.DisplayName)) != MessageBoxResult.Yes)
                return;

            // The section store is updated first. The Contains check makes removing a row that is
            // not listed do nothing.
            MineSectionProps.RemoveVanillaComponent(Section, componentVM.Component.Id);
            
            if (_components.Contains(componentVM))
                _components.Remove(componentVM);

            RefreshComponents();
            CheckForErrors();
        }

        internal void RefreshComponents()
        {
            foreach (var component in _components)
            {
                component.Refresh();
            }
        }

        public Visibility WarningTitleVisibility { get; private set; }

        public Visibility VentModeVisible
        {
            get { return _ventModeVisible; }
            set
            {
                _ventModeVisible = value;
            }
        }

        public string WarningTitle { get; private set; }

        private void CheckForErrors()
        {
            WarningTitle = "";
            bool hasError = false;

            // Only duplicate auxiliary fans are flagged. Otherwise WarningTitle stays empty and
            // the warning is collapsed.
            if (_components.Count(c => c.Component.TypeId == AuxiliaryFan.IdValue) > 1)
            {
                hasError = true;
                WarningTitle = IoC.LanguageIsEnglish
                ? "There are several auxiliary fans."
                : "Добавлено несколько вентиляторов местного проветривания.";
            }

            WarningTitleVisibility = hasError ? Visibility.Visible : Visibility.Collapsed;

            // Both properties have private setters without notification, so their changes are
            // announced here.
            RaisePropertyChanged("WarningTitle");
            RaisePropertyChanged("WarningTitleVisibility");
        }
    }
}
