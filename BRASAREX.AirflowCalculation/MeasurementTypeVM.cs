/*
 * Wraps one measurement type as a tickable item in the type selection list. It forwards each real
 * change of its tick state to the parent view model, which re-evaluates the create command and
 * remembers the selection.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class MeasurementTypeVM : ViewModelBase
    {
        public MeasurementTypeVM(IMeasurementType measurementType, MeasurementCreatorVM parentVM)
        {
            if (measurementType == null)
                throw new ArgumentNullException(nameof(measurementType));
            if (parentVM == null)
                throw new ArgumentNullException(nameof(parentVM));
            MeasurementType = measurementType;
            ParentVM = parentVM;
        }

        public IMeasurementType MeasurementType { get; private set; }
        public MeasurementCreatorVM ParentVM { get; private set; }

        public string DisplayName { get { return MeasurementType.DisplayName; } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Assigning the same value does nothing, so the parent is not notified and its
                // stored selection is not rewritten.
                if (_isSelected == value)
                    return;
                _isSelected = value;
                // The parent is updated before the view hears of the change, so the create command
                // state is already current.
                ParentVM.UpdateCanCreateMeasurement();
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        private bool _isSelected;
    }
}
