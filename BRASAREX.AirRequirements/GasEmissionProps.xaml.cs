/*
 * Property panel section that edits gas emission and initial gas concentration on every selected
 * component whose air requirement is computed by GasEmissionCalculation. IsApplicable decides
 * whether the section is shown. One of the two public Initialize overloads fills _editedItems, and
 * the private Initialize then sets the labels and loads the boxes from those items. Save writes
 * the boxes back to each item and saves its properties. Initialize must run before Save, because
 * Save only walks _editedItems.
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
	/// Свойства источника газовыделения (CH4, CO, CO2, H2S, NOx, SO2) для расчета GasEmissionCalculation:
	/// газовыделение и начальная концентрация газа
	/// </summary>
	internal partial class GasEmissionProps : UserControl, IAirComponentPropsSection
	{
		public static readonly Guid IdValue = new Guid("9a4c6e82-1d3b-4f05-8e7a-3b2d5c9f1e47");

		public Guid Id => IdValue;
		public double OrderIndex => -1;
		public string DisplayName => IoC.LanguageIsEnglish ? "Gas Emission" : "Газовыделение";
		/// <summary>
		/// Same tab id literal as the People and Seal sections, so the three sections share one
		/// tab.
		/// </summary>
		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
		public double TabOrderIndex => 1;
		public FrameworkElement UI => this;

		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public GasEmissionProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			// Objects other than rib items never get this section.
			return visualObject is IRibItem item && IsApplicable(new RibItemComponent(item));
		}

		/// <summary>
		/// Applies to the components calculated by a GasEmissionCalculation, whose inputs it edits.
		/// </summary>
		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			// A fresh MineSectionCalculation picks the calculation for the component, and only a
			// GasEmissionCalculation result counts.
			return new MineSectionCalculation().ComponentCalculation(component) is GasEmissionCalculation;
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			_editedItems.Clear();
			// Takes every selected applicable rib item, not only the given object, so one edit
			// applies to the whole selection.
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
			// With no items, the labels and boxes keep whatever they last showed.
			if (!_editedItems.Any())
				return;

			var english = IoC.LanguageIsEnglish;
			_tGasEmission.Text = english ? "Gas emission:" : "Газовыделение:";
			_tInitialGasC.Text = english ? "Initial gas concentration:" : "Начальная концентрация газа:";

			_tbGasEmission.Configure(GasEmissionQuantity.IdValue, _editedItems, i => i.GasEmission(), 1e-6);
			_tbInitialGasC.Configure(GasConcentrationQuantity.IdValue, _editedItems, i => i.InitialGasC(), 1e-6);
		}

		public ISceneCommand Save()
		{
			foreach (var component in _editedItems)
			{
				_tbGasEmission.ReadValue(GasEmissionQuantity.IdValue, false, q => component.SetGasEmission(q.Value));
				_tbInitialGasC.ReadValue(GasConcentrationQuantity.IdValue, false, c => component.SetInitialGasC(c.Value));
				component.SaveProperties();
			}

			// Returns no scene command; each component is already saved by SaveProperties in the
			// loop.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
	}
}
