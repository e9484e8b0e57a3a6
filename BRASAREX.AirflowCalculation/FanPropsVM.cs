/*
 * View model that holds the fans selected in the properties panel and the ventilation mode their
 * values are shown for. Bindings learn of a new mode through the VentModeId change notification.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Выбранные вентиляторы панели свойств и режим проветривания, для которого они показаны.
    /// </summary>
    internal class FanPropsVM : ViewModelBase
    {
        private Guid _ventModeId;

        public FanPropsVM(IRibItem[] fans)
        {
            Fans = fans ?? throw new ArgumentNullException(nameof(fans));
        }

        public IRibItem[] Fans { get; }

        public Guid VentModeId
        {
            get => _ventModeId;
            private set
            {
                _ventModeId = value;
                RaisePropertyChanged(nameof(VentModeId));
            }
        }

        /// <summary>
        /// The only way to set VentModeId; it raises the notification even when the id is
        /// unchanged.
        /// </summary>
        public void ChangeVentMode(Guid ventModeId) => VentModeId = ventModeId;
    }
}
