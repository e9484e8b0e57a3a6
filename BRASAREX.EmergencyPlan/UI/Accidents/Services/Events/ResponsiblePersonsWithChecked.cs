/*
 * Wraps a ResponsiblePersonModel for a selectable list, adding checked and enabled flags that
 * raise change notifications. VisualName and Group read straight through to the wrapped model.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;
// ReSharper disable UnusedMember.Local
// ReSharper disable AssignmentIsFullyDiscarded
// ReSharper disable ValueParameterNotUsed

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Events
{
    public class ResponsiblePersonsWithChecked : ViewModelBase
    {
		private bool _isChecked;

		public ResponsiblePersonModel Executor { get; private set; }
        public string VisualName => Executor.VisualName;
        public ResponsiblePersonGroups Group => Executor.PersonGroup;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Setting the same value returns early, so notifications fire only on an actual
                // change.
                if (_isChecked == value) return;
                _isChecked = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Items start enabled.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                RaisePropertyChanged();
            }
        }

		public ResponsiblePersonsWithChecked(ResponsiblePersonModel executor)
		{
            // Rejecting null here lets VisualName and Group read Executor without a null check.
            Executor = executor ?? throw new ArgumentNullException(nameof(executor));
		}
	}
}
