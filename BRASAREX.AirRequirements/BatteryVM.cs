/*
 * Presents one Battery to the UI as a view model. Each setter writes the new value into the
 * Battery, hands the updated Battery to AirComponentProps.UpdateBattery for the parent's edited
 * item, then raises change notification. Capacity is converted between display and internal units
 * on each read and write. Deletion is passed on to the parent view model.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class BatteryVM : ViewModelBase
	{
		public BatteryVM(Battery battery, CameraPropsVM parentVM)
		{
			// Both arguments are required; every setter and Delete depend on them.
			if (battery == null)
				throw new ArgumentNullException(nameof(battery));
			if (parentVM == null)
				throw new ArgumentNullException(nameof(parentVM));

			Battery = battery;
			ParentVM = parentVM;
		}

		#region Commands

		private RelayCommand _deleteCommand;
		public ICommand DeleteCommand
		{
			// The command is created on first access and the same instance is returned afterwards.
			get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(args => Delete())); }
		}

		#endregion

		#region Public Properties

		public Battery Battery { get; private set; }

		public CameraPropsVM ParentVM { get; private set; }

		#endregion

		#region AccumulatorCapacity
		public double AccumulatorCapacity
		{
			get
			{
				// The stored capacity is in internal units; it is converted to the user's display
				// unit here, and the setter converts back the other way.
				return IoC.UnitDisplayValue(BatteryCapacityQuantity.IdValue, Battery.AccumulatorCapacity, true).Value;
			}

			set
			{
				Battery.AccumulatorCapacity = IoC.UnitInternalValue(BatteryCapacityQuantity.IdValue, value, true).Value;
				// The parent's edited item is updated before notification, so bound views re-read
				// a value that is already stored.
				AirComponentProps.UpdateBattery(ParentVM.EditedItem, Battery);
				RaisePropertyChanged(nameof(AccumulatorCapacity));
			}
		}

		public string AccumulatorCapacityUnit
		{
			get
			{
				return IoC.UnitStr(BatteryCapacityQuantity.IdValue);
			}
		}

		public int AccumulatorCapacityDigitsAfterComma
		{
			get
			{
				return IoC.DigitsAfterComma(BatteryCapacityQuantity.IdValue);
			}
		}


		#endregion

		#region AccumulatorCount

		public int AccumulatorCount
		{
			get
			{
				return Battery.AccumulatorCount;
			}
			set
			{
				Battery.AccumulatorCount = value;
				AirComponentProps.UpdateBattery(ParentVM.EditedItem, Battery);
				RaisePropertyChanged(nameof(AccumulatorCount));
			}
		}
		#endregion

		#region BatteryCount

		public int BatteryCount
		{
			get
			{
				return Battery.BatteryCount;
			}
			set
			{
				Battery.BatteryCount = value;
				AirComponentProps.UpdateBattery(ParentVM.EditedItem, Battery);
				RaisePropertyChanged(nameof(BatteryCount));
			}
		}

		#endregion

		#region Private Methods

		private void Delete()
		{
			// Removal is done by the parent view model, which gets this wrapper rather than the
			// bare Battery.
			ParentVM.DeleteBattery(this);
		}

		#endregion
	}
}
