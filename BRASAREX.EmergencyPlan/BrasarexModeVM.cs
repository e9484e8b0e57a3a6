/*
 * Base class for the plan-view modes listed on the tab. Subclasses supply the name, whether the
 * mode is applied and what applying does, and may enable rename and delete, which are both off by
 * default. The commands are created on first access and then cached. Apply runs the subclass step
 * first, then refreshes the parent tab's modes, then the scene.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Режим просмотра плана на вкладке ПЛА (эвакуационные выходы или пути подхода отделения).
    /// </summary>
    abstract class BrasarexModeVM : ViewModelBase
    {
        private RelayCommand _applyCommand;
        private RelayCommand _renameCommand;
        private RelayCommand _deleteCommand;

        protected BrasarexModeVM(RibbonBrasarexTabVM parentVM)
        {
            ParentVM = parentVM ?? throw new ArgumentNullException(nameof(parentVM));
        }

        protected RibbonBrasarexTabVM ParentVM { get; }

        public abstract string DisplayName { get; }

        public abstract bool IsApplied { get; }

        /// <summary>
        /// ApplyCommand has no can-execute check, so it is always enabled.
        /// </summary>
        public ICommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(_ => Apply()));

        public ICommand RenameCommand => _renameCommand ?? (_renameCommand = new RelayCommand(_ => CanRename(), _ => RenameInternal()));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(_ => CanDelete(), _ => DeleteInternal()));

        public void Apply()
        {
            ApplyInternal();
            // The parent tab and the scene are refreshed only after ApplyInternal, so both see its
            // result.
            ParentVM.RefreshModes();
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Raises change notices so that bindings reread DisplayName and IsApplied.
        /// </summary>
        public void Refresh()
        {
            RaisePropertyChanged(nameof(DisplayName));
            RaisePropertyChanged(nameof(IsApplied));
        }

        protected abstract void ApplyInternal();

        protected virtual bool CanRename() { return false; }
        protected virtual void RenameInternal() { }

        /// <summary>
        /// Deleting stays disabled unless a subclass overrides this method. When enabled, the
        /// default DeleteInternal only removes the mode from the parent tab.
        /// </summary>
        protected virtual bool CanDelete() { return false; }

        /// <summary>
        /// Убирает режим из списка вкладки.
        /// </summary>
        protected virtual void DeleteInternal()
        {
            ParentVM.RemoveMode(this);
        }
    }
}
