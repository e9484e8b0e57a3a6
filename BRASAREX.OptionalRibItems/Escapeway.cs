/*
 * Provides a property-panel section that edits the orientation of selected escapeway rib items,
 * together with its localized label texts. Initialize copies the scene's current selection of
 * MineEscapeway and BlockEscapeway items and sets the two checkboxes from their shared
 * orientation. Save later writes the checked orientation back through RibItemProps. The
 * orientation is what the escapeway renderers read to decide whether to rotate. The checkbox
 * handlers keep the two boxes mutually exclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal enum Orientations
	{
		Horizontal = 0,
		Vertical = 1,
	}

	internal partial class EscapewayProps : UserControl, IVisualObjectPropertiesSection
	{
		public static readonly Guid IdValue = new Guid("d631a30c-e28a-4d31-b800-7770f9d22f73");

		public EscapewayProps()
		{
			InitializeComponent();
		}

		private readonly List<IRibItem> _editedItems = new List<IRibItem>();

		public Guid Id => IdValue;

		public double OrderIndex => 0;

		public string DisplayName => !IoC.LanguageIsEnglish ? "Эвакуационный выход" : "Escapeway";

		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

		public double TabOrderIndex => 1;

		public FrameworkElement UI => this;

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Objects that are not rib items, and rib items with any other template, give false.
			var template = (visualObject as IRibItem)?.Template;

			if (template is MineEscapeway)
				return true;
			if (template is BlockEscapeway)
				return true;

			return false;
		}

		private IEnumerable<IRibItem> SelectedSections => IoC.Scene.SelectedObjects
			.Where(o => IsApplicable(o))
			.OfType<IRibItem>();

		public void RegisterEventHandlers()
		{

		}

		public void Initialize(IVisualObject visualObject)
		{
			// This list is the only input Save uses. Save therefore applies to the items captured
			// by the most recent Initialize, not to the selection at save time.
			_editedItems.Clear();
			_editedItems.AddRange(SelectedSections);

			var firstItem = _editedItems.FirstOrDefault();
			if (firstItem == null)
			{
				// With no applicable selection, the checkboxes keep whatever state they last had.
				return;
			}
			
			_cbHorizontal.IsChecked = false;
			_cbVertical.IsChecked = false;
			
			// If the items have mixed orientations, both boxes are set to the indeterminate null
			// state.
			if (_editedItems.All(i => RibItemProps.Orientation(i) == RibItemProps.Orientation(firstItem)))
			{
				if (RibItemProps.Orientation(firstItem) == Orientations.Horizontal)
					_cbHorizontal.IsChecked = true;

				if (RibItemProps.Orientation(firstItem) == Orientations.Vertical)
					_cbVertical.IsChecked = true;
			}
			else
			{
				_cbHorizontal.IsChecked = null;
				_cbVertical.IsChecked = null;
			}
		}

		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedItems.Count; i++)
			{
				var ribItem = _editedItems[i];

				// If neither box is true, each item keeps its orientation. This happens in the
				// mixed null state or when the user has cleared both boxes.
				if (_cbHorizontal.IsChecked == true)
					RibItemProps.SetOrientation(ribItem, Orientations.Horizontal);

				if (_cbVertical.IsChecked == true)
					RibItemProps.SetOrientation(ribItem, Orientations.Vertical);
			}

			// No scene command is produced, because the orientation is written directly to each
			// item.
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable => false;

		private void CbHorizontalChecked(object sender, RoutedEventArgs e)
		{
			// Checking one box clears the other, so at most one of them is ever true.
			_cbVertical.IsChecked = false;
		}

		private void CbVerticalChecked(object sender, RoutedEventArgs e)
		{
			_cbHorizontal.IsChecked = false;
		}
	}

	class EscapewayPropsText : IUITextModule
	{
		public static Guid OrientationId = new Guid("58759d18-72c8-4717-b1cb-9fc6576fb9ed");
		public static Guid HorizontalId = new Guid("95fc2a92-c0f1-430e-ac6d-7ad48e9d1125");
		public static Guid VerticalId = new Guid("112ada9d-149e-468e-ac88-aa262d9d634d");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return OrientationId;
				yield return HorizontalId;
				yield return VerticalId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than English gets the Russian text.
			var english = languageId == EnglishUILanguage.IdValue;

			if (textId == OrientationId)
				return !english ? "Ориентация:" : "Orientation:";

			if (textId == HorizontalId)
				return !english ? "Горизонтальная" : "Horizontal";

			if (textId == VerticalId)
				return !english ? "Вертикальная" : "Vertical";

			// Text ids outside the three listed in TextIds give an empty string.
			return "";
		}
	}
}
