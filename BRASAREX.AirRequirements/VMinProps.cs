/*
 * Provides a WPF property panel for air components of the VMin type. Initialize fills the edit
 * list from the scene selection or from one given component. It then loads the cross-section type
 * box and configures the perimeter and area boxes from that list. Save writes those values and the
 * selected type into each listed item and saves it, so Initialize must run first. The current air
 * calculation method decides whether the cross-section grid or the perimeter grid is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal partial class VMinProps : UserControl, IAirComponentPropsSection
	{
		public static readonly Guid IdValue = new Guid("5b9741cb-6644-403c-81b6-258b7b41885c");

		public Guid Id => IdValue;
		public double OrderIndex => -1;
		public string DisplayName => IoC.LanguageIsEnglish ? "Minimum Air Velocity" : "Минимальная скорость воздуха";
		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
		public double TabOrderIndex => 1;
		public System.Windows.FrameworkElement UI => this;

		/// <summary>
		/// Filled by either Initialize overload and read by Save. Each Initialize clears it first,
		/// so only the latest set of items is edited.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		/// <summary>
		/// Methods for which the cross-section grid is shown instead of the perimeter grid.
		/// </summary>
		private readonly List<Guid> _availableCalculationMethods = new List<Guid>
		{
			TalnahskoeMethod.IdValue,
			OctyabrskoeMethod.IdValue,
			Galravex1Method.IdValue,
			GorozubovskoeMethod.IdValue,
			KalargonskoeMethod.IdValue
		};

		public VMinProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			if (!(visualObject is IRibItem item))
				return false;

			// Non-rib objects are rejected; a rib item is wrapped so the component overload can
			// check its type id.
			return IsApplicable(new RibItemComponent(item));
		}

		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			return component.TypeId == VMin.IdValue;
		}

		public IEnumerable<RibItemComponent> SelectedComponents =>
			IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// The argument is only null-checked; the edited items come from the current scene
		/// selection, filtered by IsApplicable.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);

			Initialize();
		}

		public void Initialize(IAirComponent component, System.Windows.Window ownerWindow)
		{
			if (component == null)
				throw new System.ArgumentNullException(nameof(component));

			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize();
		}

		private void Initialize()
		{
			SetVisibility();

			_cbCrossSectionType.ItemsSource = CrossSectionTypeList;
			// The first entry is selected before the early return, so the box has a selection even
			// when there is nothing to edit.
			_cbCrossSectionType.SelectedIndex = 0;

			if (!_editedItems.Any())
				return;

			// The first item's stored type is used as a position in the list; a negative value
			// falls back to the first entry.
			_cbCrossSectionType.SelectedIndex = AirComponentProps.GetCrossAreaType(_editedItems.First());
			if (_cbCrossSectionType.SelectedIndex < 0)
				_cbCrossSectionType.SelectedIndex = 0;

			UIControlHelpers.Configure(
				_tbPerimeter,
				RibPerimeterQuantity.IdValue,
				_editedItems,
				i => AirComponentProps.RibPerimeter(i),
				0.01);

			UIControlHelpers.Configure(
				_tbRibCrossArea,
				RibCrossAreaQuantity.IdValue,
				_editedItems,
				i => AirComponentProps.RibCrossSectionArea(i),
				0.01);
		}

		private IEnumerable<CrossSectionTypeVM> CrossSectionTypeList
		{
			get
			{
				// Yield order fixes the box positions: Arch 0, Square 1, Rectangle 2, Circle 3.
				yield return new CrossSectionTypeVM(CrossSectionTypes.Arch);
				yield return new CrossSectionTypeVM(CrossSectionTypes.Square);
				yield return new CrossSectionTypeVM(CrossSectionTypes.Rectangle);
				yield return new CrossSectionTypeVM(CrossSectionTypes.Circle);
			}
		}

		public ISceneCommand Save()
		{
			for (var i = 0; i < _editedItems.Count; i++)
			{
				// Declared inside the loop, so each callback captures its own item.
				var component = _editedItems[i];

				UIControlHelpers.ReadValue(_tbPerimeter, RibPerimeterQuantity.IdValue, false,
					perimeter =>
					{
						AirComponentProps.SetRibPerimeter(component, perimeter.Value);
					});

				UIControlHelpers.ReadValue(_tbRibCrossArea, RibCrossAreaQuantity.IdValue, false,
					area =>
					{
						AirComponentProps.SetRibCrossSectionArea(component, area.Value);
					});

				// Every edited item receives the same selected type.
				AirComponentProps.SetCrossAreaType(component, ((CrossSectionTypeVM)_cbCrossSectionType.SelectedItem).Id);

				AirComponentProps.SaveProperties(component);
			}

			return null;
		}


		private void SetVisibility()
		{
			if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
			{
				_gdCrossSection.Visibility = System.Windows.Visibility.Visible;
				// Hidden rather than Collapsed, so both grids keep their layout space.
				_gdPerimetr.Visibility = System.Windows.Visibility.Hidden;
				return;
			}

			_gdCrossSection.Visibility = System.Windows.Visibility.Hidden;
			_gdPerimetr.Visibility = System.Windows.Visibility.Visible;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
	}
}
