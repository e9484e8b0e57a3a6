/*
 * Edits the properties of dust-type air components. Applicability requires three things: the
 * section is not suppressed by the current method, the object is a rib item whose component type
 * is Dust, and the method is EVDATO or a ZalrerenMethod. Either Initialize overload fills
 * _editedItems, from the scene selection or from one given component, and then loads the
 * cross-section area, blind-heading and width controls. Save writes those control values back to
 * every item in that list, so it depends on a prior Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class EVDATODustProps : IAirComponentPropsSection
    {
        public static readonly Guid IdValue = new Guid("5e68e319-c42d-46b6-b2d4-d5bd7c20e000");
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public EVDATODustProps()
        {
            InitializeComponent();
        }

        public Guid Id => IdValue;
        public double OrderIndex => -1;

        public string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Dust Removal"
                : "Вынос пыли";

        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // The suppression check comes first, so a suppressed section is rejected whatever the
            // object is.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id)) return false;

            // Objects that are not rib items are rejected; rib items are wrapped so the component
            // overload decides.
            var item = visualObject as IRibItem;
            if (item == null) return false;
            return IsApplicable(new RibItemComponent(item));
        }

        public bool IsApplicable(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var methodId = AirService.Default.MethodId;
            return component.TypeId == Dust.IdValue && 
                   (methodId == EVDATOMethod.IdValue || AirService.Default.Method() is ZalrerenMethod);
        }

        /// <summary>
        /// Filtering uses the visual-object overload, so suppression, rib type and method all apply
        /// to the selection.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents =>
            IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument is only null-checked; the edited items come from the current selection
        /// instead.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            // Clearing first keeps repeated Initialize calls from accumulating items.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, the controls keep whatever they showed before.
            if (!_editedItems.Any()) return;
            var firstItem = _editedItems.First();
            _tbCrossArea.Configure(RibCrossAreaQuantity.IdValue, _editedItems, o =>
                AirComponentProps.RibCrossSectionArea(o), 0.01);
            // For example, with items flagged true, true the box is checked, and with true, false
            // it becomes indeterminate (null).
            if (_editedItems.All(o => AirComponentProps.BlindHeading(o) == AirComponentProps.BlindHeading(firstItem)))
            {
                _cbBlindHeading.IsChecked = AirComponentProps.BlindHeading(firstItem);
            }
            else
            {
                _cbBlindHeading.IsChecked = null;
            }

            
            // Syncs the width fields with the state just set; an indeterminate box hides them like
            // an unchecked one.
            CbBlindHeadingChecked(this, null);
            _tbWidth.Configure(RibPerimeterQuantity.IdValue, _editedItems, o => AirComponentProps.RibWidth(o), 0.01);
        }

        public ISceneCommand Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];
                // The same panel values go to every edited component, and each callback captures
                // that iteration's component.
                _tbCrossArea.ReadValue(RibCrossAreaQuantity.IdValue, false, area => { AirComponentProps.SetRibCrossSectionArea(component, area.Value); });
                _tbWidth.ReadValue(RibPerimeterQuantity.IdValue, false, area => { AirComponentProps.SetRibWidth(component, area.Value); });
                // An indeterminate box leaves each item's own blind-heading flag unchanged.
                if (_cbBlindHeading.IsChecked.HasValue)
                {
                    AirComponentProps.SetBlindHeading(component, _cbBlindHeading.IsChecked == true);
                }
                AirComponentProps.SaveProperties(component);
            }

            // Changes are written through AirComponentProps directly, and no scene command is
            // returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
        
        /// <summary>
        /// The width inputs are shown only when the box is fully checked.
        /// </summary>
        private void CbBlindHeadingChecked(object sender, RoutedEventArgs e)
        {
            Visibility visibility = _cbBlindHeading.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            _tWidth.Visibility = visibility;
            _tbWidth.Visibility = visibility;
        }
    }
}
