/*
 * A WPF property-panel section for scene objects whose rib-item template enables the pump
 * property. Initialize wraps every currently selected pump in a PumpPropsVM that becomes the
 * DataContext. Save copies the text of the fixed-pressure, speed and in-parallel boxes into their
 * selected values.
 */
using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Interaction logic for PumpProps.xaml
	/// </summary>
	public partial class PumpProps : UserControl, IVisualObjectPropertiesSection
	{
		#region IVisualObjectPropertiesSection contract
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public PumpProps()
		{
			this.InitializeComponent();
		}

		public Guid Id { get { return new Guid("ab8700f6-5585-4835-8824-6e51f80e3313"); } }

		public double OrderIndex { get { return 1.0; } }

		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Pump properties" : "Свойства насоса";
			}
		}

		public Guid TabId { get { return new Guid("e26ab5ec-31ae-4a40-9b6d-e0338f89c177"); } }

		public string TabDisplayName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Трубы"; } }

		public double TabOrderIndex { get { return 2.0; } }

		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			IRibItem ribItem = visualObject as IRibItem;
			// A null Template makes the comparison null rather than true, so such items are
			// rejected.
			return visualObject is IRibItem && ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty) == true;
		}

		public void RegisterEventHandlers() { }
		#endregion



		public IEnumerable<IRibItem> SelectedPumps
		{
			get
			{
				// The query runs again on each enumeration, so it reflects the selection at the
				// time it is read.
				return IoC.Scene.SelectedObjects.OfType<IRibItem>().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty));
			}
		}

		public void Initialize(IVisualObject visualObject)
		{
			if(visualObject == null)
				throw new ArgumentNullException("visualObject");

			// With no selected pump, the existing DataContext is left unchanged; visualObject
			// itself is only checked for null.
			if(!SelectedPumps.Any())
				return;

			DataContext = new PumpPropsVM(SelectedPumps.ToArray());
		}

		public ISceneCommand Save()
		{
			// The three text boxes commit their own values here; Save builds no scene command, so
			// it returns null.
			_tbFixedPressure.ReadSelectedValueFromText();
			_tbSpeed.ReadSelectedValueFromText();
			_tbInParallel.ReadSelectedValueFromText();

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable { get { return false; } }
	}
}
