/*
 * Property panel section that edits the text and appearance settings of all selected notes at
 * once, using the NoteProperties accessors. Initialize takes a snapshot of the applicable
 * selection into _editedNodes and fills each control with the value the notes share. When the
 * notes differ, it fills the control with a "mixed" marker instead: empty text, null or
 * Transparent. Save later walks the same list and writes only controls that do not hold their
 * marker, so a mixed setting the user leaves alone keeps each note's own value. TextChanged
 * applies text edits live between those two calls. NoteTextPropsText supplies the localized labels
 * for this panel's extra fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Note
{
	internal partial class NoteTextProps : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Holds the notes captured by Initialize. Save and TextChanged work on this list rather
		/// than on the current selection, so Initialize must run first.
		/// </summary>
		private readonly List<INode> _editedNodes = new List<INode>();

		public NoteTextProps()
		{
			InitializeComponent();
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable
		{
			get
			{
				return true;
			}
		}

		public Guid Id
		{
			get { return new Guid("63bcbefd-5b52-46ca-9561-e3546d365a2d"); }
		}

		public double OrderIndex
		{
			get { return 1; }
		}

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Text";
				}
				else
				{
					return "Текст";
				}
			}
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
			// Only nodes whose ItemCode matches the note code count, so other selected objects are
			// filtered out.
			return visualObject is INode && ((INode)visualObject).ItemCode == Note.CodeValue;
		}
		
		private IEnumerable<INode> SelectedNodes
		{
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<INode>(); }
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			_editedNodes.Clear();
			// The visualObject argument is not used; the whole applicable selection is edited.
			_editedNodes.AddRange(SelectedNodes);

			// With nothing selected, the controls keep their previous contents.
			if (!_editedNodes.Any())
			{
				return;
			}

			INode firstNode = _editedNodes.First();

			if (_editedNodes.All(n => NoteProperties.Text(n) == NoteProperties.Text(firstNode)))
			{
				_tbText.Text = NoteProperties.Text(firstNode);
			}
			else
			{
				_tbText.Text = "";
			}

			// Font sizes are stored in pixels and shown in millimetres. Sizes within 0.01 px of
			// each other count as equal, which absorbs floating-point drift.
			if (_editedNodes.All(n => Math.Abs(NoteProperties.FontSize(n) - NoteProperties.FontSize(firstNode)) < 0.01))
			{
				_fontPanel.TextFontSize = Conversions.FromPixelToMm(NoteProperties.FontSize(firstNode));
			}
			else
			{
				_fontPanel.TextFontSize = null;
			}
			
			if (_editedNodes.All(n => NoteProperties.FontFamily(n) == NoteProperties.FontFamily(firstNode)))
			{
				_fontPanel.TextFontFamily = NoteProperties.FontFamily(firstNode);
			}
			else
			{
				_fontPanel.TextFontFamily = "";
			}

			if (_editedNodes.All(n => NoteProperties.Foreground(n) == NoteProperties.Foreground(firstNode)))
			{
				_fontPanel.TextColor = NoteProperties.Foreground(firstNode);
			}
			else
			{
				_fontPanel.TextColor = System.Windows.Media.Colors.Transparent;
			}
			
			// Widths are compared after truncation to int, so 120.3 and 120.8 count as equal and
			// the first note's value is shown. A note without a limit yields null, which matches
			// only other nulls.
			if (_editedNodes.All(n => (int?)NoteProperties.MaxLength(n) == (int?)NoteProperties.MaxLength(firstNode)))
			{
				if (NoteProperties.MaxLength(firstNode) != null)
				{
					_tbMaxLength.SetSelectedValue(Conversions.FromPixelToMm(NoteProperties.MaxLength(firstNode).Value));
				}
				else
				{
					_tbMaxLength.SetSelectedValue(null);
				}
			}
			else
			{
				_tbMaxLength.SetSelectedValue(null);
			}
			
			if (_editedNodes.All(n => NoteProperties.HasBoldFont(n) == NoteProperties.HasBoldFont(firstNode)))
			{
				_fontPanel.TextIsBold = NoteProperties.HasBoldFont(firstNode);
			}
			else
			{
				_fontPanel.TextIsBold = null;
			}

			if (_editedNodes.All(n => NoteProperties.HasItalicFont(n) == NoteProperties.HasItalicFont(firstNode)))
			{
				_fontPanel.TextIsItalic = NoteProperties.HasItalicFont(firstNode);
			}
			else
			{
				_fontPanel.TextIsItalic = null;
			}

			if (_editedNodes.All(n => NoteProperties.HasBorder(n) == NoteProperties.HasBorder(firstNode)))
			{
				_cbHasBorder.IsChecked = NoteProperties.HasBorder(firstNode);
			}
			else
			{
				_cbHasBorder.IsChecked = null;
			}

			if (_editedNodes.All(n => NoteProperties.RefMarkColor(n) == NoteProperties.RefMarkColor(firstNode)))
			{
				_cpRefLineColor.SelectedColor = NoteProperties.RefMarkColor(firstNode);
			}
			else
			{
				_cpRefLineColor.SelectedColor = System.Windows.Media.Colors.Transparent;
			}

			if (_editedNodes.All(n => NoteProperties.HasBackground(n) == NoteProperties.HasBackground(firstNode)))
			{
				_cbHasBackground.IsChecked = NoteProperties.HasBackground(firstNode);
			}
			else
			{
				_cbHasBackground.IsChecked = null;
			}

			if (_editedNodes.All(n => NoteProperties.Background(n) == NoteProperties.Background(firstNode)))
			{
				_cpBackgroundColor.SelectedColor = NoteProperties.Background(firstNode);
			}
			else
			{
				_cpBackgroundColor.SelectedColor = System.Windows.Media.Colors.Transparent;
			}

			// Called directly with null arguments so that the background color controls match the
			// checkbox state just loaded.
			CbHasBackgroundChecked(this, null);
		}

		public ISceneCommand Save()
		{
			// Each control is written only when it holds a concrete value, never when it holds its
			// mixed marker.
			for (int i = 0; i < _editedNodes.Count; i++)
			{
				INode n = _editedNodes[i];

				// Text
				if (!string.IsNullOrWhiteSpace(_tbText.Text))
				{
					// Whitespace-only text is skipped. This also covers the empty marker used for
					// mixed text.
					NoteProperties.SetText(n, _tbText.Text);
				}

				// FontFamily
				if (!string.IsNullOrWhiteSpace(_fontPanel.TextFontFamily))
				{
					NoteProperties.SetFontFamily(n, _fontPanel.TextFontFamily);
				}

				// FontSize
				if (_fontPanel.TextFontSize != null)
				{
					NoteProperties.SetFontSize(n,
						Conversions.FromMmToPixel(_fontPanel.TextFontSize.Value));
				}

				// Color
				if (_fontPanel.TextColor != System.Windows.Media.Colors.Transparent)
				{
					NoteProperties.SetForeground(n, _fontPanel.TextColor);
				}

				// MaxLength
				_tbMaxLength.ReadSelectedValueFromText();
				
				// An empty or invalid width clears the limit only when a single note is edited.
				// With several notes it is treated as mixed, and each note keeps its own width.
				if (_tbMaxLength.SelectedValue != null && _tbMaxLength.SelectedValueIsValid())
				{
					// The width is entered in millimetres and converted to pixels; SetMaxLength
					// then raises anything below its minimum.
					NoteProperties.SetMaxLength(n,
						Conversions.FromMmToPixel(_tbMaxLength.SelectedValue.Value));
				}
				else if(_editedNodes.Count == 1)
				{
					NoteProperties.SetMaxLength(n, null);
				}
				
				// IsBold
				if (_fontPanel.TextIsBold != null)
				{
					NoteProperties.SetHasBoldFont(n, _fontPanel.TextIsBold == true);
				}

				// IsItalic
				if (_fontPanel.TextIsItalic != null)
				{
					NoteProperties.SetHasItalicFont(n, _fontPanel.TextIsItalic == true);
				}

				// Borders
				if (_cbHasBorder.IsChecked != null)
				{
					NoteProperties.SetHasBorder(n, _cbHasBorder.IsChecked == true);
				}

				// Ref mark color
				if (_cpRefLineColor.SelectedColor != System.Windows.Media.Colors.Transparent)
				{
					NoteProperties.SetRefMarkColor(n, _cpRefLineColor.SelectedColor);
				}

				// Has background
				if (_cbHasBackground.IsChecked != null)
				{
					NoteProperties.SetHasBackground(n, _cbHasBackground.IsChecked == true);
				}

				// Background color
				if (_cpBackgroundColor.SelectedColor != System.Windows.Media.Colors.Transparent)
				{
					NoteProperties.SetBackground(n, _cpBackgroundColor.SelectedColor);
				}
			}

			// No scene command is returned; the notes' fields have already been set directly.
			return null;
		}

		private void TextChanged(object sender, TextChangedEventArgs e)
		{
			for (int i = 0; i < _editedNodes.Count; i++)
			{
				INode n = _editedNodes[i];

				// Whitespace input is not written, but the note is still re-rendered.
				if (!string.IsNullOrWhiteSpace(_tbText.Text))
				{
					NoteProperties.SetText(n, _tbText.Text);
				}

				// Redraws each note so that typed text shows at once, before Save runs.
				n.Render(false);
			}
		}
		
		private void CbHasBackgroundChecked(object sender, RoutedEventArgs e)
		{
			// A null (mixed) state hides the color picker and its label, just as an unchecked box
			// does.
			Visibility visibility = _cbHasBackground.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
			_cpBackgroundColor.Visibility = visibility;
			_tBackgroundColor.Visibility = visibility;
		}
	}
	/// <summary>
	/// Supplies labels for the five text ids it lists: English strings when the requested language
	/// is EnglishUILanguage, and the Russian strings for any other language.
	/// </summary>
	internal class NoteTextPropsText : IUITextModule
	{
		public static readonly Guid ReferenceLineColorId = new Guid("0e764c25-37af-4832-a703-3ea9649c92a0");
		public static readonly Guid MaxWidthId = new Guid("1fa26f16-a9f2-4779-be67-14d76327f3c5");
		public static readonly Guid BordersId = new Guid("3bbd4c32-0c17-478e-8ad8-b6f51ed90eea");
		public static readonly Guid HasBackgroundId = new Guid("d2fa7905-2163-4aa0-986b-d3e2083b395d");
		public static readonly Guid BackgroundColorId = new Guid("66f01c07-8aec-4bc7-9570-93a620c73a1a");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ReferenceLineColorId;
				yield return MaxWidthId;
				yield return BordersId;
				yield return HasBackgroundId;
				yield return BackgroundColorId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool en = languageId == EnglishUILanguage.IdValue;

			if (textId == ReferenceLineColorId)
			{
				return en ? "Ref line color:" : "Цвет линий:";
			}

			if (textId == MaxWidthId)
			{
				return en ? "Max width:" : "Макс. ширина:";
			}

			if (textId == BordersId)
			{
				return en ? "Borders:" : "Рамка:";
			}

			if (textId == HasBackgroundId)
			{
				return en ? "Background:" : "Фон:";
			}

			if (textId == BackgroundColorId)
			{
				return en ? "Color:" : "Цвет фона:";
			}

			// An unknown id yields an empty string.
			return "";
		}
	}
}
