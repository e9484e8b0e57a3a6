/*
 * Provides a properties panel section that applies only to rib items with template code 20, and
 * binds it to a view model built from all such items currently selected in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	public partial class StationSectionProps : IVisualObjectPropertiesSection
	{
		public const int StationCode = 20;

		public Guid Id { get; } = new Guid("7D3EA55F-2CB8-462D-A953-A9895214DE8D");

		public double OrderIndex => 1;

		public string DisplayName => IoC.LanguageIsEnglish ? "Mine Sections" : "Участки рудника";

		public Guid TabId { get; } = new Guid("0E43845A-6623-4BD0-BF26-9054495F15FC");

		public string TabDisplayName => IoC.LanguageIsEnglish ? "Mine Sections" : "Участки";

		public double TabOrderIndex => 4;

		public System.Windows.FrameworkElement UI => this;

		public StationSectionProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Anything that is not a rib item, null included, is rejected before the template code
			// is read.
			if (!(visualObject is IRibItem ribItem))
				return false;

			return ribItem.Template.Code == StationCode;
		}

		public void RegisterEventHandlers()
		{
		}

		private IEnumerable<IRibItem> SelectedRibItems => IoC.Scene.SelectedObjects
			.Where(IsApplicable)
			.OfType<IRibItem>();

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject is null)
				throw new ArgumentNullException(nameof(visualObject));

			// Copying into a list fixes the selection as it is now, so later selection changes do
			// not reach the view model.
			DataContext = new StationSectionPropsVM(new List<IRibItem>(SelectedRibItems));
		}

		public ISceneCommand Save()
		{
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable => true;
	}
}
