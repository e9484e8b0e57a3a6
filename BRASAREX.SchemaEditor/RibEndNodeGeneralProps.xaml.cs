/*
 * Shows and edits the name and number shared by all selected rib end nodes in a properties panel.
 * Initialize collects every selected object that is an IRibEndNode, ignoring its own argument, and
 * fills each text box with the common value, or with "..." when the nodes disagree. Save reads the
 * boxes back and writes any field not left as "..." straight onto every collected node. It returns
 * null, so this panel produces no scene command. The node list is kept between the two calls, so
 * Save edits the nodes gathered by the latest Initialize.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Interaction logic for RibEndNodeGeneralProps.xaml
	/// </summary>
	internal partial class RibEndNodeGeneralProps : UserControl, IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Placeholder meaning the selected nodes hold different values; Save treats a field still
		/// equal to it as unchanged.
		/// </summary>
		private const string MultiValueStr = "...";

		private readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

		public RibEndNodeGeneralProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection impelementation

		public Guid Id => new Guid("270d8185-07f4-4553-b78d-55d3397445fb");
		public double OrderIndex => 0;

		public string DisplayName => IoC.LanguageIsEnglish ? "General Properties" : "Общие свойства";

		public Guid TabId => new Guid("fdc78b71-4dff-4efe-8e62-9a0b38c93e7f");
		public string TabDisplayName => IoC.LanguageIsEnglish ? "Parameters" : "Параметры";
		public double TabOrderIndex => 1;

		public System.Windows.FrameworkElement UI => this;

		public bool IsApplicable(IVisualObject visualObject) => visualObject is IRibEndNode;

		private IEnumerable<IRibEndNode> SelectedRibEndNodes => IoC.Scene.SelectedObjects
			.Where(IsApplicable)
			.OfType<IRibEndNode>();

		public void RegisterEventHandlers() { }

		public void Initialize(IVisualObject visualObject)
		{
			_editedNodes.Clear();
			// Clearing first keeps nodes from an earlier selection from being edited again.
			_editedNodes.AddRange(SelectedRibEndNodes);
			
			if (!_editedNodes.Any())
			{
				// With nothing selected the boxes keep whatever text they held before.
				return;
			}
			
			IRibEndNode firstNode = _editedNodes.First();

			// Example: names "A" and "B" with numbers "1" and "1" show "..." for the name and "1"
			// for the number.
			if (_editedNodes.All(node => node.Name == firstNode.Name))
			{
				_tbName.Text = firstNode.Name;
			}
			else if (_editedNodes.Count > 1)
			{
				_tbName.Text = MultiValueStr;
			}
			else
			{
				_tbName.Text = "";
			}

			if (_editedNodes.All(node => node.Number == firstNode.Number))
			{
				_tbNumber.Text = firstNode.Number;
			}
			else if (_editedNodes.Count > 1)
			{
				_tbNumber.Text = MultiValueStr;
			}
			else
			{
				_tbNumber.Text = "";
			}
		}

		public ISceneCommand Save()
		{
			if (!PanelIsVisible) return null;

			string name = _tbName.Text.Trim();
			string number = _tbNumber.Text.Trim();
			// Both fields untouched means nothing to write, so the loop is skipped.
			if (name == MultiValueStr && number == MultiValueStr)
			{
				return null;
			}

			for (int i = 0; i < _editedNodes.Count; i++)
			{
				IRibEndNode node = _editedNodes[i];

				// Each field is applied on its own: with the example above, typing "5" as the
				// number sets every number to "5" and keeps "A" and "B".
				if (name != MultiValueStr)
				{
					node.Name = name;
				}
				if (number != MultiValueStr)
				{
					node.Number = number;
				}
			}

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;

		#endregion
	}
}
