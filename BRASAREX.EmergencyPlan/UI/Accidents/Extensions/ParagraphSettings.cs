/*
 * Holds the formatting options for one paragraph. Each option is kept in a nullable backing field
 * and exposed through a non-nullable property, which substitutes a fixed default when the field
 * was never set. The defaults are empty text, a new line, no new page, no bold, italic or
 * underline, size 24, colour and underline colour "000000", and font "Times New Roman".
 * Justification and SpaceMode fall back to their type's default value. Spacing has no fallback.
 */
using BRASAREX.WelmeRen.Common.Annotations;
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Local
// ReSharper disable UnusedAutoPropertyAccessor.Local
// ReSharper disable ConvertToAutoPropertyWithPrivateSetter
#pragma warning disable EPS06  // Only analyzable expression type is accepted

namespace BRASAREX.EmergencyPlan.UI.Accidents.Extensions
{
    public class ParagraphSettings
    {
        /// <summary>
        /// Assigning null to Text, or to any other string option, clears the field, so the getter
        /// returns the default again (here "").
        /// </summary>
        [CanBeNull] private string _text;

        public string Text
        {
            get => _text ?? "";
            set => _text = value;
        }

        private bool? _isNewLine;

        public bool IsNewLine
        {
            get => _isNewLine ?? true;
            set => _isNewLine = value;
        }

        private bool? _isNewPage;

        public bool IsNewPage
        {
            get => _isNewPage ?? false;
            set => _isNewPage = value;
        }

        private bool? _isBold;

        public bool IsBold
        {
            get => _isBold ?? false;
            set => _isBold = value;
        }

        private bool? _isItalic;

        public bool IsItalic
        {
            get => _isItalic ?? false;
            set => _isItalic = value;
        }

        private int? _fontSize;

        public int FontSize
        {
            // Unset reads as 24. Setting a value stores it as given, with no range check.
            get => _fontSize ?? 24;
            set => _fontSize = value;
        }

        [CanBeNull] private string _fontColor;

        public string FontColor
        {
            get => _fontColor ?? "000000";
            set => _fontColor = value;
        }

        private bool? _isUnderline;

        public bool IsUnderline
        {
            get => _isUnderline ?? false;
            set => _isUnderline = value;
        }

        [CanBeNull] private string _underlineColor;

        public string UnderlineColor
        {
            get => _underlineColor ?? "000000";
            set => _underlineColor = value;
        }

        [CanBeNull] private string _fontName;

        public string FontName
        {
            get => _fontName ?? "Times New Roman";
            set => _fontName = value;
        }

        private DocumentFormat.OpenXml.Wordprocessing.JustificationValues? _justification;

        public DocumentFormat.OpenXml.Wordprocessing.JustificationValues Justification
        {
            // GetValueOrDefault returns the default value of JustificationValues while unset, so
            // callers cannot tell "never set" from an explicit default.
            get => _justification.GetValueOrDefault();
            set => _justification = value;
        }

        [CanBeNull] private DocumentFormat.OpenXml.Wordprocessing.SpacingBetweenLines _spacing;

        public DocumentFormat.OpenXml.Wordprocessing.SpacingBetweenLines Spacing
        {
            // Unlike the other options, Spacing returns null until a value is assigned, so callers
            // must handle null.
            get => _spacing ?? null;
            set => _spacing = value;
        }

        private DocumentFormat.OpenXml.SpaceProcessingModeValues? _spaceMode;

        public DocumentFormat.OpenXml.SpaceProcessingModeValues SpaceMode
        {
            // Like Justification, an unset SpaceMode reads as the default value of its type.
            get => _spaceMode.GetValueOrDefault();
            set => _spaceMode = value;
        }
    }
}
