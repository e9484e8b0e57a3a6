/*
 * Adds a Borders panel to the Common tab of the object-properties UI for polygon nodes, so several
 * selected polygons can be edited at once. Initialize snapshots the applicable selected nodes and
 * shows each border setting either as a shared value or as a mixed marker. Save later writes back
 * only the settings that are not mixed, and only to that same snapshot, so Initialize must run
 * before Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	/// <summary>
	/// Interaction logic for PolygonBorderSection.xaml
	/// </summary>
	internal	partial	class	PolygonBorderSection	:	UserControl,	IVisualObjectPropertiesSection
	{
		public PolygonBorderSection()
		{
			InitializeComponent();
		}

		#region	IVisualObjectPropertiesSection implementation

		public	Guid	Id				=>	new	Guid("89de5936-7f13-4d1e-ada8-4104177ec6b2");
		
		public	double	OrderIndex		=>	2;
		
		public string	DisplayName		=>	IoC.LanguageIsEnglish	?	"Borders"	:	"Границы";
		
		public	Guid	TabId			=>	new	Guid("409c242f-a256-4a23-875d-f8d742bfb552");
		
		public string	TabDisplayName	=>	IoC.Language.Text(CommonUITextModule.CommonId);
		
		public	double	TabOrderIndex	=>	1;
		
		public FrameworkElement UI =>	this;

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Only nodes whose ItemCode matches the polygon item code qualify; any other visual
			// object yields false.
			return	visualObject	is	INode	&&	((INode)visualObject).ItemCode	==	Polygon.CodeValue;
		}

		private	IEnumerable<INode>	SelectedNodes
		{
			get
			{
				// Reads the scene's current selection rather than the object passed to Initialize,
				// so a multi-selection is edited as a group.
				return	IoC.Scene.SelectedObjects
				             .Where(IsApplicable).OfType<INode>();
			}
		}

		public void RegisterEventHandlers()
		{
		}

		private	readonly	List<INode>	_editedNodes	=	new List<INode>();
		
		public void Initialize(IVisualObject visualObject)
		{
			_editedNodes.Clear();
			_editedNodes.AddRange(SelectedNodes);
			if(!_editedNodes.Any())
				return;

			var firstNode	=	_editedNodes.First();
			// When the nodes disagree, the checkbox is set to null (indeterminate), and Save reads
			// that as leave unchanged.
			if(_editedNodes.All(n => PolygonProperties.BorderVisibility(n)	==	PolygonProperties.BorderVisibility(firstNode)))
			{
				_cbBorderIsVisible.IsChecked	=	PolygonProperties.BorderVisibility(firstNode);
			}
			else
			{
				_cbBorderIsVisible.IsChecked	=	null;
			}

			if(_editedNodes.All(n => PolygonProperties.BorderColor(n)	==	PolygonProperties.BorderColor(firstNode)))
			{
				_cpBorderColor.SelectedColor	=	PolygonProperties.BorderColor(firstNode);
			}
			else
			{
				// Transparent marks mixed colors, and Save skips the color write while the picker
				// still shows Transparent.
				_cpBorderColor.SelectedColor	=	Colors.Transparent;
			}

			// Thickness is compared in pixels with a 0.01 tolerance and then shown in millimetres;
			// a mixed value clears the box.
			if(_editedNodes.All(n => Math.Abs(PolygonProperties.BorderThickness(n) - PolygonProperties.BorderThickness(firstNode))	<	0.01))
			{
				_tbBorderThickness.SetSelectedValue(PolygonProperties.BorderThickness(firstNode).FromPixelToMm());
			}
			else
			{
				_tbBorderThickness.SetSelectedValue(null);
			}
		}

		public ISceneCommand Save()
		{
			for(var i = 0; i < _editedNodes.Count; i++)
			{
				var node	=	_editedNodes[i];
				
				if(_cbBorderIsVisible.IsChecked.HasValue)
				{
					PolygonProperties.SetBorderVisibility(node,	_cbBorderIsVisible.IsChecked	==	true);
				}

				if(_cpBorderColor.SelectedColor	!=	Colors.Transparent)
				{
					PolygonProperties.SetBorderColor(node, _cpBorderColor.SelectedColor);
				}

				_tbBorderThickness.ReadSelectedValueFromText();
				if(_tbBorderThickness.SelectedValue.HasValue	&&	_tbBorderThickness.SelectedValueIsValid())
				{
					PolygonProperties.SetBorderThickness(node, _tbBorderThickness.SelectedValue.Value.FromMmToPixel());
				}
			}

			// Properties are written straight to the nodes, and no scene command is returned.
			return	null;
		}

		public bool PanelIsVisible
		{
			get;
			set;
		}

		public bool IsResizable => false;

		#endregion
	}
}
