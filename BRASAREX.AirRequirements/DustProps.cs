/*
 * Provides a WPF property panel for dust-type air components that edits a rib's cross-section area
 * and its airway type. Both Initialize overloads rebuild _editedItems, one from the scene
 * selection and one from a single component, and then call the shared private Initialize, which
 * fills the controls from every item at once. Save then walks the same list, writes the control
 * values into each item and persists it. Initialize has to run before Save, because Save only
 * touches what _editedItems holds at that moment.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
    internal partial class DustProps : UserControl, IAirComponentPropsSection
    {
        /// <summary>
        /// Fixed identity of this section, which IsApplicable(IVisualObject) checks against the
        /// current method's suppressed section ids.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d91bb228-3652-408d-9a17-aea75cb622d3");
        /// <summary>
        /// Items currently shown in the panel; each Initialize overload clears and refills it, and
        /// Save iterates it.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public DustProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection
        #region Properties

        public Guid Id => IdValue;
        public double OrderIndex => -1;
        /// <summary>
        /// Russian caption unless the UI language is English.
        /// </summary>
        public string DisplayName => !IoC.LanguageIsEnglish ? "Вынос пыли" : "Dust Removal";
        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
        public double TabOrderIndex => 1;
        public FrameworkElement UI => this;
        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;

        #endregion
        #region Methods

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Suppression is checked first, so a method that lists this Id hides the panel even
            // for a dust rib.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;

            // Only rib items can be wrapped as components; any other object, or null, makes the
            // panel inapplicable.
            var item = visualObject as IRibItem;

            return item != null && IsApplicable(new RibItemComponent(item));
        }

        public void RegisterEventHandlers()
        {
        }
        #endregion
        #region IAirComponentPropsSection
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Decided by the component's type id alone, with no dependence on the calculation
            // method.
            return component.TypeId == Dust.IdValue;
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            // Deferred LINQ query: each read filters the current selection through IsApplicable
            // and wraps every remaining rib item in a new RibItemComponent.
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
        }

        public void Initialize(IVisualObject visualObject)
        {
            // visualObject is only null-checked; the edited set comes from the whole selection,
            // not from this object.
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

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
            // With an empty list the controls keep whatever they showed before.
            if (!_editedItems.Any())
                return;

            var firstItem = _editedItems.First();

            UIControlHelpers.Configure(_tbCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);

            // The combo shows a type only when all items share the first item's type; for two
            // stopes and one heading the index becomes -1 and the box is blank.
            if (_editedItems.All(i => AirComponentProps.RibType(i) == AirComponentProps.RibType(firstItem)))
                switch (AirComponentProps.RibType(firstItem))
                {
                    case RibTypes.Stope:
                        _cbRibType.SelectedIndex = 0;
                        break;
                    case RibTypes.Heading:
                        _cbRibType.SelectedIndex = 1;
                        break;
                    case RibTypes.PermanentAirway:
                        _cbRibType.SelectedIndex = 2;
                        break;
                }
            else
                _cbRibType.SelectedIndex = -1;
        }

        public ISceneCommand Save()
        {
            // Every item gets the same area and type from the controls, then SaveProperties
            // persists it.
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];

                // The lambda captures this iteration's component, so each item receives its own
                // setter call.
                UIControlHelpers.ReadValue(_tbCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));

                // Only indexes 0 to 2 assign a type; -1, shown for a mixed selection, leaves each
                // item's type as it was.
                switch (_cbRibType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetRibType(component, RibTypes.Stope);
                        break;
                    case 1:
                        AirComponentProps.SetRibType(component, RibTypes.Heading);
                        break;
                    case 2:
                        AirComponentProps.SetRibType(component, RibTypes.PermanentAirway);
                        break;
                }

                AirComponentProps.SaveProperties(component);
            }

            return null;
        }
        #endregion
        #endregion
    }
}
