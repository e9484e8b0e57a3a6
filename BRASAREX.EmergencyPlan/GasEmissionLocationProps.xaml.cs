/*
 * Property section for selected rib items whose template is a GasEmission. Initialize gathers the
 * applicable selected items and hands them to a GasEmissionLocationPropsVM set as the DataContext.
 * Save writes nothing and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    internal partial class GasEmissionLocationProps : IVisualObjectPropertiesSection
    {
        public GasEmissionLocationProps()
        {
            InitializeComponent();
        }

        public Guid Id { get { return new Guid("63d8987c-14eb-4cf7-a864-69671ebf97f2"); } }
        public double OrderIndex { get { return 0.0; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Gas emission parameters" : "Параметры газовыделения"; } }
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1.0; } }
        public FrameworkElement UI { get { return this; }}

        public bool IsApplicable(IVisualObject visualObject)
        {
            var item = visualObject as IRibItem;
            return item != null && item.Template is GasEmission;
        }

        /// <summary>
        /// The query is lazy, so it reads the current scene selection each time it is enumerated.
        /// </summary>
        IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument is only checked for null. The items come from the scene selection.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);

            // With no applicable item, the DataContext from an earlier call is left in place.
            if (!_editedRibItems.Any())
                return;

            // The view model is handed the list object itself, and each later Initialize clears
            // and refills that same object.
            DataContext = new GasEmissionLocationPropsVM(_editedRibItems);
        }

        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get { return false; }}

        readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
    }
}
