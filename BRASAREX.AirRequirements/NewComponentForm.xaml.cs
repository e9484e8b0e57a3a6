using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Окно выбора видов составляющих, добавляемых на участок
	/// </summary>
	internal partial class NewComponentForm : Window
	{
		public NewComponentForm(bool hasAuxiliaryFan)
		{
			InitializeComponent();
			Title = IoC.Language.Text(MineSectionComponentsPropsText.AddComponentId);
			_cbAll.Content = IoC.LanguageIsEnglish ? "Select all" : "Выбрать все";
			_btCancel.Content = IoC.LanguageIsEnglish ? "Cancel" : "Отмена";
			DataContext = new NewComponentFormVM(hasAuxiliaryFan);
		}

		/// <summary>
		/// The types ticked when OK was pressed; null until then.
		/// </summary>
		public IEnumerable<IAirComponentType> SelectedTypes { get; private set; }

		private void BtOkClick(object sender, RoutedEventArgs e)
		{
			SelectedTypes = ((NewComponentFormVM)DataContext).ComponentTypes.Where(t => t.IsSelected).Select(t => t.ComponentType).ToList();
			DialogResult = true;
		}
	}

	/// <summary>
	/// The component types offered: all but the seal (added on the leakage tab), those the method suppresses,
	/// and the auxiliary fan when the section has one already.
	/// </summary>
	internal class NewComponentFormVM : ViewModelBase
	{
		private bool? _allTypesAreSelected = false;

		public NewComponentFormVM(bool hasAuxiliaryFan)
		{
			var method = AirService.Default.Method();
			ComponentTypes = AirService.Default.ComponentTypes
				.Where(t => t.Id != Seal.IdValue)
				.Where(t => !method.SupressedConsumerTypeIds.Contains(t.Id))
				.Where(t => !hasAuxiliaryFan || t.Id != AuxiliaryFan.IdValue)
				.OrderBy(t => t.Name)
				.Select(t => new ComponentTypeVM(t, this))
				.ToList();
		}

		public IList<ComponentTypeVM> ComponentTypes { get; }

		/// <summary>
		/// Null while only some types are ticked; setting true or false ticks or clears them all.
		/// </summary>
		public bool? AllTypesAreSelected
		{
			get => _allTypesAreSelected;
			set
			{
				if (value == null)
					return;
				foreach (var type in ComponentTypes)
					type.IsSelected = value.Value;
			}
		}

		internal void UpdateAllTypesAreSelected()
		{
			var selectedCount = ComponentTypes.Count(t => t.IsSelected);
			_allTypesAreSelected = selectedCount == 0 ? false : selectedCount == ComponentTypes.Count ? true : (bool?)null;
			RaisePropertyChanged(nameof(AllTypesAreSelected));
		}
	}
}
