/*
 * Provides the property-panel section that edits the Dalnora perimeter of VMin components while
 * the Dalnora method is active, and uses itself as the DataContext. The host checks IsApplicable
 * and then calls an Initialize overload. Initialize fills _editedItems from the applicable
 * selection or from one component, configures the Perimeter box over that list, and adds a 0 to
 * 500 range rule. Save reads the box once for each edited component, stores a value when one is
 * read, and then saves that component.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IoC = BRASAREX.WelmeRen.Common.IoC;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;

namespace BRASAREX.AirRequirements
{
    internal partial class VMinDalnoraProps : IAirComponentPropsSection
    {
        public static readonly Guid IdValue = new Guid("c26d1ffa-b360-4bd6-bd72-e943f35d04cb");
        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
        public Guid Id => IdValue;
        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Minimum Air Velocity" : "Минимальная скорость воздуха";

        /// <summary>
        /// Same tab id as CyrerixVMinProps. IsApplicable below requires the Dalnora method, which
        /// keeps this section apart from that one.
        /// </summary>
        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// The range messages are chosen by UI language when the perimeter rule fails.
        /// </summary>
        private readonly string validationRangeTextRu = "Значение не входит в допустимый диапазон";
        private readonly string validationRangeTextEn = "The value is not within the valid range";


        public VMinDalnoraProps()
        {
            InitializeComponent();
            // The control is its own DataContext, so the XAML binds directly to the members of
            // this class.
            DataContext = this;
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // A calculation method can hide this section by listing its id in
            // SupressedPropsSectionIds.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            IRibItem ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            Guid typeId = component.TypeId;
            var method = AirService.Default.Method();

            // Applies only to VMin components while the Dalnora method is active.
            return typeId == VMin.IdValue && method.Id == DalnoraMethod.IdValue;
        }

        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
            // nothing is registered
        }

        public void Initialize(IVisualObject visualObject)
        {
            // The object is only null-checked. The edited set comes from the current selection.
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
            // The owner window is not used here either.
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            // With nothing selected, the box is neither configured nor given a rule.
            if (!_editedItems.Any())
                return;

            // Периметр
            UIControlHelpers.Configure(Perimeter, RibPerimeterQuantity.IdValue, _editedItems, i => (double?)AirComponentProps.GetRibPerimeterDalnora(i), 0.00001);
            // The rule's first argument is true when the internal-unit value is below 0 or above
            // 500. For example, 520 fails, while 0 and 500 pass. A null value makes both lifted
            // comparisons false, so an empty box does not trip this check.
            Perimeter.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(RibPerimeterQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 500, IoC.Language.IsEnglish ? validationRangeTextEn : validationRangeTextRu);
            });            
        }

        public ISceneCommand Save()
        {
            foreach (IAirComponent component in _editedItems)
            {
                // The box is read inside the loop, once per component, so every edited component
                // receives the same typed perimeter. Without a value, the stored perimeter is left
                // as it was.
                var smartNumericTextBox = Perimeter;
                if (smartNumericTextBox != null) UIControlHelpers.ReadValue(smartNumericTextBox, RibPerimeterQuantity.IdValue, indefinedOrEmpty: false, convertValue: rate => { if (rate.HasValue) AirComponentProps.SetRibPerimeterDalnora(component, rate.Value); });

                // SaveProperties runs for each component, even when no perimeter was read.
                AirComponentProps.SaveProperties(component);
            }           

            // No scene command is returned.
            return null;
        }
    }
}
