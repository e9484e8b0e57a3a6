/*
 * Property panel for the marker's letter: font family, font size and colour. Initialize snapshots
 * the applicable scene selection and fills the controls only when exactly one node is selected.
 * Save writes each value its control holds back to the snapshotted node and returns null, so no
 * scene command is produced. Font size passes through a fixed factor between the node and the text
 * box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Northward.Object_Props;
using Northward.Scene.Node_Templates;

namespace Northward.UI.Properties
{
    // ReSharper disable once RedundantExtendsListEntry
    internal partial class NorthwardLetter : UserControl, IVisualObjectPropertiesSection
    {
        public const string MultiValueStr = "...";
        private readonly List<INode> _editedNodes = new List<INode>();

        public NorthwardLetter()
        {
            InitializeComponent();

            // Fills the font list with system family names in alphabetical order. Any exception
            // here is swallowed, so construction carries on.
            try
            {
                _cbFontFamily.ItemsSource = Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n);
            }
            catch (NullReferenceException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            catch
            {
            }
        }

        public Guid Id => new Guid("71059f41-1f07-41aa-89d8-069a013a60c2");
        public double OrderIndex => 10;
        public string DisplayName => IoC.LanguageIsEnglish ? "Settings" : "Настройки";
        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");

        /// <summary>
        /// The scene selection, narrowed to nodes whose ItemCode matches the marker's code.
        /// </summary>
        private IEnumerable<INode> SelectedNodes => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<INode>();

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
        public double TabOrderIndex => 1;
        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode node && node.ItemCode == VisualNorthward.CodeValue;
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument only guards against null; the edited nodes come from the current selection.
        /// With none or several selected, the controls keep their earlier contents, but
        /// _editedNodes still holds the snapshot that Save checks.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                return;
            }
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);
            if (!_editedNodes.Any() || _editedNodes.Count > 1)
            {
                return;
            }

            var node = _editedNodes.First();
            TextFontFamily = NorthwardProperties.FontFamily(node);
            // A node size of 12 shows here as 3.175. Save divides by the same factor, so an
            // unchanged value returns as 12.
            TextFontSize = NorthwardProperties.FontSize(node) * 0.26458333333333334;
            _cpRefLineColor.SelectedColor = NorthwardProperties.RefMarkColor(node);
        }

        /// <summary>
        /// Writes nothing when several nodes or none were snapshotted. Each property is skipped
        /// when its control has no value, as with an unparsable size.
        /// </summary>
        public ISceneCommand Save()
        {
            if (_editedNodes.Count > 1)
            {
                return null;
            }

            foreach (var node in _editedNodes)
            {
                if (_cbFontFamily.SelectedValue != null)
                {
                    NorthwardProperties.SetFontFamily(node, TextFontFamily);
                }
                if (TextFontSize != null)
                {
                    NorthwardProperties.SetFontSize(node, TextFontSize.Value / 0.26458333333333334);
                }
                if (_cpRefLineColor.HexValue != null)
                {
                    NorthwardProperties.SetRefMarkColor(node, _cpRefLineColor.SelectedColor);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the trimmed combo text, so a typed family name that is not in the list is passed
        /// on as is.
        /// </summary>
        public string TextFontFamily
        {
            get => _cbFontFamily.Text.Trim();
            set => _cbFontFamily.Text = value;
        }

        public double? TextFontSize
        {
            // Re-parses the box text first so that a typed but uncommitted entry counts. Returns
            // null when the box is empty or fails its own validation.
            get
            {
                _tbFontSize.ReadSelectedValueFromText();
                var size = _tbFontSize.SelectedValue;
                return size != null && _tbFontSize.SelectedValueIsValid() ? _tbFontSize.SelectedValue : null;
            }
            set => _tbFontSize.SetSelectedValue(value);
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
    }
}
