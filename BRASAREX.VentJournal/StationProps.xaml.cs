/*
 * Builds the general-properties panel section for rib items whose template code is StationCode,
 * editing station number and location. Initialize copies the selected stations into
 * _editedRibItems and fills both text boxes, using MultiValueStr where the stations differ. Edits
 * are applied when a text box loses focus rather than in Save, and each apply raises
 * UpdateStationsEvent so other views can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
	internal partial class StationProps : IVisualObjectPropertiesSection
	{
		#region Static/Constants

		/// <summary>
		/// Shell event raised after any number or location edit.
		/// </summary>
		public static readonly Guid UpdateStationsEventId = new Guid("7e4bb342-f487-4417-b391-00611bdea6f9");
		/// <summary>
		/// Placeholder shown when selected stations hold different values; text equal to it is
		/// never saved.
		/// </summary>
		public const string MultiValueStr = "...";
		public const int StationCode = 20;

		#endregion

		#region Fields
		
		private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

		#endregion

		#region .ctor

		public StationProps()
		{
			InitializeComponent();
		}

		#endregion

		#region IVisualObjectPropertiesSection

		public Guid Id
		{
			get
			{
				return new Guid("ca7bc396-78fc-42c5-a7da-940640427504");
			}
		}

		public double OrderIndex
		{
			get
			{
				return 0;
			}
		}

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
					return "General Properties";
				return "Общие свойства";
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

			// Only templates with code 20 count as stations.
			return ribItem.Template.Code == StationCode;
		}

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
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			_editedRibItems.Clear();
			// Stations are taken from the scene selection, not from the argument.
			_editedRibItems.AddRange(SelectedRibItems);
			if (!_editedRibItems.Any())
				return;

			var firstStation = _editedRibItems.First();

			// StationNumber
			if (_editedRibItems.All(s => RibItemsProps.StationNumber(s) == RibItemsProps.StationNumber(firstStation)))
			{
				_tbNumber.Text = RibItemsProps.StationNumber(firstStation);
			}
			else
			{
				// For stations numbered "1" and "2" the box shows "...".
				_tbNumber.Text = MultiValueStr;
			}

			// StationLocation
			if (_editedRibItems.All(s => RibItemsProps.StationLocation(s) == RibItemsProps.StationLocation(firstStation)))
			{
				_tbLocation.Text = RibItemsProps.StationLocation(firstStation);
			}
			else
			{
				_tbLocation.Text = MultiValueStr;
			}
		}

		/// <summary>
		/// Nothing is left to apply here, since the lost-focus handlers already wrote the values.
		/// </summary>
		public ISceneCommand Save()
		{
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

		private void TbNameLostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			foreach (var ribItem in _editedRibItems)
			{
				// Leaves the differing values untouched while the placeholder is still shown.
				if (_tbNumber.Text != MultiValueStr)
					RibItemsProps.SetStationNumber(ribItem, _tbNumber.Text.Trim());
			}
			// Raised even when nothing was written, e.g. with the placeholder still shown.
			IoC.Shell.RaiseShellEvent(UpdateStationsEventId);
		}

		private void TbLocationLostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			foreach (var ribItem in _editedRibItems)
			{
				if (_tbLocation.Text != MultiValueStr)
					RibItemsProps.SetStationLocation(ribItem, _tbLocation.Text.Trim());
			}
			// Raised after the loop, so listeners see every station already updated.
			IoC.Shell.RaiseShellEvent(UpdateStationsEventId);
		}

		#endregion
	}
}
