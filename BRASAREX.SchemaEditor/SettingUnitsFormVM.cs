using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель формы единиц измерения: единица и формат показа каждой физической величины.
	/// </summary>
	internal class SettingUnitsFormVM : ViewModelBase
	{
		/// <summary>
		/// Физическая величина, её возможные единицы и выбранная единица.
		/// </summary>
		internal class QuantityVM : ViewModelBase
		{
			private readonly IPhysicalQuantity _quantity;
			private RelayCommand _formatCommand;

			public QuantityVM(IPhysicalQuantity quantity)
			{
				_quantity = quantity;
				Units = IoC.QuantityService.Units.Where(u => u.QuantityId == quantity.Id)
					.OrderBy(u => u.PriorityIndex).Select(u => new UnitVM(u)).ToList();
			}

			public string DisplayName => _quantity.DisplayName;

			public IList<UnitVM> Units { get; }

			public UnitVM SelectedUnit
			{
				get
				{
					var unit = IoC.QuantityService.QuantityUnit(_quantity.Id);
					return unit == null ? null : Units.FirstOrDefault(u => u.Id == unit.Id);
				}
				set
				{
					if (value != null)
						IoC.QuantityService.SetQuantityUnit(_quantity.Id, value.Id);
					RaisePropertyChanged(nameof(SelectedUnit));
				}
			}

			/// <summary>
			/// Открывает форму формата чисел величины и сохраняет принятый формат.
			/// </summary>
			public ICommand FormatCommand => _formatCommand ?? (_formatCommand = new RelayCommand(args =>
			{
				var form = new UnitFormattingForm(IoC.QuantityService.QuantityFormatting(_quantity.Id)) { Owner = IoC.Shell.OwnerForDialogs };
				if (form.ShowDialog() == true)
					IoC.QuantityService.SetQuantityFormatting(_quantity.Id, form.Formatting);
			}));

			internal void Refresh() => RaisePropertyChanged(nameof(SelectedUnit));
		}

		private RelayCommand _applySystemOfUnitsCommand;

		public SettingUnitsFormVM()
		{
			SystemsOfUnits = IoC.QuantityService.SystemsOfUnits.ToList();
			Quantities = IoC.QuantityService.Quantities.Select(q => new QuantityVM(q))
				.Where(q => q.Units.Count > 1).OrderBy(q => q.DisplayName).ToList();
		}

		public IList<ISystemOfUnits> SystemsOfUnits { get; }

		public IList<QuantityVM> Quantities { get; }

		/// <summary>
		/// Задаёт всем величинам единицы выбранной системы единиц.
		/// </summary>
		public ICommand ApplySystemOfUnitsCommand => _applySystemOfUnitsCommand ?? (_applySystemOfUnitsCommand = new RelayCommand(args =>
		{
			if (!(args is ISystemOfUnits systemOfUnits))
				return;
			IoC.QuantityService.SetQuantityUnits(systemOfUnits.Id);
			foreach (var quantity in Quantities)
				quantity.Refresh();
		}));
	}
}
