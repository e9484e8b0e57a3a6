/*
 * Provides a properties-panel section that edits the colour of station rib items, meaning items
 * whose ItemCode equals Station.CodeValue. Initialize snapshots the current matching selection and
 * loads the colour picker from it. Save later writes the picked colour to that same snapshot, so
 * Initialize must run before Save. Transparent serves as the "mixed or unchanged" marker in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal partial class StationProps : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Key into each station's CustomFields; Initialize compares the stored values under it
		/// across the selection.
		/// </summary>
		public const string ColorPropertyName = "metering_station_color";

		/// <summary>
		/// Filled by Initialize and read by Save; it holds the selection as it was when the panel
		/// was initialized.
		/// </summary>
		private readonly List<IRibItem> _editedStations = new List<IRibItem>();

		public StationProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection Members

		/// <summary>
		/// A new Guid is built on each read, but always from the same text, so the section keeps a
		/// fixed identity.
		/// </summary>
		public Guid Id
		{
			get { return new Guid("37e29cad-f5e6-4462-bdbc-7e6915f8e8dd"); }
		}

		public double OrderIndex { get { return 0.5; } }

		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					? "Display Settings"
					: "Отображение";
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

		public double TabOrderIndex { get { return 1; } }

		public System.Windows.FrameworkElement UI { get { return this; } }

		/// <summary>
		/// Anything that is not a rib item, or a rib item with a different code, is rejected.
		/// </summary>
		public bool IsApplicable(IVisualObject visualObject)
		{
			return visualObject is IRibItem && ((IRibItem)visualObject).ItemCode == Station.CodeValue;
		}

		private IEnumerable<IRibItem> SelectedStations
		{
			get
			{
				return IoC.Scene.SelectedObjects.OfType<IRibItem>()
					.Where(IsApplicable);
			}
		}

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// The argument is only null-checked; the stations edited are taken from the scene's
		/// current selection, not from visualObject.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			_editedStations.Clear();
			_editedStations.AddRange(SelectedStations);

			var firstStation = _editedStations.FirstOrDefault();
			// With no station selected, the list stays empty and the picker keeps whatever colour
			// it showed before.
			if (firstStation == null)
				return;

			// All stations must hold the same raw value under ColorPropertyName for one colour to
			// be shown. A differing value leaves Transparent in the picker, to mark a mixed
			// selection.
			if (_editedStations.All(s => s.CustomFields[ColorPropertyName] == firstStation.CustomFields[ColorPropertyName]))
			{
				_cpColor.SelectedColor = Station.StationColor(firstStation);
			}
			else
			{
				_cpColor.SelectedColor = System.Windows.Media.Colors.Transparent;
			}
		}

		public ISceneCommand Save()
		{
			for (var i = 0; i < _editedStations.Count; ++i)
			{
				var s = _editedStations[i];

				// Transparent is never written, so saving a mixed selection without picking a
				// colour leaves every station's own colour as it was.
				if (_cpColor.SelectedColor != System.Windows.Media.Colors.Transparent)
				{
					Station.SetStationColor(s, _cpColor.SelectedColor);
				}
			}

			// The colours are applied directly to the stations, and no scene command is returned.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get { return false; }
		}
		#endregion IVisualObjectPropertiesSection Members
	}
}
