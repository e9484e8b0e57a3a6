/*
 * Adds the note node type: text drawn from its parent node's NoteProperties, with an optional wrap
 * width. A movement handler lets the user drag a dot at the text border's top-right corner to set
 * that width. A display mode switches note visibility, and NoteOptions supplies default styling
 * through whatever IOptions service the container holds. The handler's IsApplicable stores the hit
 * node, and the later Move, MoveNext, Stop and Restore calls act on that stored node.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Note
{
#region Movement handlers

	/// <summary>
	/// Drags the wrap-width dot of a note; each drag uses its own instance from CreateNew.
	/// </summary>
	class NoteMaxLengthPointMovementHandler : IVisualObjectMovementHandler
	{
		public double Priority => 10;

		INode _node;
		Point _initialLocation;

		public bool IsApplicable(IVisualObject visualObject, Point currentPosition)
		{
			// As a side effect, this stores the node for the later movement calls, even when the
			// result is false.
			_node = visualObject as INode;
			if (_node == null)
				return false;
			if (_node.ItemCode != Note.CodeValue)
				return false;
			return Note.IsMaxLengthPointLocation(_node, currentPosition);
		}

		void SetNoteMaxLength(INode node, Point maxLengthPointAbsolutePosition)
		{
			// The node-relative X becomes the max length. For example, releasing at relative (150,
			// 12) sets a wrap width of 150, and the border then becomes 156 wide.
			Point p = node.RelativeLocation(maxLengthPointAbsolutePosition);
			NoteProperties.SetMaxLength(node, p.X);
		}

		public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");
			if (_node == null)
				return false;

			// Recovers the position before this step. For example, newPosition (200, 50) minus
			// vector (20, 0) gives (180, 50), which Restore uses to undo the drag.
			_initialLocation = newPosition - vector;
			SetNoteMaxLength(_node, newPosition);
			return true;
		}

		public void MoveNext(Vector vector, Point newPosition)
		{
			if (_node == null)
				return;
			SetNoteMaxLength(_node, newPosition);
		}

		public void Stop()
		{
			if (_node == null)
				return;
			// The scene is told about the change once, when the drag ends; MoveNext only updates
			// the property.
			IoC.Scene.RaiseVisualObjectChanged(_node);
		}

		public void Restore()
		{
			if (_node == null)
				return;
			SetNoteMaxLength(_node, _initialLocation);
		}

		public IVisualObjectMovementHandler CreateNew()
		{
			return new NoteMaxLengthPointMovementHandler();
		}
	}

#endregion

	class DisplayNoteMode : NodesDisplayMode
	{
		/// <summary>
		/// `new` hides the base class's identifiers so this mode reports its own.
		/// </summary>
		public static readonly new Guid ModeId = new Guid("781504ae-17db-430c-90e4-23479ffc30e4");
		public static readonly new Guid ModeExclusiveTokenId = new Guid("bece02bc-c255-498c-9f13-2a654ae34d6e");

		public override bool IsEnabledByDefault => true;

		public override Guid Id => ModeId;
		public override string DisplayName => IoC.LanguageIsEnglish ? "Notes" : "Надписи";
		public override string Description => IoC.LanguageIsEnglish ? "Displays all notes." : "Включение или отключение отображения надписей.";
		public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);
		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}

	class Note : NodeTemplateBase
	{
		static DrawingImage _icon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/inscription_32.xaml");

		/// <summary>
		/// Used to recognise note nodes in IsApplicable and to build the add-note shortcut.
		/// </summary>
		public const int CodeValue = 1004;

		/// <summary>
		/// These bounds limit Enlarge and Reduce.
		/// </summary>
		public static readonly double MinFontSizeInPixels = Conversions.FromMmToPixel(1.5);
		public static readonly double MaxFontSizeInPixels = Conversions.FromMmToPixel(500.0);
		public const double AttachedObjectScale = 0.5; 
		public static readonly Guid NoteModeId = DisplayNoteMode.ModeId;
		
		public static readonly Point RotationPointValue = new Point(0, -30);

		/// <summary>
		/// Same value as the dot radius and hit distance written as literals in RenderText and
		/// IsMaxLengthPointLocation.
		/// </summary>
		public const double MaxTextLengthPointRadius = 3.0;

		Typeface Font { get; set; }

		FormattedText _formattedText;
		
		static Note()
		{
			var rc = IoC.RenderCache;
		}

		Brush TextBrush()
		{
			return RenderCache.SolidColorBrush(NoteProperties.Foreground(ParentNode), ParentNode.VisualOpacity);
		}

		/// <summary>
		/// Returns early without a parent node or a render cache, so _formattedText can stay null
		/// until both exist.
		/// </summary>
		void RefreshFont()
		{
			var node = ParentNode;
			if (node == null || RenderCache == null)
				return;

			Font = RenderCache.Typeface(NoteProperties.FontFamily(node), NoteProperties.HasItalicFont(node), NoteProperties.HasBoldFont(node));

			var maxLength = NoteProperties.MaxLength(node);
			// The width passed is the max length, or 0 when none is set. Height is unbounded and
			// alignment is left.
			_formattedText = RenderCache.FormattedText(NoteProperties.Text(node), Font, NoteProperties.FontSize(node), TextBrush(),
				maxLength.HasValue ? maxLength.Value : 0, Double.MaxValue, TextAlignment.Left);
		}

		public override int Code => CodeValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Note" : "Надпись";
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
					return
						"A note can display a multi-line formatted text as well as reference lines pointing to certain schema locations. " +
							"Click at a place where the top-left corner of the text should be in order to add a new note.";
				else
					return
						"Надписи могут содержать многострочные тексты с различным форматированием, а также " +
							"метки-выноски для указания объектов, к которым эти надписи относятся. Для добавления надписи щелкните в том " +
							"месте, где будет находиться ее левый верхний угол.";
			}
		}

		public override Guid? DisplayModeId => NoteModeId;
		public override Point? RotationPoint => RotationPointValue;
		public override ImageSource Icon => _icon;

		public override Rect Perimeter()
		{
			// Without a render cache, a fixed 100 by 20 placeholder is returned.
			if (RenderCache == null)
				return new Rect(0, 0, 100, 20);
			// The text is built lazily here because TextBorderRect reads _formattedText.
			if (_formattedText == null)
				RefreshFont();
			return TextBorderRect();
		}

		public override bool RefLinesAreDrawnFromCenter => false;

		public override Color RefLinesColor
		{
			get
			{
				if (ParentNode == null)
					return Colors.Black;
				return NoteProperties.RefMarkColor(ParentNode);
			}
		}

		public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(NoteModeId);

		public override void OnRender(DrawingContext drawingContext)
		{
			if (ParentNode == null)
				return;
			if (!IsVisible)
				return;
			RenderText(drawingContext);
		}

		public static bool IsMaxLengthPointLocation(INode node, Point mouseAbsoluteLocation)
		{
			var template = node.Template as Note;
			if (template == null)
				return false;

			if (NoteProperties.MaxLength(node) == null)
				return false;

			Point mouseRelativeLocation = node.RelativeLocation(mouseAbsoluteLocation);
			// Uses the template's own cached text layout, so the hit area matches the last
			// measured text.
			Rect borderRect = template.TextBorderRect();

			// A hit means within 3 units of the border's top-right corner, in the node's own
			// coordinates.
			return mouseRelativeLocation.DistanceIsLessThan(borderRect.TopRight, 3.0);
		}

		void RenderText(DrawingContext ctx)
		{
			if (ctx == null) 
				throw new ArgumentNullException("ctx");

			var inodeForDraw = ParentNode;
			// The text is rebuilt on every draw, so edits to text or font show up at once.
			RefreshFont();
			Pen borderPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 1);
			Rect border = TextBorderRect();

			if (NoteProperties.HasBackground(inodeForDraw))
			{
				ctx.DrawRectangle(
					RenderCache.SolidColorBrush(NoteProperties.Background(inodeForDraw), 1), 
					null, border);
			}
			
			if (NoteProperties.HasBorder(inodeForDraw))
			{
				ctx.DrawRectangle(null, borderPen, border);
			}

			if (inodeForDraw.IsSelected)
			{
				// Layers are drawn in this order: background, border, selection tint and then the
				// wrap-width dot. The text is drawn last so it stays on top.
				ctx.DrawRectangle(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, border);

				if (NoteProperties.MaxLength(inodeForDraw) != null)
				{
					ctx.DrawEllipse(RenderCache.SolidColorBrush(
						StandardColors.DesignerBlue, 1), null, border.TopRight, 3.0, 3.0);
				}
			}

			var geometryOfText = RenderCache.FormattedTextGeometry(_formattedText, new Point(0, 0));
			ctx.DrawGeometry(TextBrush(), null, geometryOfText);
		}
		
		Rect TextBorderRect()
		{
			var maxLength = NoteProperties.MaxLength(ParentNode);
			// Adds 3 units of padding on each side. For example, text 120 by 40 gives Rect(-3, -3,
			// 126, 46); with a max length of 200, the width becomes 206 instead.
			return maxLength == null
				? new Rect(-3, -3, _formattedText.Width + 6, _formattedText.Height + 6)
				: new Rect(-3, -3, maxLength.Value + 6, _formattedText.Height + 6);
		}

		public override INodeTemplate Copy()
		{
			return new Note();
		}

		public override double OrderIndex => 2;
		
		public override String NodeInfo()
		{
			// Newlines become spaces so the text fits on a single line.
			return ParentNode == null ? String.Empty : (NoteProperties.Text(ParentNode) ?? "").Replace('\n', ' ');
		}

		public override String SearchableText()
		{
			// Gives null without a parent node, but an empty string when the node has no text.
			return ParentNode == null ? null : NoteProperties.Text(ParentNode) ?? "";
		}

		public override Boolean Enlarge()
		{
			if (ParentNode == null)
				return false;
			
			var currentSize = NoteProperties.FontSize(ParentNode);
			// Grows by 5% and passes the result through RoundPixelsToMms with 1 digit.
			var temp = currentSize * 1.05;

			if (temp > MinFontSizeInPixels)
				temp = Conversions.RoundPixelsToMms(temp, 1);
			else
				temp = currentSize + Conversions.FromMmToPixel(0.1);

			// Sizes above the maximum are refused and the size is left as it was.
			if (temp > MaxFontSizeInPixels) 
				return false;
			
			NoteProperties.SetFontSize(ParentNode, temp);
			return true;
		}

		public override Boolean Reduce()
		{
			if (ParentNode == null)
				return false;
			
			var currentSize = NoteProperties.FontSize(ParentNode);
			var temp = currentSize / 1.05;
			// A result below the minimum is refused and the font size stays unchanged.
			temp = Conversions.RoundPixelsToMms(temp, 1);
			
			if (temp < MinFontSizeInPixels)
				return false;
			
			NoteProperties.SetFontSize(ParentNode, temp);
			return true;
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// Pressing T twice adds a note.
			yield return new KeyboardShortcut {
				ShellCommandId = AddNodeShellCommand.CommandId(Code),
				FirstKey = Key.T,
				SecondKey = Key.T
			};
		}

		public override void SetDefaultProperties()
		{
			if (ParentNode == null)
				return;

			// No max length is set here, so a new note has no wrap width and no drag dot.
			var o = NoteOptions.Default;
			NoteProperties.SetFontFamily(ParentNode, o.DefaultFontFamily);
			NoteProperties.SetFontSize(ParentNode, o.DefaultFontSize);
			NoteProperties.SetHasBoldFont(ParentNode, o.DefaultFontIsBold);
			NoteProperties.SetHasItalicFont(ParentNode, o.DefaultFontIsItalic);
			NoteProperties.SetForeground(ParentNode, o.DefaultFontColor);
			NoteProperties.SetHasBackground(ParentNode, o.DefaultHasBackground);
			NoteProperties.SetBackground(ParentNode, o.DefaultBackgroundColor);
		}
	}

	class NoteOptions : IOptions
	{
		/// <summary>
		/// The constructor is private, so this shared instance is the only one.
		/// </summary>
		public static readonly NoteOptions Default = new NoteOptions();

		NoteOptions()
		{
		}

		public String LoadOption(String optionName)
		{
			if (optionName == null) 
				throw new ArgumentNullException("optionName");

			// The service is looked up on every call. Without one, loads return null and the
			// getters fall back to their built-in defaults; sets and saves do nothing.
			var s = IoC.Default.TryGet<IOptions>();
			return s == null ? null : s.LoadOption(optionName);
		}

		public void SetOption(string optionName, string optionValue)
		{
			if (optionName == null) 
				throw new ArgumentNullException("optionName");
			
			var s = IoC.Default.TryGet<IOptions>();
			if (s != null)
				s.SetOption(optionName, optionValue);
		}
		
		public void Save()
		{
			var settingsService = IoC.Default.TryGet<IOptions>();
			if (settingsService != null)
				settingsService.Save();
		}

		public String DefaultFontFamily
		{
			// Falls back to this family when nothing is stored.
			get { return LoadOption("Note.DefaultFontFamily") ?? "GOST type A"; }
			set { SetOption("Note.DefaultFontFamily", value); }
		}

		public Color DefaultFontColor
		{
			// A missing value falls back to opaque black.
			get { return ColorExtensions.FromArgb(Int32.Parse(LoadOption("Note.DefaultFontColor") ?? Colors.Black.ToArgb().ToString(CultureInfo.InvariantCulture)));  }
			// Colours are stored as ARGB integers in invariant-culture text.
			set { SetOption("Note.DefaultFontColor", value.ToArgb().ToString(CultureInfo.InvariantCulture)); }
		}

		public Boolean DefaultFontIsBold
		{
			// Boolean.Parse throws on stored text it does not recognise.
			get { return Boolean.Parse(LoadOption("Note.DefaultFontIsBold") ?? "False"); }
			set { SetOption("Note.DefaultFontIsBold", value.ToString()); }
		}

		public Boolean DefaultFontIsItalic
		{
			get { return Boolean.Parse(LoadOption("Note.DefaultFontIsItalic") ?? "False"); }
			set { SetOption("Note.DefaultFontIsItalic", value.ToString()); }
		}

		public Double DefaultFontSize
		{
			get
			{
				String loadOption = LoadOption("Note.DefaultFontSize");
				return String.IsNullOrEmpty(loadOption)
						? Conversions.FromMmToPixel(5 * 1)
						: Double.Parse(loadOption, CultureInfo.InvariantCulture);
			}
			set { SetOption("Note.DefaultFontSize", value.ToString(CultureInfo.InvariantCulture)); }
		}

		public Boolean DefaultHasBackground
		{
			get
			{
				var value = LoadOption("Note.DefaultHasBackground");
				// A missing value means a background is shown. Any stored text other than exactly
				// "True" turns it off, so "true" gives false.
				return String.IsNullOrEmpty(value) || value == "True";
			}
			set { SetOption("Note.DefaultHasBackground", value.ToString()); }
		}

		public Color DefaultBackgroundColor
		{
			get
			{
				var value = LoadOption("Note.DefaultBackground");
				// A missing or empty value gives white.
				return String.IsNullOrEmpty(value) ? Colors.White : ColorExtensions.FromArgb(Int32.Parse(value, CultureInfo.InvariantCulture));
			}
			set { SetOption("Note.DefaultBackground", value.ToArgb().ToString(CultureInfo.InvariantCulture)); }
		}
	}
}
