/*
 * Edits a service chamber's type, volume, air temperature, electric machines and batteries. Either
 * Initialize overload fills _editedItems, taking every applicable selected scene object or the one
 * given component. The private Initialize then sets the texts, shows the values the items share
 * and binds a CameraPropsVM when there is a single chamber. UpdateVisibility runs after that and
 * on every type change, and Save writes the fields back to each edited component and calls
 * SaveProperties on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Свойства технологической камеры для расчета CameraCalculation: тип камеры, объем (склады, мастерская, гараж),
	/// температура воздуха, электромашины и аккумуляторные батареи
	/// </summary>
	internal partial class CameraProps : UserControl, IAirComponentPropsSection
	{
		public static readonly Guid IdValue = new Guid("2e6a9c14-8b3f-4d57-a1e0-5c7d9f2b4a68");

		public Guid Id => IdValue;
		public double OrderIndex => -1;
		public string DisplayName => IoC.LanguageIsEnglish ? "Service Camera" : "Технологическая камера";
		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
		public double TabOrderIndex => 1;
		public FrameworkElement UI => this;

		/// <summary>
		/// Filled by each Initialize call and read by Save, so Save acts on the items of the latest
		/// Initialize.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public CameraProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Checked first, so a method that suppresses this section hides it whatever the
			// selected item is.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			// Wraps the rib item, so the component overload below decides for scene objects too.
			return visualObject is IRibItem item && IsApplicable(new RibItemComponent(item));
		}

		/// <summary>
		/// Applies while the chamber is calculated by CameraCalculation, whose inputs it edits; a method's own
		/// chamber calculation comes with its own section.
		/// </summary>
		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			// A new MineSectionCalculation is created on each call to pick the component's
			// calculation; a camera calculated any other way fails the test.
			return component.TypeId == Camera.IdValue &&
				   new MineSectionCalculation().ComponentCalculation(component) is CameraCalculation;
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			_editedItems.Clear();
			// Takes all applicable selected objects, not only visualObject, so a multiple
			// selection is edited together; visualObject is only null-checked.
			_editedItems.AddRange(IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)));
			Initialize();
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize();
		}

		private void Initialize()
		{
			// With nothing to edit, the labels and fields are left as they were.
			if (!_editedItems.Any())
				return;

			var english = IoC.LanguageIsEnglish;
			_tCameraType.Text = english ? "Camera type:" : "Тип камеры:";
			_cbiExplosivesDepot.Content = english ? "Explosives depot" : "Склад взрывчатых материалов";
			_cbiFuelStorage.Content = english ? "Storage of fuels and lubricants" : "Склад горюче-смазочных материалов";
			_cbiMachineShop.Content = english ? "Machine shop" : "Ремонтная мастерская";
			_cbiGarage.Content = english ? "Garage" : "Гараж";
			_cbiElectricMachines.Content = english ? "Electric machines camera" : "Камера электромашин";
			_cbiPowerChamber.Content = english ? "Battery charging chamber" : "Зарядная камера";
			_tVolume.Text = english ? "Volume:" : "Объем:";
			_tAirT.Text = english ? "Air temperature:" : "Температура воздуха:";
			_tMachines.Text = english ? "Electric machines (power, efficiency, loading factor)" : "Электромашины (мощность, КПД, коэффициент загрузки)";
			_btAddMachine.Content = english ? "Add" : "Добавить";
			_tBatteries.Text = english ? "Batteries (capacity × accumulators × batteries)" : "Батареи (емкость × аккумуляторов × батарей)";
			_btAddBattery.Content = english ? "Add" : "Добавить";

			var first = _editedItems.First();
			// Differing values leave the field empty; an empty field changes nothing on saving.
			_cbCameraType.SelectedIndex = _editedItems.All(i => i.ServiceCameraType() == first.ServiceCameraType()) && first.ServiceCameraType() <= ServiceCameraTypes.PowerChamber
				? (int)first.ServiceCameraType() : -1;
			_tbVolume.Configure(RibVolumeQuantity.IdValue, _editedItems, i => i.RibVolume(), 0.01);
			_tbAirT.Configure(AirTemperatureQuantity.IdValue, _editedItems, i => i.AirTemperature(), 0.01);

			// The machines and batteries of one chamber are edited in its own lists.
			DataContext = _editedItems.Count == 1 ? new CameraPropsVM(first) : null;
			// Must run after DataContext is set, because the machine and battery lists are shown
			// only when it is not null.
			UpdateVisibility();
		}

		private void CbCameraTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			// An index of -1 becomes a ServiceCameraTypes value of -1, which matches neither heat
			// type.
			var type = (ServiceCameraTypes)_cbCameraType.SelectedIndex;
			var heat = type == ServiceCameraTypes.ElectricMachinesCamera || type == ServiceCameraTypes.PowerChamber;
			// Volume shows only for a chosen type that is not a heat type, and air temperature
			// only for the two heat types; with index -1 both are collapsed.
			_tVolume.Visibility = _tbVolume.Visibility = _cbCameraType.SelectedIndex >= 0 && !heat ? Visibility.Visible : Visibility.Collapsed;
			_tAirT.Visibility = _tbAirT.Visibility = heat ? Visibility.Visible : Visibility.Collapsed;
			_spMachines.Visibility = type == ServiceCameraTypes.ElectricMachinesCamera && DataContext != null ? Visibility.Visible : Visibility.Collapsed;
			_spBatteries.Visibility = type == ServiceCameraTypes.PowerChamber && DataContext != null ? Visibility.Visible : Visibility.Collapsed;
		}

		public ISceneCommand Save()
		{
			foreach (var component in _editedItems)
			{
				// An index of -1 means the chamber types differ, so each item keeps its own type.
				if (_cbCameraType.SelectedIndex >= 0)
					component.SetServiceCameraType((ServiceCameraTypes)_cbCameraType.SelectedIndex);
				// Both fields are read for every item whatever their visibility, and each setter
				// runs only through the ReadValue callback.
				_tbVolume.ReadValue(RibVolumeQuantity.IdValue, false, v => component.SetRibVolume(v.Value));
				_tbAirT.ReadValue(AirTemperatureQuantity.IdValue, false, t => component.SetAirTemperature(t.Value));
				component.SaveProperties();
			}

			// The values were already written to the components, so no scene command is returned.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
	}
}
