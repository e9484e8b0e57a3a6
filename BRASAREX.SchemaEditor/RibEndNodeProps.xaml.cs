/*
 * Shows and edits the elevation and the X and Y coordinates of the selected rib end nodes in a
 * properties panel. Initialize collects every selected IRibEndNode, ignoring its own argument. It
 * then sets up each box through UIControlHelpers.Configure with a selector that reads a node's
 * value. X and Y come from the geolocation service, which turns each node's screen location and
 * elevation into north and east coordinates. Save builds a RibNodeSaveCommand over the same nodes,
 * fills in the values read from the boxes, and returns it without running it. X, Y and Z give
 * direct access to the boxes' values.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Interaction logic for RibEndNodeProps.xaml
	/// </summary>
	internal partial class RibEndNodeProps : UserControl, IVisualObjectPropertiesSection
	{
		private readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

		#region Constructor

		public RibEndNodeProps()
		{
			InitializeComponent();
		}

		#endregion

		#region IVisualObjectPropertiesSection impelementation

		public Guid Id => new Guid("50269959-5db2-4969-a129-1291cf9d4798");
		public double OrderIndex => 0.5;
		public string DisplayName => IoC.LanguageIsEnglish ? "Physical Coordinates" : "Физические координаты";

		public Guid TabId => new Guid("fdc78b71-4dff-4efe-8e62-9a0b38c93e7f");
		public string TabDisplayName => IoC.LanguageIsEnglish ? "Parameters" : "Параметры";
		public double TabOrderIndex => 1;

		public FrameworkElement UI => this;

		public bool IsApplicable(IVisualObject visualObject) => visualObject is IRibEndNode;

		private IEnumerable<IRibEndNode> SelectedRibEndNodes => IoC.Scene.SelectedObjects
			.Where(IsApplicable)
			.OfType<IRibEndNode>();

		public void RegisterEventHandlers() { }

		public void Initialize(IVisualObject visualObject)
		{
			_editedNodes.Clear();
			// The list is kept so that Save targets the nodes gathered by the latest Initialize.
			_editedNodes.AddRange(SelectedRibEndNodes);

			if (!_editedNodes.Any())
			{
				return;
			}

			IRibEndNode firstNode = _editedNodes.First();

			// Taken once so that both coordinate selectors below use the same service instance.
			IGeolocationService service = IoC.Geolocation;

			UIControlHelpers.Configure(_tbElevation, ElevationQuantity.IdValue, _editedNodes,
				node => node.Elevation, 0.1);
			UIControlHelpers.Configure(_tbX, ElevationQuantity.IdValue, _editedNodes,
				node => service.NorthEast(node.Location, node.Elevation).X, 0.1);
			UIControlHelpers.Configure(_tbY, ElevationQuantity.IdValue, _editedNodes,
				node => service.NorthEast(node.Location, node.Elevation).Y, 0.1);
		}

		public ISceneCommand Save()
		{
			// A hidden panel returns no command, so values the user could not see are never
			// applied.
			if (!PanelIsVisible) return null;
			IRibNode[] nodes = _editedNodes.ToArray();

			RibNodeSaveCommand saveCommand = new RibNodeSaveCommand(nodes);
			for (int i = 0; i < _editedNodes.Count; i++)
			{
				IRibEndNode node = _editedNodes[i];

				// Each callback stores the value read from its box into the command; the command
				// then applies each one only if it is not null.
				UIControlHelpers.ReadValue(_tbElevation, ElevationQuantity.IdValue, false, elevation => saveCommand.Elevation = elevation);
				UIControlHelpers.ReadValue(_tbX, ElevationQuantity.IdValue, false, x => saveCommand.X = x);
				UIControlHelpers.ReadValue(_tbY, ElevationQuantity.IdValue, false, y => saveCommand.Y = y);
			}

			return saveCommand;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
		#endregion

		/// <summary>
		/// The boxes hold nullable values, so null stands for no value in the box.
		/// </summary>
		internal double? X { get => _tbX.SelectedValue; set =>  _tbX.SetSelectedValue(value); }
		internal double? Y { get => _tbY.SelectedValue; set => _tbY.SetSelectedValue(value); }
		internal double? Z { get => _tbElevation.SelectedValue; set => _tbElevation.SetSelectedValue(value); }
	}
}
