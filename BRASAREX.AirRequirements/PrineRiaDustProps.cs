/*
 * Provides a WPF panel for dust components under the PrineRia method or any ZalrerenMethod,
 * editing cross-section area, a blind-heading flag and a width that is visible only for blind
 * headings. Either Initialize overload rebuilds _editedItems and calls the private Initialize,
 * which fills the controls from all items. Save writes the values back into each item and persists
 * it. The checkbox is three-state: it is null when items disagree, and Save then leaves every
 * item's flag alone. CbBlindHeadingChecked ties width visibility to the checkbox and runs directly
 * after loading.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
    internal partial class PrineRiaDustProps : UserControl, IAirComponentPropsSection
    {
        /// <summary>
        /// Differs from DustProps.IdValue, so a method can suppress each panel on its own.
        /// </summary>
        public static readonly Guid IdValue = new Guid("4c2ecfdf-c142-4ea2-86b9-2d2385cf7cbd");
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public PrineRiaDustProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection
        #region Properties

        public Guid Id => IdValue;
        public double OrderIndex => -1;
        public string DisplayName => !IoC.LanguageIsEnglish ? "Вынос пыли" : "Dust Removal";
        /// <summary>
        /// Same tab id as DustProps, so both sections go to the same tab.
        /// </summary>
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
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;

            var item = visualObject as IRibItem;

            return item != null && IsApplicable(new RibItemComponent(item));
        }

        public void RegisterEventHandlers()
        {
        }
        #endregion
        #region IAirComponentPropsSection

        /// <summary>
        /// This dust panel applies only under the PrineRia method or a ZalrerenMethod instance.
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Either condition is enough: the active method id is PrineRia, or the method object
            // is a ZalrerenMethod, including subclasses, since the check uses is.
            var methodId = AirService.Default.MethodId;

            return component.TypeId == Dust.IdValue &&
                   (methodId == PrineRiaMethod.IdValue || AirService.Default.Method() is ZalrerenMethod);
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
        }

        public void Initialize(IVisualObject visualObject)
        {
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
            if (!_editedItems.Any())
                return;

            var firstItem = _editedItems.First();

            UIControlHelpers.Configure(_tbCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, o => AirComponentProps.RibCrossSectionArea(o), 0.01);
            // Shows the shared flag when all items agree and the indeterminate null state
            // otherwise.
            if (_editedItems.All(o => AirComponentProps.BlindHeading(o) == AirComponentProps.BlindHeading(firstItem)))
                _cbBlindHeading.IsChecked = AirComponentProps.BlindHeading(firstItem);
            else
                _cbBlindHeading.IsChecked = null;
            // Called directly with null arguments, which the handler never reads, so width
            // visibility matches the state just loaded.
            CbBlindHeadingChecked(this, null);

            // Width is configured and read back under RibPerimeterQuantity.IdValue; Save uses the
            // same id, so both ends stay consistent.
            UIControlHelpers.Configure(_tbWidth, RibPerimeterQuantity.IdValue, _editedItems, o => AirComponentProps.RibWidth(o), 0.01);
        }

        public ISceneCommand Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];

                UIControlHelpers.ReadValue(_tbCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                // Width is read for every item whatever its visibility.
                UIControlHelpers.ReadValue(_tbWidth, RibPerimeterQuantity.IdValue, false, area => AirComponentProps.SetRibWidth(component, area.Value));

                // A null checkbox means a mixed selection, so each item's flag is left unchanged
                // instead of being forced to false.
                if (_cbBlindHeading.IsChecked != null)
                    AirComponentProps.SetBlindHeading(component, _cbBlindHeading.IsChecked == true);

                AirComponentProps.SaveProperties(component);
            }

            return null;
        }
        #endregion
        #endregion

        #region Event Handling

        private void CbBlindHeadingChecked(object sender, RoutedEventArgs e)
        {
            Visibility visibility;
            // Only a definite true shows the width; false and null both collapse it.
            if (_cbBlindHeading.IsChecked == true)
                visibility = Visibility.Visible;
            else
                visibility = Visibility.Collapsed;

            // Label and text box are hidden together so no orphan caption remains.
            _tWidth.Visibility = visibility;
            _tbWidth.Visibility = visibility;
        }

        #endregion
    }
}
