/*
 * Property panel that edits the background visibility, color and hatching of the polygon nodes
 * currently selected in the scene. RegisterEventHandlers fills the hatching combo from every
 * ISceneBrush in the container. Initialize copies the selected nodes' values into the controls,
 * and Save writes the controls back to each node. When several nodes are edited and they don't
 * share a value, the panel shows a mixed marker: an indeterminate check, a Transparent color or no
 * hatching selection. Save skips any value left at that marker, so each node keeps its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;

namespace BRASAREX.Polygon
{
	internal partial class PolygonBackgroundSection : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Captured by Initialize; Save writes to these nodes, not to whatever is selected when it
		/// runs.
		/// </summary>
		private readonly List<INode> _editedNodes = new List<INode>();
		/// <summary>
		/// Runs parallel to the hatching combo shifted by one: combo index 0 means no hatching, so
		/// _brushes[i] appears at index i+1.
		/// </summary>
		private readonly List<ISceneBrush> _brushes = new List<ISceneBrush>();


		public PolygonBackgroundSection()
		{
			InitializeComponent();
		}


		public Guid Id
		{
			get { return new Guid("3e7be787-6182-43d4-a9a7-33fcce1b7c35"); }
		}

		public double OrderIndex
		{
			get { return 1; }
		}

		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Background" : "Фон"; }
		}

		public Guid TabId
		{
			get { return new Guid("409c242f-a256-4a23-875d-f8d742bfb552"); }
		}

		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public double TabOrderIndex
		{
			get { return 1; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			return visualObject is INode && ((INode) visualObject).ItemCode == Polygon.CodeValue;
		}

		private IEnumerable<INode> SelectedNodes
		{
			get { return IoC.Scene.SelectedObjects.Where(n => IsApplicable(n)).OfType<INode>(); }
		}


		private void SelectHatching(Guid? hatchingId)
		{
			if (hatchingId == null)
			{
				_cbBackgroundHatching.SelectedIndex = 0;
				return;
			}

			// An id that matches no loaded brush leaves the combo selection unchanged.
			ISceneBrush hatching = _brushes.SingleOrDefault(b => b.Id == hatchingId);
			if (hatching != null)
				_cbBackgroundHatching.SelectedIndex = _brushes.IndexOf(hatching) + 1;
		}


		public void RegisterEventHandlers()
		{
			PopulateBrushes();
		}

		public void Initialize(IVisualObject visualObject)
		{
			// The visualObject argument is not used; every applicable selected node is edited
			// together.
			_editedNodes.Clear();
			_editedNodes.AddRange(SelectedNodes);

			if (!_editedNodes.Any())
				return;

			INode firstNode = _editedNodes.First();
			if (_editedNodes.Count == 1)
			{
				_cbBackgroundIsVisible.IsChecked = firstNode.BackgroundVisibility();
				_cpBackgroundColor.SelectedColor = firstNode.BackgroundColor();
				SelectHatching(firstNode.HatchingId());
			}
			else
			{
				if (_editedNodes.All(n => n.BackgroundVisibility() == firstNode.BackgroundVisibility()))
					_cbBackgroundIsVisible.IsChecked = firstNode.BackgroundVisibility();
				else
					_cbBackgroundIsVisible.IsChecked = null;

				// Transparent doubles as the mixed marker here, and Save treats it as no change.
				if (_editedNodes.All(n => n.BackgroundColor() == firstNode.BackgroundColor()))
					_cpBackgroundColor.SelectedColor = firstNode.BackgroundColor();
				else
					_cpBackgroundColor.SelectedColor = Colors.Transparent;

				if (_editedNodes.All(n => n.HatchingId() == firstNode.HatchingId()))
					SelectHatching(firstNode.HatchingId());
				else
					_cbBackgroundHatching.SelectedIndex = -1;
			}
		}

		private void PopulateBrushes()
		{
			_brushes.Clear();

			foreach (ISceneBrush brushDesc in IoC.Default.GetAll<ISceneBrush>())
			{
				_brushes.Add(brushDesc);

				// Each combo entry previews the brush drawn in black on a 90 by 30 rectangle.
				Rectangle hatching = new Rectangle
				                     {
				                     	Margin = new Thickness(1),
				                     	Width = 90,
				                     	Height = 30,
				                     	Fill = brushDesc.CreateBrush(Colors.Black)
				                     };
				_cbBackgroundHatching.Items.Add(hatching);
			}
		}


		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedNodes.Count; i++)
			{
				INode node = _editedNodes[i];
				// A null check state (mixed visibility) leaves each node's visibility as it is.
				if (_cbBackgroundIsVisible.IsChecked != null)
					node.SetBackgroundVisibility(_cbBackgroundIsVisible.IsChecked == true);
				// A Transparent selection is never written, so Transparent cannot be set as a
				// background color from this panel.
				if (_cpBackgroundColor.SelectedColor != Colors.Transparent)
				{
					Color c = _cpBackgroundColor.SelectedColor;
					node.SetBackgroundColor(c);
				}
				// Index -1 (mixed hatchings) matches neither branch, so each node keeps its
				// hatching.
				if (_cbBackgroundHatching.SelectedIndex == 0)
					node.SetHatchingId(null);
				else if (_cbBackgroundHatching.SelectedIndex > 0)
					node.SetHatchingId(_brushes[_cbBackgroundHatching.SelectedIndex - 1].Id);
			}
			// The changes are applied directly to the nodes' fields, and no scene command is
			// returned.
			return null;
		}


		public bool PanelIsVisible
		{
			get; set;
		}

		public bool IsResizable
		{
			get { return false; }
		}
	}
}
