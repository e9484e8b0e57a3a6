/*
 * Holds the ventilation modes for a selector and the id of the chosen one, announcing changes
 * through a shell event. PopulateVentModes rebuilds the list with a synthetic entry for the
 * scene's default mode, captioned "for all modes", followed by the service's user modes sorted by
 * name. It then resyncs the current id from the scene and raises the event even when the id did
 * not change. The setter raises it only on a real change.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    public class VentModeSelectorVM : ViewModelBase
    {
        public void PopulateVentModes()
        {
            _ventModes.Clear();
            _ventModes.Add(new UserVentMode(IoC.Scene.DefaultVentMode) {
                DisplayName = IoC.Language.Text(VentModeSelectorText.ForAllModesId)
            });

            //получить режимы проветривания из сервиса; пропустить значение по умолчанию; отсортировать по имени
            _ventModes.AddRange(VentModeService.Default.VentModes.OfType<UserVentMode>().OrderBy(m => m.DisplayName));

            // With no current mode in the scene, the default mode is selected, matching the first
            // list entry.
            _currentVentModeId = IoC.Scene.CurrentVentModeId ?? IoC.Scene.DefaultVentMode;
            // The field is written directly, bypassing the setter's equality check, so
            // notification and the shell event always fire after a rebuild.
            RaisePropertyChanged(nameof(CurrentVentModeId));
            // With no shell available, the null-conditional call raises nothing.
            IoC.Shell?.RaiseShellEvent(VentModeChangeEventId);
        }

        //событие, возникающее при смене режима проветривания (в том числе при удалении или изменении свойств режима)
        public static readonly Guid VentModeChangeEventId = new Guid("E1BF0FB5-6BB3-4EF3-A445-39FA16696958");
        private Guid _currentVentModeId;
        private readonly SmartCollection<VentMode> _ventModes = new SmartCollection<VentMode>();

        public VentModeSelectorVM()
        {
            PopulateVentModes();
        }

        /// <summary>
        /// Each read returns a new read-only wrapper over the same collection, so views still see
        /// later changes.
        /// </summary>
        public ReadOnlyObservableCollection<VentMode> VentModes => new ReadOnlyObservableCollection<VentMode>(_ventModes);

        public Guid CurrentVentModeId
        {
            get { return _currentVentModeId; }
            set {
                // Equal values return early, so reselecting the current mode raises neither
                // property change nor shell event.
                if (_currentVentModeId == value)
                    return;
                _currentVentModeId = value;
                RaisePropertyChanged(nameof(CurrentVentModeId));
                IoC.Shell?.RaiseShellEvent(VentModeChangeEventId);
            }
        }
    }
}
