/*
 * Provides a WPF property section shown under the "Pipes" tab for rib end nodes. Initialize builds
 * a PipeNodePropsVM from every rib end node currently selected in the scene, not only the object
 * passed in. Save copies the description text box into that view model by hand, has the
 * flow-demand and specific-R boxes read their text, and returns no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    public partial class PipeNodeProps : UserControl, IVisualObjectPropertiesSection
    {
        public PipeNodeProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-evaluated on each access, so it reflects the scene selection at the moment it is
        /// read.
        /// </summary>
        private IEnumerable<IRibEndNode> SelectedEndNodes => IoC.Scene.SelectedObjects.OfType<IRibEndNode>();


        #region Свойства вкладки

        public Guid Id => Guid.Parse("d301d78e-1304-4c0e-94ff-a51434b3f483");
        public double OrderIndex => 10;
        public string DisplayName => IoC.LanguageIsEnglish ? "Fire protection" : "Противопожарная защита";

        public Guid TabId => Guid.Parse("38514001-aa86-4e83-8aa6-03203d3d4592");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Pipes" : "Трубы";
        public double TabOrderIndex => 4;
        public FrameworkElement UI => this;

        #endregion


        public bool IsApplicable(IVisualObject visualObject)
        {
            // Null and any object not implementing IRibEndNode both give false.
            if (!(visualObject is IRibEndNode))
                return false;

            return true;
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));

            // With no end node selected, DataContext keeps whatever it held before.
            if (!SelectedEndNodes.Any())
                return;

            DataContext = new PipeNodePropsVM(SelectedEndNodes.ToArray());
        }

        public ISceneCommand Save()
        {
            if (DataContext is PipeNodePropsVM vm)
            {
                // Skipped when DataContext was never set to a PipeNodePropsVM, as happens when
                // Initialize returned early.
                vm.NodeDescription = _tbDescription.Text;
            }

            _tbFlowDemand.ReadSelectedValueFromText();
            _tbSpecificR.ReadSelectedValueFromText();
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
    }
}
