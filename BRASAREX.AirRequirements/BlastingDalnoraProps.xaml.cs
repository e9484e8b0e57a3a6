/*
 * Property panel for blasting components, shown only while the Dalnora calculation method is
 * active. The constructor fills the ore and rib choice lists and binds the panel to itself.
 * Initialize picks the components to edit: either every applicable rib item in the scene
 * selection, or one given component. It then configures the unit text boxes with getters and range
 * checks, and preselects the ore and rib types from the first component. Save writes the
 * selections and every text box value back to each edited component and persists it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.VolumeWeight;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Interaction logic for BlastingDalnoraProps.xaml
	/// </summary>
	internal partial class BlastingDalnoraProps : IAirComponentPropsSection
	{
		#region Public Properties

		public BlastingDalnoraOreType SelectedOreTypes
		{
			get { return (BlastingDalnoraOreType)GetValue(SelectedOreTypesProperty); }
			set { SetValue(SelectedOreTypesProperty, value); }
		}

		public BlastingDalnoraRibType SelectedRibType
		{
			get { return (BlastingDalnoraRibType)GetValue(SelectedRibTypeProperty); }
			set { SetValue(SelectedRibTypeProperty, value); }
		}

		public bool PanelIsVisible { get; set; }
		#endregion

		#region IVisualObjectPropertiesSection Implementation

		public bool IsResizable
		{
			get { return false; }
		}

		public Guid Id
		{
			get { return BlastingDalnoraProps.IdValue; }
		}

		public double OrderIndex
		{
			get { return -1; }
		}

		public string DisplayName
		{
			// The name is picked from the language flag rather than from the language text tables
			// used for the tab name.
			get { return IoC.LanguageIsEnglish ? "Blasting works" : "Взрывные работы"; }
		}

		public Guid TabId
		{
			get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
		}

		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public double TabOrderIndex
		{
			get { return 1; }
		}

		public System.Windows.FrameworkElement UI
		{
			get { return this; }
		}

		#endregion

		#region constructors

		public BlastingDalnoraProps()
		{
			this.InitializeComponent();
			// The order of these calls fixes the order of the choices shown in the lists.
			OreTypes.Add(new CarnalliteBlastingDalnoraOreType());
			OreTypes.Add(new GalliteBlastingDalnoraOreType());
			OreTypes.Add(new SylviniteBlastingDalnoraOreType());
			
			RibTypes.Add(new ThroughBlastingDalnoraRibType());
			RibTypes.Add(new DeadEndBlastingDalnoraRibType());

			// Binding to itself lets the XAML reach OreTypes, RibTypes and the selected-type
			// properties directly.
			this.DataContext = this;
		}
		#endregion

		#region Public Methods

		public bool IsApplicable(IVisualObject visualObject)
		{
			// The active method can hide this section by listing its Id among the suppressed
			// section ids.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(this.Id))
				return false;

			var item = visualObject as IRibItem;
			// Only rib items qualify; each one is wrapped as a component so the same type and
			// method check applies.
			return item != null && IsApplicable(new RibItemComponent(item));
		}

		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			// Applies only to blasting components and only while the Dalnora method is active.
			return component.TypeId == Blasting.IdValue && AirService.Default.Method().Id == Calculation.Methods.Dalnora.DalnoraMethod.IdValue;
		}

		#endregion

		#region Private Fields

		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public IEnumerable<RibItemComponent> SelectedComponents
		{
			get
			{
				// Runs the scene selection through the applicability check, keeps the rib items
				// and wraps each as a component.
				return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));
			}
		}
		#endregion

		#region Public Methods

		public void RegisterEventHandlers()
		{
		}

				
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			// The argument only gets the null check. The edited set is rebuilt from the current
			// scene selection, so a multi-selection edits every applicable item.
			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);

			Initialize();
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			// Edits exactly the one supplied component.
			_editedItems.Clear();
			_editedItems.Add(component);

			Initialize();
		}


		private void Initialize()
		{
			// With nothing to edit, the text boxes stay unconfigured and the selections keep their
			// previous values.
			if (!_editedItems.Any())
				return;

			// Rib and ore types are read from the first item only, while the text boxes receive
			// all edited items.
			var component = _editedItems.First();
			
			LengthTextBox.Configure(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.GetLengthBlastingDalnora(i));
			const string validationRangeTextRu = "Значение не входит в допустимый диапазон";
			const string validationRangeTextEn = "The value is not within the valid range";
			// The condition given to CheckResult holds when the value, converted to internal
			// units, is zero or less or above 1000. For example, 1000 lies inside the range, while
			// 0 or 1000.1 make it true. The message follows the UI language.
			LengthTextBox.AddValidationRule(d => new CheckResult(IoC.UnitInternalValue(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, d, false) <= 0 || IoC.UnitInternalValue(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, d, false) > 1000, IoC.Language.IsEnglish ? validationRangeTextEn : validationRangeTextRu));
			SectionTextBox.Configure(BRASAREX.WelmeRen.Common.RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.GetSectionBlastingDalnora(i));
			// Same check for cross-section area, with an upper bound of 500 internal units.
			SectionTextBox.AddValidationRule(d => new CheckResult(IoC.UnitInternalValue(BRASAREX.WelmeRen.Common.RibCrossAreaQuantity.IdValue, d, false) <= 0 || IoC.UnitInternalValue(BRASAREX.WelmeRen.Common.RibCrossAreaQuantity.IdValue, d, false) > 500, IoC.Language.IsEnglish ? validationRangeTextEn : validationRangeTextRu));

			var ribType = AirComponentProps.GetRibTypeBlastingDalnora(component);
			// A rib type matching neither class leaves SelectedRibType unchanged; its default is
			// null.
			if (ribType is DeadEndBlastingDalnoraRibType)
				SelectedRibType = RibTypes.First(r => r is DeadEndBlastingDalnoraRibType);
			else if (ribType is ThroughBlastingDalnoraRibType)
				SelectedRibType = RibTypes.First(r => r is ThroughBlastingDalnoraRibType);

			PowerOutputTextBox.Configure(BRASAREX.AirRequirements.Units.Dalnora.OutputPower.OutputPowerQuantity.IdValue, _editedItems, i => AirComponentProps.GetPowerOutputBlastingDalnora(i));
			// Same check for output power, with an upper bound of 100.
			PowerOutputTextBox.AddValidationRule(d => new CheckResult(IoC.UnitInternalValue(BRASAREX.AirRequirements.Units.Dalnora.OutputPower.OutputPowerQuantity.IdValue, d, false) <= 0 || IoC.UnitInternalValue(BRASAREX.AirRequirements.Units.Dalnora.OutputPower.OutputPowerQuantity.IdValue, d, false) > 100, IoC.Language.IsEnglish ? validationRangeTextEn : validationRangeTextRu));

			var oreType = AirComponentProps.GetOreTypeTypeBlastingDalnora(component);
			// Same matching for ore types; an unmatched ore type keeps the previous selection.
			if (oreType is CarnalliteBlastingDalnoraOreType)
				SelectedOreTypes = OreTypes.First(r => r is CarnalliteBlastingDalnoraOreType);
			else if (oreType is GalliteBlastingDalnoraOreType)
				SelectedOreTypes = OreTypes.First(r => r is GalliteBlastingDalnoraOreType);
			else if (oreType is SylviniteBlastingDalnoraOreType)
				SelectedOreTypes = OreTypes.First(r => r is SylviniteBlastingDalnoraOreType);

			MassTextBox.Configure(BRASAREX.AirRequirements.ExplosiveMassQuantity.IdValue, _editedItems, i => AirComponentProps.GetMassBlastingDalnora(i));
			// Same check for explosive mass, with an upper bound of 2000.
			MassTextBox.AddValidationRule(d => new CheckResult(IoC.UnitInternalValue(BRASAREX.AirRequirements.ExplosiveMassQuantity.IdValue, d, false) <= 0 || IoC.UnitInternalValue(BRASAREX.AirRequirements.ExplosiveMassQuantity.IdValue, d, false) > 2000, IoC.Language.IsEnglish ? validationRangeTextEn : validationRangeTextRu));
		}

		public ISceneCommand Save()
		{
			// Every edited component receives the same selected ore and rib type, even when
			// several were selected with different values.
			foreach (var component in _editedItems)
			{
				AirComponentProps.SetOreTypeBlastingDalnora(component, SelectedOreTypes);
				
				AirComponentProps.SetRibTypeBlastingDalnora(component, SelectedRibType);
				
				// The callback gets a nullable value; when it is null, the component's current
				// length is left as it was.
				LengthTextBox?.ReadValue(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, false, rate =>
				{
					if (rate.HasValue)
						AirComponentProps.SetLenghtBlastingDalnora(component, rate.Value);
				});

				SectionTextBox?.ReadValue(BRASAREX.WelmeRen.Common.RibCrossAreaQuantity.IdValue, false, rate =>
				{
					if (rate.HasValue)
						AirComponentProps.SetSectionBlastingDalnora(component, rate.Value);
				});

				PowerOutputTextBox?.ReadValue(BRASAREX.AirRequirements.Units.Dalnora.OutputPower.OutputPowerQuantity.IdValue, false, rate =>
				{
					if (rate.HasValue)
						AirComponentProps.SetPowerOutputBlastingDalnora(component, rate.Value);
				});
				
				MassTextBox?.ReadValue(BRASAREX.AirRequirements.ExplosiveMassQuantity.IdValue, false, rate =>
				{
					if (rate.HasValue)
						AirComponentProps.SetMassBlastingDalnora(component, rate.Value);
				});

				// Persisting comes after all setters, so one save covers every changed property.
				AirComponentProps.SaveProperties(component);
			}
			// No scene command is produced; the changes are applied directly through
			// AirComponentProps.
			return null;
		}
		#endregion

		#region Public Fields

		/// <summary>
		/// Dependency properties let the bound list selections notify the UI when Initialize sets
		/// them.
		/// </summary>
		public static readonly DependencyProperty SelectedOreTypesProperty
			= DependencyProperty.Register("SelectedOreTypes", typeof(BlastingDalnoraOreType), typeof(BlastingDalnoraProps), new PropertyMetadata(null));

		public static readonly DependencyProperty SelectedRibTypeProperty
			= DependencyProperty.Register("SelectedRibType", typeof(BlastingDalnoraRibType), typeof(BlastingDalnoraProps), new PropertyMetadata(null));

		public ObservableCollection<BlastingDalnoraOreType> OreTypes { get; } = new ObservableCollection<BlastingDalnoraOreType>();
		public ObservableCollection<BlastingDalnoraRibType> RibTypes { get; } = new ObservableCollection<BlastingDalnoraRibType>();

		/// <summary>
		/// Identity of this section, also matched against the method's suppressed ids.
		/// </summary>
		public static readonly Guid IdValue = new Guid("3ed66023-10dd-45c5-8776-01617ca0d619");
		#endregion

	}
}
