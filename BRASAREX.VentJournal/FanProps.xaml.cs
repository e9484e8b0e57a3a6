/*
 * Builds a property-panel section for rib items whose template enables the fan property, with one
 * tri-state checkbox controlling whether those items appear in the ventilation journal. Initialize
 * copies the scene's currently selected applicable items into _editedRibItems and sets the
 * checkbox from their shared journal flag. Save then writes the checkbox back to that same
 * snapshot, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	public partial class FanProps : IVisualObjectPropertiesSection
	{
		#region Fields
		
		/// <summary>
		/// Snapshot of the items being edited, refilled by each Initialize call and read by Save.
		/// </summary>
		private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

		#endregion

		#region .ctor

		public FanProps()
		{
			InitializeComponent();
		}

		#endregion

		#region IVisualObjectPropertiesSection

		public Guid Id
		{
			get
			{
				return new Guid("1a42fd01-7a10-4966-b285-352d660f4770");
			}
		}

		public double OrderIndex
		{
			get
			{
				return 2;
			}
		}

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
					return "Ventilation Journal";
				return "Вентиляционный журнал";
			}
		}

		public Guid TabId
		{
			get
			{
				return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
			}
		}

		public string TabDisplayName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.CommonId);
			}
		}

		public double TabOrderIndex
		{
			get
			{
				return 1;
			}
		}

		public System.Windows.FrameworkElement UI
		{
			get
			{
				return this;
			}
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			var ribItem = visualObject as IRibItem;
			if (ribItem == null)
				return false;

			return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty);
		}

		/// <summary>
		/// Filters by IsApplicable before the type cast, so only fan-enabled rib items pass.
		/// </summary>
		private IEnumerable<IRibItem> SelectedRibItems
		{
			get
			{
				return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();
			}
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			// The argument is only null-checked; the edited items come from the scene selection.
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			// Clearing first keeps items from an earlier selection out of the snapshot.
			_editedRibItems.Clear();
			_editedRibItems.AddRange(SelectedRibItems);
			// With nothing applicable selected, the checkbox keeps its previous state.
			if (!_editedRibItems.Any())
				return;

			var firstItem = _editedRibItems.First();
			// UsedInVentJournal
			if (_editedRibItems.All(i => RibItemsProps.IsUsedInJournal(i) == RibItemsProps.IsUsedInJournal(firstItem)))
			{
				_cbIsUsed.IsChecked = RibItemsProps.IsUsedInJournal(firstItem);
			}
			else
			{
				// Mixed values show as the indeterminate state, e.g. one item used and one not.
				_cbIsUsed.IsChecked = null;
			}
		}

		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedRibItems.Count; ++i)
			{
				var ribItem = _editedRibItems[i];

				// An indeterminate checkbox leaves every item's flag unchanged.
				if (_cbIsUsed.IsChecked != null)
				{
					RibItemsProps.SetIsUsedInJournal(ribItem, _cbIsUsed.IsChecked == true);
				}
			}

			// Changes are written directly, so no scene command is returned.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get
			{
				return false;
			}
		}

		#endregion
	}
}
