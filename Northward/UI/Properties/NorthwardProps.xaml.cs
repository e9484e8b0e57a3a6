/*
 * Property panel for the marker's scale percentage, which VisualNorthward divides by 100 when
 * rendering. Like the letter panel, it snapshots the applicable selection in Initialize and fills
 * its box only for a single node. Save writes back only when at most one node was snapshotted, and
 * it returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Northward.Object_Props;
using Northward.Scene.Node_Templates;

namespace Northward.UI.Properties
{
    // ReSharper disable once RedundantExtendsListEntry
    internal partial class NorthwardProps : UserControl, IVisualObjectPropertiesSection
    {
        public const string MultiValueStr = "...";
        private readonly List<INode> _editedNodes = new List<INode>();

        public NorthwardProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("7c6c8333-2ee2-43d7-b862-2bbAafB9f4cc");
        public double OrderIndex => 10;
        public string DisplayName => IoC.LanguageIsEnglish ? "North direction" : "Направление на север";
        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");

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
            // Shows the stored percentage directly, for example 100 for full size.
            _tbScale.SelectedValue = NorthwardProperties.Scale(node);
        }

        public ISceneCommand Save()
        {
            if (_editedNodes.Count > 1)
            {
                return null;
            }

            foreach (var node in _editedNodes)
            {
                // Values under 48 are raised to 48 before storing: typing 30 saves 48, which
                // renders at 0.48 of the 40 mm length, about 19.2 mm.
                if (_tbScale.SelectedValue != null)
                {
                    _tbScale.ReadSelectedValueFromText();
                    var value = _tbScale.SelectedValue;
                    if (value < 48 && value != null)
                    {
                        _tbScale.SelectedValue = 48;
                    }
                    _tbScale.ReadSelectedValueFromText();
                    NorthwardProperties.SetScale(node, _tbScale.SelectedValue);
                }
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
    }
}
