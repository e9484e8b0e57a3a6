/*
 * Lets the user edit a grid node's text font in a property panel. Initialize copies the node's
 * font family, size, bold, italic and color from GridProps into the embedded _fppFont editor, and
 * Save writes the edited values back to that node. Save depends on the _node that Initialize
 * stores. Size is shown in millimetres and stored in pixels.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Controls;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Interaction logic for GridFontProps.xaml
    /// </summary>
    internal partial class GridFontProps : UserControl, IVisualObjectPropertiesSection
    {
        #region Fields

        /// <summary>
        /// Set by Initialize. It stays null when the object is not an INode, and Save then does
        /// nothing.
        /// </summary>
        private INode _node;

        #endregion

        #region Constructor

        public GridFontProps()
        {
            InitializeComponent();
        }

        #endregion

        #region IVisualObjectPropertiesSection Members

        public Guid Id => new Guid("77406AA6-5F3A-450F-860C-6D3DC0D87959");

        public double OrderIndex => 2;

        public string DisplayName => IoC.LanguageIsEnglish ? "Font" : "Шрифт";

        public Guid TabId => new Guid("409C242F-A256-4A23-875D-F8D742BFB552");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Only INode objects whose ItemCode equals VisualGrid.CodeValue get this section.
            return visualObject is INode && ((INode)visualObject).ItemCode == VisualGrid.CodeValue;
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // A non-null object that is not an INode returns quietly, leaving the editor
            // unchanged.
            _node = (visualObject as INode);
            if (_node == null)
            {
                return;
            }

            _fppFont.TextFontFamily = GridProps.TextFont(_node);
            _fppFont.TextFontSize = Conversions.FromPixelToMm(GridProps.TextSize(_node));
            _fppFont.TextIsBold = GridProps.TextIsBold(_node);
            _fppFont.TextIsItalic = GridProps.TextIsItalic(_node);
            _fppFont.TextColor = GridProps.TextColor(_node);
        }

        public ISceneCommand Save()
        {
            if (_node == null)
            {
                return null;
            }

            // The font family is always written. The fields below are written only when the editor
            // holds a value, so a blank entry keeps the node's setting.
            GridProps.SetTextFont(_node, _fppFont.TextFontFamily);
            if (_fppFont.TextFontSize.HasValue)
            {
                GridProps.SetTextSize(_node, Conversions.FromMmToPixel(_fppFont.TextFontSize.Value));
            }

            if (_fppFont.TextIsBold.HasValue)
            {
                GridProps.SetTextIsBold(_node, _fppFont.TextIsBold.Value);
            }

            if (_fppFont.TextIsItalic.HasValue)
            {
                GridProps.SetTextIsItalic(_node, _fppFont.TextIsItalic.Value);
            }

            // Transparent counts as no color chosen and keeps the stored color.
            if (_fppFont.TextColor != System.Windows.Media.Colors.Transparent)
            {
                GridProps.SetTextColor(_node, _fppFont.TextColor);
            }

            // Every path returns null, because the edits go through the GridProps setters rather
            // than a command.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }

        #endregion
    }
}
