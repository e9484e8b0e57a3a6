/*
 * Panel section that edits the label font of every selected borehole at once. Initialize captures
 * the applicable selected nodes. For each font attribute it shows either the shared value or a
 * mixed marker: null, an empty string or a transparent colour. Save writes back only the
 * attributes not left in the mixed state, to every captured node, so unsettled attributes keep
 * each node's own value. Save returns no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Borehole
{
    /// <summary>
    /// Interaction logic for BoreholeFontPropertiesSection.xaml
    /// </summary>
    internal partial class BoreholeFontPropertiesSection : UserControl, IVisualObjectPropertiesSection
    {
        // Данные
        private readonly List<INode> _editedNodes = new List<INode>();
        // Конструктор
        public BoreholeFontPropertiesSection()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection Members

        public Guid Id
        {
            get { return new Guid("3ac2540c-3c65-4352-ab86-8bc4154c6aaf"); }
        }

        public double OrderIndex
        {
            get { return 2; }
        }

        public string DisplayName
        {
            get { return "Шрифт текста"; }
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
            // Matches only nodes whose item code equals the borehole template code.
            return visualObject is INode && ((INode) visualObject).ItemCode == Borehole.CodeValue;
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // The visualObject argument is not used; the section always works on the whole
            // applicable selection.
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);
            // With nothing applicable selected, the panel keeps whatever values it showed before.
            if (!_editedNodes.Any())
                return;

            // Нода, по которой выравниваем значения
            var firstNode = _editedNodes.First();
            // Sizes are compared after truncation to whole pixels. So 10.2 and 10.8 count as
            // equal, and the first node's size is shown converted to millimetres.
            if (_editedNodes.All(n => (int)BoreholeProperties.FontSize(n) == (int)BoreholeProperties.FontSize(firstNode)))
                _fontPanel.TextFontSize = BoreholeProperties.FontSize(firstNode).FromPixelToMm();
            else
                _fontPanel.TextFontSize = null;
            // A differing family shows an empty name, which Save treats as leaving each node's
            // family unchanged.
            if (_editedNodes.All(n => BoreholeProperties.FontFamily(n) == BoreholeProperties.FontFamily(firstNode)))
                _fontPanel.TextFontFamily = BoreholeProperties.FontFamily(firstNode);
            else
                _fontPanel.TextFontFamily = "";
            if (_editedNodes.All(n => BoreholeProperties.HasBoldFont(n) == BoreholeProperties.HasBoldFont(firstNode)))
                _fontPanel.TextIsBold = BoreholeProperties.HasBoldFont(firstNode);
            else
                _fontPanel.TextIsBold = null;
            if (_editedNodes.All(
                n => BoreholeProperties.HasItalicFont(n) == BoreholeProperties.HasItalicFont(firstNode)))
                _fontPanel.TextIsItalic = BoreholeProperties.HasItalicFont(firstNode);
            else
                _fontPanel.TextIsItalic = null;
            if (_editedNodes.All(n => BoreholeProperties.TextColor(n) == BoreholeProperties.TextColor(firstNode)))
                _fontPanel.TextColor = BoreholeProperties.TextColor(firstNode);
            else
                _fontPanel.TextColor = Colors.Transparent;
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedNodes.Count; i++)
            {
                var node = _editedNodes[i];
                // A null size, bold or italic value, an empty family or a transparent colour means
                // mixed or untouched, and Save skips that attribute.
                if (_fontPanel.TextFontSize != null)
                    BoreholeProperties.SetFontSize(node, _fontPanel.TextFontSize.Value.FromMmToPixel());
                if (_fontPanel.TextIsBold != null)
                    BoreholeProperties.SetHasBoldFont(node, _fontPanel.TextIsBold == true);
                if (_fontPanel.TextIsItalic != null)
                    BoreholeProperties.SetHasItalicFont(node, _fontPanel.TextIsItalic == true);
                if (!String.IsNullOrEmpty(_fontPanel.TextFontFamily))
                    BoreholeProperties.SetFontFamily(node, _fontPanel.TextFontFamily);
                if (_fontPanel.TextColor != Colors.Transparent)
                    BoreholeProperties.SetTextColor(node, _fontPanel.TextColor);
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }

        #endregion

        private IEnumerable<INode> SelectedNodes
        {
            // Filtering through IsApplicable keeps only borehole nodes from the current scene
            // selection.
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<INode>(); }
        }
    }
}
