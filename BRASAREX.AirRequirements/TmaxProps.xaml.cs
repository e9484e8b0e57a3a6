/*
 * Displays the maximum stay time of a single engine component, taken from the same
 * MineSectionCalculation result that supplies required air. Initialize gathers the edited items
 * and calculates only for exactly one item with a parent section. It renders a time with units, an
 * unlimited marker or "Tmax = ???". Like QMinProps, the panel is hidden when the active method
 * suppresses its section id, and Save changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class TmaxProps : IVisualObjectPropertiesSection
    {
        public static readonly Guid IdValue = new Guid("28e53180-99ee-4ee9-a993-17e29b3762c3");

        public Guid Id
        {
            get { return IdValue; }
        }

        public double OrderIndex
        {
            get { return 0; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Maximum Stay Time" : "Максимальное время пребывания"; }
        }

        public Guid TabId
        {
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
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
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            // Non-rib objects are rejected before the engine and method test.
            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        private bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            // Only engines get this panel, and only under the PrineRia or EVDATO methods or any
            // ZalrerenMethod subclass.
            return component.TypeId == Engine.IdValue && (AirService.Default.MethodId == PrineRiaMethod.IdValue || AirService.Default.MethodId == EVDATOMethod.IdValue || AirService.Default.Method() is ZalrerenMethod);
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            // The result depends on the active method at the moment of the call, because the
            // applicability test reads AirService for each element.
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
        }

        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public TmaxProps()
        {
            InitializeComponent();
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // The visualObject argument is not read; the whole applicable selection becomes the
            // edited set.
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
            // Requires at least one edited item, because First throws on an empty list, for
            // example when no selected object passes IsApplicable.
            var firstItem = _editedItems.First();
            AirConsumption q = null;
            // As in QMinProps, a multi-item selection never computes and falls through to "Tmax =
            // ???".
            if (_editedItems.Count == 1)
            {
                var section = firstItem.ParentSection;
                if (section != null)
                {
                    var calculation = new MineSectionCalculation().ComponentCalculation(firstItem);
                    if (calculation != null)
                        q = calculation.Calculate(firstItem, section);
                }
            }
            if (q != null)
            {
                // MaxT.MinValue holds the stay time; positive infinity stands for no limit.
                if (q.MaxT != null && q.MaxT.MinValue.HasValue)
                {
                    // An infinite limit prints "Tmax unlimited" (or the Russian text) with no
                    // equals sign and uses the same string as the tooltip. It then returns before
                    // the numeric formatting below.
                    if (Double.IsPositiveInfinity(q.MaxT.MinValue.Value))
                    {
                        var unlimited = IoC.LanguageIsEnglish ? "unlimited" : "неограниченно";
                        var s = "Tmax " + unlimited;
                        TMax.Text = s;
                        TMax.ToolTip = s;
                        return;
                    }
                }
                // A missing MaxT, or a MaxT without MinValue, gives the same placeholder as a
                // failed calculation.
                if (q.MaxT == null || !q.MaxT.MinValue.HasValue)
                {
                    TMax.Text = "Tmax = ???";
                    TMax.ToolTip = null;
                    return;
                }
                // A finite MinValue is converted to the display unit of EngineStayTimeQuantity and
                // shown after "Tmax = ", followed by that unit's label. TTooltip supplies the
                // tooltip.
                TMax.Text = "Tmax = " + IoC.UnitDisplayValueStr(EngineStayTimeQuantity.IdValue, q.MaxT.MinValue.Value) + " " + IoC.UnitStr(EngineStayTimeQuantity.IdValue);
                TMax.ToolTip = q.TTooltip();
            }
            else
            {
                TMax.Text = "Tmax = ???";
                TMax.ToolTip = null;
            }
        }

        public ISceneCommand Save()
        {
            // Display only: no properties change and no command is produced.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }
    }
}
