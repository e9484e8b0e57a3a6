/*
 * Shows, read-only, the minimum required air quantity of one selected rib component, as computed
 * by MineSectionCalculation. Initialize collects the edited items and runs the component
 * calculation only when exactly one item with a parent section is edited. It then writes the Qmin
 * text and tooltip, falling back to "Qmin = ???". The panel moves to a separate tab when the first
 * selected object is an auxiliary fan. It re-runs its calculation when explosion settings change
 * while it is visible, and Save writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class QMinProps : IVisualObjectPropertiesSection
    {
        public static readonly Guid IdValue = new Guid("4307e922-4266-4985-833f-8a0630abdb76");

        public Guid Id
        {
            get { return IdValue; }
        }

        public double OrderIndex
        {
            get { return -10; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Required Air Quantity" : "Требуемое количество воздуха"; }
        }

        public Guid TabId
        {
            // A fan selection gets its own tab id, title and tab order 2.5. Everything else joins
            // the shared tab used by TmaxProps and EVDATODiffusionProps.
            get { return IsFanAndDalnora ? new Guid("812e50e4-af91-471b-849d-50582d7364c6") : new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
        }

        private bool IsFanAndDalnora
        {
            // Looks at the current scene selection rather than _editedItems, and only at its first
            // object. It is evaluated again on every read of a tab property.
            get
            {
                var ribItem = IoC.Scene.SelectedObjects.FirstOrDefault() as IRibItem;
                if (ribItem == null)
                    return false;
                var component = new RibItemComponent(ribItem);
                return component.TypeId == AuxiliaryFan.IdValue;
            }
        }

        public string TabDisplayName
        {
            get { return IsFanAndDalnora ? (IoC.LanguageIsEnglish ? "Required Air Quantity" : "Требуемое количество воздуха") : IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex
        {
            get { return IsFanAndDalnora ? 2.5 : 1; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        private bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            // Every typed rib component except seals qualifies; an empty TypeId is rejected.
            return component.TypeId != Seal.IdValue && component.TypeId != Guid.Empty;
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
        }

        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public QMinProps()
        {
            InitializeComponent();
        }

        public void RegisterEventHandlers()
        {
            // The handler recomputes only while the panel is visible and only for the
            // explosion-settings event. It reuses whatever _editedItems last held.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (PanelIsVisible && e.EventId == EngineProps.ChangeExplosionSettingsEventId)
                    Initialize();
            };
        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            if (!_editedItems.Any())
                return;
            var firstItem = _editedItems.First();
            AirConsumption q = null;
            // A value is computed only for a single item; selecting two or more components yields
            // "Qmin = ???".
            if (_editedItems.Count == 1)
            {
                var section = firstItem.ParentSection;
                if (section != null)
                {
                    // A missing parent section, or no calculation for the component type, also
                    // leaves q null.
                    var calculation = new MineSectionCalculation().ComponentCalculation(firstItem);
                    if (calculation != null) q = calculation.Calculate(firstItem, section);
                }
            }
            if (q != null)
            {
                // MaxQ is formatted in the display unit of the air quantity and followed by its
                // unit string. The tooltip comes from the calculation result for this item.
                _tQMin.Text = "Qmin = " + IoC.UnitDisplayValueStr(AirQQuantity.IdValue, q.MaxQ) + " " + IoC.UnitStr(AirQQuantity.IdValue);
                _tQMin.ToolTip = q.QTooltip(firstItem);
            }
            else
            {
                _tQMin.Text = "Qmin = ???";
                _tQMin.ToolTip = null;
            }
        }

        public ISceneCommand Save()
        {
            // Read-only panel, so there is nothing to write and no command to return.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }
    }
}
