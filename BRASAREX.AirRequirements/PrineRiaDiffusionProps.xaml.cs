/*
 * Implements a WPF property section for editing the diffusion ventilation values of airways under
 * the PrineRia method. The section is shown only when the current method does not suppress it, the
 * object is a rib item, its component type is Diffusion and the active method is PrineRia.
 * Initialize fills _editedItems, either from the applicable scene selection or from one given
 * component, and loads their values into the text boxes. Save then writes the boxes back into
 * every item in that list and saves each one. A button handler fills the fume emission box from a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	#region Implementation of classification interfaces

	/// <summary>
	///   <para>Вкладка свойств диффузионного проветривания.</para>
	/// </summary>
	internal partial class PrineRiaDiffusionProps : UserControl, IAirComponentPropsSection
	{
		#region Public classification members

		public static readonly Guid IdValue = new Guid("15977bd3-ab13-44a7-95da-7cfa60b883b8");

		#endregion

		#region Public members

		/// <summary>
		/// Key of the dictionary that TbFumesExtraButtonClick opens to pick explosive fume emission
		/// values.
		/// </summary>
		public readonly Guid ExplosiveFumesDictionaryId = new Guid ("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");

		#endregion

		#region Private members

		/// <summary>
		/// Opens the dictionary form, titled in the current UI language. If it returns no value,
		/// the fumes box keeps its text. Otherwise the picked value goes into the box, and
		/// components receive it only when Save runs.
		/// </summary>
		private void TbFumesExtraButtonClick (object sender, EventArgs e)
		{
			var fumes = ElementDictionaryForm.DoubleValue (
				IoC.LanguageIsEnglish ? "Explosive Fume Emission" : "Газовость взрывчатых веществ",
				ExplosiveFumesDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
				new QuantityDictionaryElementFormatter (ExplosiveFumesQuantity.IdValue));

			if (!fumes.HasValue)
				return;

			UIControlHelpers.Configure (_tbExplosiveFumes, ExplosiveFumesQuantity.IdValue, fumes);
		}

		#endregion

		#region Private fields

		/// <summary>
		/// Components this section edits. Each Initialize overload replaces the contents and Save
		/// walks them, so Save acts on whatever the last Initialize loaded.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		#endregion

		#region User defined constructor

		public PrineRiaDiffusionProps()
		{
			InitializeComponent();
		}

		#endregion

		#region IVisualObjectPropertiesSection

		public Guid Id
		{
			get { return IdValue; }
		}

		public double OrderIndex
		{
			get { return -1; }
		}

		public string DisplayName
		{
			get
			{
				return (IoC.LanguageIsEnglish ? "Ventilation By Diffusion" : "Диффузионное проветривание");
			}
		}

		public Guid TabId
		{
			get { return new Guid ("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
		}

		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public double TabOrderIndex
		{
			get { return 1; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}

		/// <summary>
		/// Applies three checks in order: the section Id must not be in the current method's
		/// suppressed list, the object must be an IRibItem, and the wrapped component must pass the
		/// type and method check.
		/// </summary>
		public bool IsApplicable (IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(this.Id))
				return false;

			var i = visualObject as IRibItem;

			if (i == null)
				return false;

			return IsApplicable(new RibItemComponent(i));
		}

		/// <summary>
		/// Both conditions are required: the component must be a Diffusion type and the active
		/// method must be PrineRia. Any other method hides the section even for diffusion airways.
		/// </summary>
		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			return component.TypeId == Diffusion.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
		}


		public IEnumerable<RibItemComponent> SelectedComponents
		{
			// A lazy query over the live scene selection that runs again on each enumeration.
			// Initialize copies its result into _editedItems, which freezes the selection as it
			// was at that moment.
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			// The argument is only null-checked. The edited set comes from the whole applicable
			// scene selection, not from this object alone.
			if (visualObject == null) throw new ArgumentNullException("visualObject");

			this._editedItems.Clear();
			this._editedItems.AddRange(this.SelectedComponents);

			this.Initialize();
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null) throw new ArgumentNullException("component");

			this._editedItems.Clear();
			this._editedItems.Add(component);
			this.Initialize();
		}

		private void Initialize()
		{
			// With nothing to edit, the boxes keep their previous contents.
			if (!this._editedItems.Any())
				return;

			IAirComponent firstItem = _editedItems.First();

			UIControlHelpers.Configure(this._tbCrossArea, RibCrossAreaQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.RibCrossSectionArea(i), 0.01);
			UIControlHelpers.Configure(this._tbLength, RibLengthQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.RibLength(i), 0.01);
			UIControlHelpers.Configure (this._tbWidth, RibPerimeterQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.RibWidth(i), 0.01);
			UIControlHelpers.Configure (this._tbHeight, RibPerimeterQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.RibHeight(i), 0.01);
			UIControlHelpers.Configure(this._tbExplosiveMass, ExplosiveMassQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.ExplosiveMass(i), 0.01);
			UIControlHelpers.Configure(this._tbExplosiveFumes, ExplosiveFumesQuantity.IdValue, this._editedItems, i => (double?) AirComponentProps.ExplosiveFumes(i), 0.01);

			// The period box shows the first item's value only when every item is within 1 of it.
			// For example, periods 30 and 30.5 differ by 0.5 and show 30, while 30 and 31 differ
			// by 1 and leave the box empty.
			if (this._editedItems.All(i => Math.Abs(AirComponentProps.VentPeriod(i) - AirComponentProps.VentPeriod(firstItem)) < 1))
				this._tbVentTime.SetSelectedValue(AirComponentProps.VentPeriod(firstItem));
			else
				this._tbVentTime.SetSelectedValue(null);

			UIControlHelpers.Configure(this._tbBevelLength, RibPerimeterQuantity.IdValue, this._editedItems, i => (double?)AirComponentProps.BevelLength(i), 0.01);
		}

		public ISceneCommand Save()
		{
			// Every box is read for each component, so one value entered in a box is applied to
			// all edited items.
			for (int i = 0; i < this._editedItems.Count; i++)
			{
				IAirComponent component = this._editedItems[i];
				
				UIControlHelpers.ReadValue(this._tbCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
				UIControlHelpers.ReadValue(this._tbLength, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
				UIControlHelpers.ReadValue(this._tbWidth, RibPerimeterQuantity.IdValue, false, width => AirComponentProps.SetRibWidth(component, width.Value));
				UIControlHelpers.ReadValue(this._tbHeight, RibPerimeterQuantity.IdValue, false, height => AirComponentProps.SetRibHeight(component, height.Value));
				UIControlHelpers.ReadValue(this._tbExplosiveMass, ExplosiveMassQuantity.IdValue, false, mass => AirComponentProps.SetExplosiveMass(component, mass.Value));
				UIControlHelpers.ReadValue(this._tbExplosiveFumes, ExplosiveFumesQuantity.IdValue, false, fumes => AirComponentProps.SetExplosiveFumes(component, fumes.Value));

				// Parses the period text again. SetVentPeriod runs only when that gives a valid
				// value; otherwise each component keeps its own period.
				this._tbVentTime.ReadSelectedValueFromText();

				if (this._tbVentTime.SelectedValue.HasValue && this._tbVentTime.SelectedValueIsValid())
					AirComponentProps.SetVentPeriod(component, this._tbVentTime.SelectedValue.Value);

				UIControlHelpers.ReadValue(this._tbBevelLength, RibPerimeterQuantity.IdValue, false, length => AirComponentProps.SetBevelLength(component, length.Value));
				
				AirComponentProps.SaveProperties(component);
			}

			// Changes are written into the components directly, and callers receive null instead
			// of a scene command.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get { return false; }
		}

		#endregion
	}

	#endregion Implementation of classification interfaces
}
