/*
 * Shows one component type as a checkbox row in a ventilation mode's list. The check state is read
 * from the mode's set of disabled type ids and written back to it, and every change is reported to
 * the owning VentModeVM.
 */
namespace BRASAREX.AirRequirements
{
	using System;
	using System.Linq;
	using System.Windows.Media;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// Тип составляющей в режиме вентиляции: флажок "учитывается" (снятый флажок отключает тип в режиме)
	/// </summary>
	internal class DisabledComponentTypeVM : ViewModelBase
	{
		public DisabledComponentTypeVM(IAirComponentType componentType, VentModeVM parentVM)
		{
			ComponentType = componentType ?? throw new ArgumentNullException(nameof(componentType));
			ParentVM = parentVM ?? throw new ArgumentNullException(nameof(parentVM));
		}

		public IAirComponentType ComponentType { get; private set; }

		public VentModeVM ParentVM { get; private set; }

		public string Name => ComponentType.Name;

		public ImageSource Icon => ComponentType.Icon;

		public bool IsEnabled
		{
			// Checked means the type id is absent from DisabledTypes, so a mode with no disabled
			// ids shows every type checked.
			get { return !ParentVM.VentMode.DisabledTypes.Contains(ComponentType.Id); }
			set
			{
				if (value)
					ParentVM.VentMode.EnableType(ComponentType.Id);
				else
					ParentVM.VentMode.DisableType(ComponentType.Id);
				RaisePropertyChanged(nameof(IsEnabled));
				// Runs after the mode has changed, so the parent's recount already sees this
				// type's new state.
				ParentVM.UpdateAllComponentsAreChecked();
			}
		}
	}
}
