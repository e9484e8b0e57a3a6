/*
 * Provides a properties-panel section for selected ribs, shown under a "Pipes" tab in English or
 * Russian. The panel is not shown when a rib has an inner node selected. Initialize binds the
 * control to a PipePropsVM built from every rib currently selected in the scene. Save reads the
 * six input boxes and returns no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	partial class PipeProps : UserControl, IVisualObjectPropertiesSection
	{
		public PipeProps()
		{
			InitializeComponent();
		}

		public Guid Id { get { return new Guid("5e5f075a-9159-4710-abc8-8dab50888239"); } }
		public double OrderIndex { get { return 2.0; } }
		/// <summary>
		/// The English or Russian text is chosen on each read, so the caption follows the current
		/// IoC.LanguageIsEnglish value.
		/// </summary>
		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Fire Protection" : "Противопожарная защита"; } }
		public Guid TabId { get { return new Guid("94f1f0ec-668c-4892-a173-9acc619c05aa"); } }
		public string TabDisplayName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Трубы"; } }
		public double TabOrderIndex { get { return 3.5; } }
		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			var rib = visualObject as IRib;
			if (rib == null) return false;

			// A rib with an inner node selected is rejected, so this section is not offered for
			// it.
			return !rib.HasInnerNodeSelected;
		}

		private IEnumerable<IRib> SelectedRibs
		{
			// The query is re-evaluated on every access, so Initialize sees the selection as it is
			// at that moment.
			get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			// With no ribs selected, the existing DataContext is left unchanged.
			if (!SelectedRibs.Any()) return;

			// The visualObject argument is ignored; the view model receives all selected ribs, not
			// only the one passed in.
			DataContext = new PipePropsVM(SelectedRibs.ToArray());
		}

		public ISceneCommand Save()
		{
			// ReadSelectedValueFromText is called on each of the six input boxes in turn before
			// returning.
			_tbPipeDiameter.ReadSelectedValueFromText();
			_tbWallThickness.ReadSelectedValueFromText();
			_tbMaxWaterVelocity.ReadSelectedValueFromText();
			_tbPipeLength.ReadSelectedValueFromText();
			_tbSpecificR.ReadSelectedValueFromText();
			_tbMinorLosses.ReadSelectedValueFromText();
			// Null means Save hands no ISceneCommand back to the caller.
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable { get { return false; } }
	}
}
