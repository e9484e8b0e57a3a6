/*
 * Wraps one user ventilation mode as a row for the ribbon's air tab, with its name, color and
 * whether it is the scene's current mode. Apply, edit and delete commands act on it. Apply
 * switches the scene to this mode, refreshes the scene and parent, notifies the user, and may
 * schedule an airflow calculation. Edit reopens VentModeForm without the parent selector. Delete
 * goes through the parent unless only one mode remains. Refresh re-raises the two properties that
 * depend on the scene's current mode.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
    class VentModeVM : ViewModelBase
    {
        #region fields
        private static readonly Guid VentModesChangedEventId = new Guid("266e0794-2221-4001-bae7-fb325a507404");
        private static readonly Guid ExecuteCalculateAirEventId = new Guid("4a599f99-3962-4715-b7a4-f7693426b6cf");
        private RelayCommand _editCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _deleteCommand;
        #endregion

        public VentModeVM(UserVentMode ventMode, RibbonAirTabVM parentVM)
        {
            if (ventMode == null) throw new ArgumentNullException(nameof(ventMode));
            if (parentVM == null) throw new ArgumentNullException(nameof(parentVM));
            VentMode = ventMode;
            ParentVM = parentVM;
        }

        #region ICommand
        /// <summary>
        /// Each command is created on first access and reused afterwards.
        /// </summary>
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(args => VentMode != null, args => { Delete(); }));
        public ICommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(args => { Apply(); }));
        public ICommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(args => { Edit(); }));
        #endregion

        public UserVentMode VentMode { get; private set; }
        public RibbonAirTabVM ParentVM { get; private set; }
        public string DisplayName => VentMode.DisplayName;
        public System.Windows.Media.Color Color => VentMode.Color;
        public FontWeight FontWeight
        {
            // The current mode's row is drawn bold; a null current id equals no mode id, so every
            // row is normal.
            get { return IoC.Scene.CurrentVentModeId == VentMode.Id ? FontWeights.Bold : FontWeights.Normal; }
        }

        public bool IsApplied
        {
            get
            {
                // The scene's current id is nullable; with none set, no row reports itself
                // applied.
                if (IoC.Scene.CurrentVentModeId == null)
                    return false;
                return IoC.Scene.CurrentVentModeId.Value == VentMode.Id;
            }
        }

        private void Apply()
        {
            // Applying the mode that is already current returns early, so there is no refresh,
            // notification or recalculation.
            if (IoC.Scene.CurrentVentModeId != null)
            {
                if (IoC.Scene.CurrentVentModeId.Value == VentMode.Id)
                    return;
            }

            // The scene is switched and refreshed before the parent refreshes, so rows re-read
            // IsApplied and FontWeight against the new mode.
            IoC.Scene.SetVentMode(VentMode.Id);
            IoC.Scene.Refresh();
            ParentVM.Refresh();

            string title = IoC.LanguageIsEnglish ? "Ventilation mode" : "Режим проветривания";
            string description = IoC.LanguageIsEnglish ? "The properties of the objects are applied as current." : "Свойства объектов применены как текущие.";
            IoC.Notification.Notify(title, description);

            //расчет схемы при смене режима проветривания
            if (AirOptions.Default.RunAirflowCalculationByChangingVentMode)
                UIHelpers.InvokeOnIdle(() => IoC.Shell.RaiseShellEvent(ExecuteCalculateAirEventId));//запланировать расчет схемы
        }

        private void Edit()
        {
            var form = new VentModeForm(false)
            {
                VentModeDisplayName = VentMode.DisplayName,
                VentModeColor = VentMode.Color,
            };
            // ShowDialog returns a nullable bool, so cancel, Escape or closing the window all
            // leave the mode untouched.
            if (form.ShowDialog() != true)
                return;

            //сохранить изменения
            VentMode.DisplayName = form.VentModeDisplayName;
            // The name is already trimmed by the form and non-empty, because the dialog only
            // returns true through OK with a name.
            VentMode.Color = form.VentModeColor;

            //уведомить подписчиков, что коллекция видов ВМ изменена
            IoC.Shell.RaiseShellEvent(VentModesChangedEventId);
        }

        private void Delete()
        {
            // Counts every mode the service holds, of any type, so deletion is refused while that
            // total is one or less.
            if (VentModeService.Default.VentModes.Count() > 1)
                ParentVM.RemoveVentMode(this);
            else
            {
                string title = IoC.LanguageIsEnglish ? "You cannot remove the last ventilation mode." : "Нельзя удалить последний режим проветривания.";
                IoC.MessageBox.ShowMessage(title);
            }
        }

        internal void Refresh()
        {
            // Called after the current mode changes, since neither property notifies on its own.
            RaisePropertyChanged(nameof(IsApplied));
            RaisePropertyChanged(nameof(FontWeight));
        }
    }
}
