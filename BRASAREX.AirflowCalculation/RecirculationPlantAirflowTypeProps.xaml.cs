/*
 * A properties-panel section for rib items whose ItemCode is 41 that edits their airflow
 * conversion as a group. Initialize copies the scene's currently selected applicable items into
 * _editedRibItems and shows their shared conversion in the combo box. Save later writes to that
 * same copy, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal partial class RecirculationPlantAirflowTypeProps : UserControl, IVisualObjectPropertiesSection
	{
		public const int RecirculationPlantCode = 41;

		/// <summary>
		/// Snapshot taken by Initialize and read by Save; it is cleared and refilled on each
		/// Initialize.
		/// </summary>
		private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

		public RecirculationPlantAirflowTypeProps()
		{
			InitializeComponent();
		}

		public Guid Id
		{
			get { return new Guid("c0da5f35-0948-4a06-8075-14891d29a7b2"); }
		}

		public double OrderIndex
		{
			get { return 2.5; }
		}

		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Airflow" : "Воздушная струя"; }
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
			get { return 1d; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			var ribItem = visualObject as IRibItem;
			if (ribItem == null)
				return false;

			return ribItem.ItemCode == RecirculationPlantCode;
		}

		private IEnumerable<IRibItem> SelectedRibItems
		{
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
		}

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// The argument is only null-checked; the edited items come from the whole scene selection,
		/// not from visualObject.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			_editedRibItems.Clear();
			_editedRibItems.AddRange(SelectedRibItems);

			// With no applicable items selected, the combo box keeps whatever value it showed
			// before.
			if (!_editedRibItems.Any())
				return;

			var firstRibItem = _editedRibItems.First();
			var firstAirflowConversion = FanProperties.AirflowConversion(firstRibItem);

			// Mixed conversions across the selection leave the combo box blank rather than showing
			// the first item's value.
			if (_editedRibItems.All(ri => FanProperties.AirflowConversion(ri) == firstAirflowConversion))
				_cbConversionType.SelectedValue = FanProperties.AirflowConversion(firstRibItem);
			else
				_cbConversionType.SelectedValue = null;
		}

		public ISceneCommand Save()
		{
			// A hidden panel writes nothing.
			if (!PanelIsVisible)
				return null;

			var changed = false;

			foreach (var ribItem in _editedRibItems)
			{
				// Index 0 maps to None and 1 to ToFresh; any other index, such as -1 for a blank
				// box, leaves the item untouched.
				switch (_cbConversionType.SelectedIndex)
				{
					case 0:
						// Counts as a change only when the item moves from ToFresh to None.
						changed |= FanProperties.AirflowConversion(ribItem) == AirflowConversions.ToFresh;
						FanProperties.SetAirflowConversion(ribItem, AirflowConversions.None);
						break;
					case 1:
						changed |= FanProperties.AirflowConversion(ribItem) == AirflowConversions.None;
						FanProperties.SetAirflowConversion(ribItem, AirflowConversions.ToFresh);
						break;
				}
			}

			// Example: one item at None with index 1 chosen sets changed, so airflow types are
			// recomputed and the scene is redrawn.
			if (changed)
			{
				new SetAirflowTypesTask().Run();
				IoC.Scene.Refresh();
			}

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get { return false; }
		}
	}
}
