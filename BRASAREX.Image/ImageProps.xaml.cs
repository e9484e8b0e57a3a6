/*
 * Supplies the image section of the properties panel for image nodes only. When initialized, it
 * binds a view model over every selected image node. On save it pushes the width and height text
 * box contents into their bound values and returns no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	partial class ImageProps : UserControl, IVisualObjectPropertiesSection
	{
		readonly List<INode> _editedNodes = new List<INode>();

		public ImageProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection Members

		public Guid Id
		{
			get { return new Guid("3c62b652-0d51-42b2-a2b7-c29837965cd2"); }
		}

		public double OrderIndex
		{
			get { return 1; }
		}

		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Image" : "Изображение"; }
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
			// Image nodes are recognised by item code, not by template type.
			return visualObject is INode && ((INode) visualObject).ItemCode == VisualImage.CodeValue;
		}

		IEnumerable<INode> SelectedNodes
		{
			get {
				return
					from vo in IoC.Scene.SelectedObjects
					where IsApplicable(vo)
					select (INode) vo;
			}
		}

		public void RegisterEventHandlers() {}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			// The argument is only null-checked. The view model covers the whole current selection
			// filtered by IsApplicable, so several images are edited together.
			DataContext = new ImagePropsVM(SelectedNodes.ToArray());
		}

		public ISceneCommand Save()
		{
			_tbWidth.ReadSelectedValueFromText();
			_tbHeight.ReadSelectedValueFromText();
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable {
			get { return false; }
		}

		#endregion
	}
}
