/*
 * Shows the initial explosion pressure for the selected rib items whose template is an
 * ExplosionLocation. Initialize gathers those items. With exactly one item, it runs an
 * ExplosionPressureCalculationTask on it and displays the stored pressure. RegisterEventHandlers
 * subscribes to the shell event that reports changed explosion settings, so the value is
 * recomputed while the panel is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    partial class InitialExplosionPressureProps : IVisualObjectPropertiesSection
    {
        public InitialExplosionPressureProps()
        {
            InitializeComponent();
        }

        public void RegisterEventHandlers()
        {
            // Every call adds one more handler to the shell event.
            IoC.Shell.OnShellEvent += (o, e) =>
                {
                    // A hidden panel is not recomputed. The rerun reuses the items already in
                    // _editedItems rather than re-reading the selection.
                    if (PanelIsVisible && 
                        e.EventId == ExplosionProps.ChangeExplosionSettingsEventId)
                        Initialize();
                };
        }

        /// <summary>
        /// The argument is not used; the items come from the current scene selection.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedItems.Clear();
            _editedItems.AddRange(SelectedRibItems);
            Initialize();
        }

        private void Initialize()
        {
            if (!_editedItems.Any())
                return;

            // calculating the pressure no more then for one ell
            var templateItem = _editedItems.First();

            // not for the multiselection
            double? pressValue = null;
            // With several items, pressValue stays null, so the text shows "P = ???".
            if (_editedItems.Count == 1)
            {
                // The task is run before ExplosionPressure is read from the item, so the value
                // shown is read after this run.
                new ExplosionPressureCalculationTask(templateItem).Run();
                pressValue = RibItemProperties.ExplosionPressure(templateItem);
            }

            // A single item whose stored pressure is null also falls to the "P = ???" branch.
            if (pressValue != null)
            {
                _tInitialPressure.Text = "P = " + 
                    IoC.UnitDisplayValueStr(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue, pressValue, true, false) + " " +
                    IoC.UnitStr(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue);
            }
            else
                _tInitialPressure.Text = "P = ???";
        }

        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get { return false; } }
        public Guid Id { get { return IdValue; } }
        /// <summary>
        /// This is -10.0, compared with 0.0 for the fire and gas emission sections.
        /// </summary>
        public double OrderIndex { get { return -10.0; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Initial pressure" :"Начальное давление"; } }
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1.0; } }
        public FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject)
        {
            var item = visualObject as IRibItem;

            if(item != null)
            {
                return item.Template is ExplosionLocation;
            }
            return false;
        }

        private IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
        }

        private readonly List<IRibItem> _editedItems = new List<IRibItem>();
        /// <summary>
        /// Id returns this public static value rather than building a new Guid on each call.
        /// </summary>
        public static readonly Guid IdValue = new Guid("c1e82b13-a999-46e8-94d2-ecf714eb506d");
    }
}
