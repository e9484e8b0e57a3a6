/*
 * Properties-panel section for the mine sections of the selected ribs. Initialize snapshots the
 * selected ribs and binds a RibMineSectionPropsVM over that same list; its check boxes add ribs to
 * sections or remove them at once. Save makes no membership edits. It only sets the scene's
 * current mine sections to those that contain the first rib in the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	partial class RibMineSectionProps : UserControl, IVisualObjectPropertiesSection
	{
		public RibMineSectionProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection Members

		#region статические

		public Guid Id { get { return new Guid("58adf4e2-117f-465d-8ef1-3f2c50421824"); } }

		public double OrderIndex { get { return 1; } }

		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Mine Sections" : "Участки рудника"; } }

		public Guid TabId { get { return new Guid("ea83e414-ce24-48bd-ba57-77a6cb2b1701"); } }

		public string TabDisplayName { get { return IoC.LanguageIsEnglish ? "Mine Sections" : "Участки"; } }

		public double TabOrderIndex { get { return 9; } }

		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			var RibToEdit = visualObject as IRib;
			if (RibToEdit == null)
				return false;

			return (!RibToEdit.HasInnerNodeSelected);
		}
		#endregion

		#region изменяющиеся

		private IEnumerable<IRib> SelectedRibs
		{
			get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
		}

		private readonly List<IRib> _editedRibs = new List<IRib>();

		public bool PanelIsVisible { get; set; }

		#endregion

		public void RegisterEventHandlers()
		{

		}

		public void Initialize(IVisualObject visualObject)
		{
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);

			// When nothing is selected, the old DataContext stays in place.
			if (!_editedRibs.Any())
				return;

			// The view model keeps this list instance, so later refills by Initialize are visible
			// to it.
			DataContext = new RibMineSectionPropsVM(_editedRibs);
		}

		public ISceneCommand Save()
		{
			var rib = _editedRibs.FirstOrDefault();
			if (rib == null) return null;

			// Only the first rib decides. If the ribs belong to different sections, only the first
			// rib's sections become current.
			var sections = IoC.MineSections.Sections.Where(s => s.ContainsRib(rib.Id));
			IoC.Scene.ChangeCurrentMineSections(sections);

			// Returns null because the view model has already made the membership edits.
			return null;
		}

		public bool IsResizable {get { return true; }}

		#endregion

	}
}
