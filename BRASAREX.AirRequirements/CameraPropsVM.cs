/*
 * Backs the machine and battery lists of a single service chamber. The lists are loaded from
 * AirComponentProps once, in the constructor. Every later add, delete or field edit is written to
 * the chamber through AirComponentProps at once and then mirrored in the observable collection
 * that the view binds to. Each row holds its parent, so it can reach EditedItem and ask the parent
 * to delete it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Списки электромашин и аккумуляторных батарей технологической камеры; каждое изменение сразу пишется в камеру
	/// </summary>
	internal class CameraPropsVM : ViewModelBase
	{
		private RelayCommand _addBatteryCommand;
		private RelayCommand _addMachineCommand;

		public CameraPropsVM(IAirComponent camera)
		{
			EditedItem = camera ?? throw new ArgumentNullException(nameof(camera));
			Batteries = new ObservableCollection<BatteryVM>(AirComponentProps.Batteries(camera).Select(b => new BatteryVM(b, this)));
			Machines = new ObservableCollection<ElectricMachineVM>(AirComponentProps.ElectricMachines(camera).Select(m => new ElectricMachineVM(m, this)));
		}

		public IAirComponent EditedItem { get; private set; }

		public ObservableCollection<BatteryVM> Batteries { get; private set; }

		public ObservableCollection<ElectricMachineVM> Machines { get; private set; }

		/// <summary>
		/// The command is created on first read and cached, so bindings always get the same
		/// instance.
		/// </summary>
		public ICommand AddBatteryCommand => _addBatteryCommand ?? (_addBatteryCommand = new RelayCommand(args =>
		{
			var battery = new Battery();
			// The battery is stored on the chamber before its row is added, so the list never
			// shows a battery the chamber lacks.
			AirComponentProps.AddBattery(EditedItem, battery);
			Batteries.Add(new BatteryVM(battery, this));
		}));

		public ICommand AddMachineCommand => _addMachineCommand ?? (_addMachineCommand = new RelayCommand(args =>
		{
			var machine = new ElectricMachine();
			AirComponentProps.AddElectricMachine(EditedItem, machine);
			Machines.Add(new ElectricMachineVM(machine, this));
		}));

		internal void DeleteBattery(BatteryVM batteryVM)
		{
			// The battery is removed from the chamber by its Id, and only then is its row dropped
			// from the list.
			AirComponentProps.RemoveBattery(EditedItem, batteryVM.Battery.Id);
			Batteries.Remove(batteryVM);
		}

		internal void DeleteMachine(ElectricMachineVM machineVM)
		{
			AirComponentProps.RemoveElectricMachine(EditedItem, machineVM.Machine.Id);
			Machines.Remove(machineVM);
		}
	}

	/// <summary>
	/// Строка списка электромашин: мощность, КПД, коэффициент загрузки (как BatteryVM у батарей)
	/// </summary>
	internal class ElectricMachineVM : ViewModelBase
	{
		private RelayCommand _deleteCommand;

		public ElectricMachineVM(ElectricMachine machine, CameraPropsVM parentVM)
		{
			Machine = machine ?? throw new ArgumentNullException(nameof(machine));
			ParentVM = parentVM ?? throw new ArgumentNullException(nameof(parentVM));
		}

		public ElectricMachine Machine { get; private set; }

		public CameraPropsVM ParentVM { get; private set; }

		public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(args => ParentVM.DeleteMachine(this)));

		public double Power
		{
			// Shown in the user's unit and stored in the internal unit. The setter converts the
			// value back, writes the whole machine to the chamber and raises the change.
			get => IoC.UnitDisplayValue(EnginePowerQuantity.IdValue, Machine.Power, true).Value;
			set
			{
				Machine.Power = IoC.UnitInternalValue(EnginePowerQuantity.IdValue, value, true).Value;
				AirComponentProps.UpdateElectricMachine(ParentVM.EditedItem, Machine);
				RaisePropertyChanged(nameof(Power));
			}
		}

		public string PowerUnit => IoC.UnitStr(EnginePowerQuantity.IdValue);

		public double Efficiency
		{
			// Efficiency and loading factor have no unit, so they pass through without conversion.
			get => Machine.Efficiency;
			set
			{
				Machine.Efficiency = value;
				AirComponentProps.UpdateElectricMachine(ParentVM.EditedItem, Machine);
				RaisePropertyChanged(nameof(Efficiency));
			}
		}

		public double LoadingFactor
		{
			get => Machine.LoadingFactor;
			set
			{
				Machine.LoadingFactor = value;
				AirComponentProps.UpdateElectricMachine(ParentVM.EditedItem, Machine);
				RaisePropertyChanged(nameof(LoadingFactor));
			}
		}
	}
}
