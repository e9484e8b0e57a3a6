/*
 * Provides a properties-panel section for rib items whose template enables the water-reducer
 * property. The section binds to a WaterReducerPropsVM built from the matching part of the scene
 * selection. It also listens to shell events from the water-flow calculation. When a calculation
 * starts, Save runs if any reducers are selected. When a calculation completes, the panel is
 * re-initialized so the view model is rebuilt from the current selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	public partial class WaterReducerProps : UserControl, IVisualObjectPropertiesSection
	{
		public Guid Id { get { return new Guid("c3d1de24-2364-4b3a-8f9f-b1ddfe8e12ef"); } }
		public double OrderIndex { get { return 1.0; } }
		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Water reducer parameters" : "Параметры редукционного клапана"; } }
		public Guid TabId { get { return new Guid("3870d73a-33b8-4821-9f76-8c846a080e22"); } }
		public string TabDisplayName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Трубы"; } }
		public double TabOrderIndex { get { return 2.0; } }
		public FrameworkElement UI { get { return this; } }

		public WaterReducerProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			var ribItem = visualObject as IRibItem;
			if (ribItem == null) return false;
			// A null Template yields null from the ?. call, which is not equal to true, so the
			// method returns false.
			if (ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty) == true) return true;

			return false;
		}

		public System.Collections.Generic.IEnumerable<IRibItem> SelectedWaterReducers
		{
			// IsApplicable filters the selection first, so the OfType cast afterwards only keeps
			// items that passed the check.
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
		}

		public void RegisterEventHandlers()
		{
			// Each call subscribes a new lambda to OnShellEvent; no unsubscription is done here.
			IoC.Shell.OnShellEvent += (o, e) =>
				{
					// The selection is re-queried inside the handler, so a calculation only
					// triggers Save or Initialize while at least one reducer is selected when the
					// event fires.
					if (e.EventId == WaterFlowCalculationForm.CalculationStartedEventId)
						if (SelectedWaterReducers.ToList().Count > 0)
							Save();
					if (e.EventId == WaterFlowCalculationForm.CalculationCompletedEventId)
						if (SelectedWaterReducers.ToList().Count > 0)
							Initialize(SelectedWaterReducers.First());
				};
		}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null) throw new ArgumentNullException("visualObject");
			if (!SelectedWaterReducers.Any()) return;

			// The view model receives a List snapshot of every selected reducer.
			DataContext = new WaterReducerPropsVM(SelectedWaterReducers.ToList());
		}

		public ISceneCommand Save()
		{
			// Returns null, so no ISceneCommand is produced, including when the handler calls Save
			// at calculation start.
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable { get { return false; } }
	}
}
