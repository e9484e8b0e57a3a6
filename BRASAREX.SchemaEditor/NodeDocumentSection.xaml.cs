/*
 * Bottom-panel section that shows the attached-file controls for selected schema nodes. Initialize
 * replaces each selected node with the one NodeProperties.MainPosition returns, drops repeats, and
 * hands the list to a new NodeDocumentSectionVM set as DataContext. That view model runs the
 * attach and open actions itself, so Save returns null and writes nothing.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    partial class NodeDocumentSection : UserControl, IVisualObjectPropertiesSection
    {
        public NodeDocumentSection()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection members
        public static int CodeValue = 7812;

        public Guid Id => new Guid("78552b37-db61-4d00-9df9-823fc57b1f77");

        public double OrderIndex => 999;

        public string DisplayName => IoC.LanguageIsEnglish ? "Attached File" : "Прикрепленный файл"; // Tab header in a bottom panel.

        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId); // Tab header in a bottom panel.

        public double TabOrderIndex => 1;

        public System.Windows.FrameworkElement UI => this;

        /// <summary>
        /// The section applies to any INode, but Initialize edits the whole scene selection rather
        /// than this argument.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode;
        }

        IEnumerable<INode> SelectedNodes => IoC.Scene.SelectedObjects.OfType<INode>();

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedNodes.Clear();

            var selectedNodes = SelectedNodes.ToList();

            for (int i = 0; i < selectedNodes.Count; i++)
            {
                var node = NodeProperties.MainPosition(selectedNodes[i]);

                // Two selections that resolve to the same node, say A, leave a single A in the
                // list.
                if (!_editedNodes.Contains(node))
                {
                    _editedNodes.Add(node);
                }
            }

            if (!_editedNodes.Any())
            {
                // With nothing selected the bindings are cleared instead of keeping the previous
                // nodes' view model.
                DataContext = null;
                return;
            }

            DataContext = new NodeDocumentSectionVM(_editedNodes);
        }

        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
        #endregion

        readonly List<INode> _editedNodes = new List<INode>();
    }
}
