/*
 * Provides a "Valve" properties-panel section for rib items whose template has the valve property
 * enabled. IsApplicable decides whether the section is offered for a single object. SelectedValves
 * filters the whole scene selection by that same property. Initialize binds the control to a
 * ValvePropsVM built from that filtered selection, and Save produces no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	partial class ValveProps : UserControl, IVisualObjectPropertiesSection
	{
		public ValveProps()
		{
			InitializeComponent();
		}

		public Guid Id { get { return new Guid("12306200-c831-4647-a490-fe905d99b5dc"); } }
		public double OrderIndex { get { return 1.0; } }
		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Valve" : "Вентиль"; } }
		public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
		public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
		public double TabOrderIndex { get { return 1.0; } }
		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			var ribItem = visualObject as IRibItem;
			if (ribItem == null) return false;
			// A null Template makes the ?. expression null, and comparing it to true gives false,
			// so such items are rejected.
			if (ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsValveProperty) == true) return true;

			return false;
		}

		public void RegisterEventHandlers()
		{
		}

		public IEnumerable<IRibItem> SelectedValves
		{
			get
			{
				// Items are filtered by the same IsValveProperty check used in IsApplicable,
				// applied to every selected object.
				return IoC.Scene.SelectedObjects.OfType<IRibItem>().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsValveProperty));
			}
		}

		public void Initialize(IVisualObject visualObject)
		{
			// The null check runs before the selection test, even though the argument is not
			// otherwise used.
			if (visualObject == null) throw new ArgumentNullException("visualObject");
			// With no valves selected, the previous DataContext stays in place.
			if (!SelectedValves.Any()) return;

			// The sequence is materialized into an array so the view model gets a fixed snapshot
			// of the selection.
			DataContext = new ValvePropsVM(SelectedValves.ToArray());
		}

		public ISceneCommand Save()
		{
			// Returns null, so no ISceneCommand is produced.
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable { get { return false; } }
	}
}
