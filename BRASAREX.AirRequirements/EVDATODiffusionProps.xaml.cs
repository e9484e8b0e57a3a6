/*
 * Edits the geometry, explosive charge and ventilation-period properties of diffusion rib
 * components while EVDATO is the active air method. Initialize loads either the current scene
 * selection or one passed component into _editedItems. It then binds each text box to a per-item
 * getter, so the boxes reflect the whole edited set. Save walks that same list, pushes every box's
 * value back through the AirComponentProps setters and persists each component, so Initialize must
 * run before Save. The fumes box can also be filled from a reference dictionary through its extra
 * button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class EVDATODiffusionProps : IAirComponentPropsSection
    {
        /// <summary>
        /// Section id that IsApplicable looks up in the active method's SupressedPropsSectionIds,
        /// so a method can hide this panel.
        /// </summary>
        public static readonly Guid IdValue = new Guid("297a5f1c-d0c0-46e4-9a79-16157fd85227");

        /// <summary>
        /// Selects which reference dictionary the fumes lookup form opens.
        /// </summary>
        public readonly Guid ExplosiveFumesDictionaryId = new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");

        /// <summary>
        /// Components currently shown in the panel. Each public Initialize overload replaces the
        /// whole list, and Save reads from it.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public EVDATODiffusionProps()
        {
            InitializeComponent();
        }

        public Guid Id
        {
            get { return IdValue; }
        }

        public double OrderIndex
        {
            // Placement value within the tab. QMinProps (-10) and TmaxProps (0) share the same tab
            // id.
            get { return -1; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Ventilation By Diffusion" : "Диффузионное проветривание"; }
        }
        
        public Guid TabId
        {
            // Same tab id as the non-fan tab of QMinProps and the tab of TmaxProps, so all three
            // panels can appear together.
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
            // A method that lists this section's id suppresses the panel before any type check
            // runs.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            // Only rib items can be wrapped as RibItemComponent; other scene objects are rejected.
            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            // Applies only to diffusion components while EVDATO is the active method.
            return component.TypeId == Diffusion.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get
            {
                // Applies the applicability filter to the whole selection and wraps each rib item
                // that passes, so the result is empty when nothing qualifies.
                return IoC.Scene.SelectedObjects
                           .Where(IsApplicable)
                           .OfType<IRibItem>()
                           .Select(i => new RibItemComponent(i));
            }
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // Only null is checked. The argument itself is not read; the edited set comes from the
            // full scene selection.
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
            // Edits just the one component passed in, independent of the scene selection.
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, the controls keep whatever they showed before.
            if (!_editedItems.Any())
                return;
            var firstItem = _editedItems.First();
            // Each box gets the whole edited list plus a getter for one property, so a single box
            // can reflect all items at once.
            _tbCrossArea.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            _tbLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);
            _tbWidth.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.RibWidth(i), 0.01);
            _tbHeight.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.RibHeight(i), 0.01);
            _tbExplosiveMass.Configure(ExplosiveMassQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveMass(i), 0.01);
            _tbExplosiveFumes.Configure(ExplosiveFumesQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveFumes(i), 0.01);
            // The vent period shows a common value only when every item is within 1 of the first
            // item's period; otherwise the field is cleared. Each item is compared only with the
            // first, so periods 30, 30.9 and 29.2 still display 30, even though the outer two
            // differ by 1.7. Periods 30 and 31.2 blank the field.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.VentPeriod(i) - AirComponentProps.VentPeriod(firstItem)) < 1))
                _tbVentTime.SetSelectedValue(AirComponentProps.VentPeriod(firstItem));
            else
                _tbVentTime.SetSelectedValue(null);
            _tbBevelLength.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.BevelLength(i), 0.01);            
        }

        public ISceneCommand Save()
        {
            // Every box is read once per component, and each setter callback captures that pass's
            // component, so one entered value is written to all edited items.
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];
                _tbCrossArea.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                _tbLength.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
                _tbWidth.ReadValue(RibPerimeterQuantity.IdValue, false, width => AirComponentProps.SetRibWidth(component, width.Value));
                _tbHeight.ReadValue(RibPerimeterQuantity.IdValue, false, height => AirComponentProps.SetRibHeight(component, height.Value));
                _tbExplosiveMass.ReadValue(ExplosiveMassQuantity.IdValue, false, mass => AirComponentProps.SetExplosiveMass(component, mass.Value));
                _tbExplosiveFumes.ReadValue(ExplosiveFumesQuantity.IdValue, false, fumes => AirComponentProps.SetExplosiveFumes(component, fumes.Value));
                // The text is parsed again on each pass. A blank or invalid entry, such as the
                // cleared mixed-value state, leaves each item's vent period unchanged.
                _tbVentTime.ReadSelectedValueFromText();
                if (_tbVentTime.SelectedValue.HasValue && _tbVentTime.SelectedValueIsValid())
                    AirComponentProps.SetVentPeriod(component, _tbVentTime.SelectedValue.Value);
                _tbBevelLength.ReadValue(RibPerimeterQuantity.IdValue, false, length => AirComponentProps.SetBevelLength(component, length.Value));                
                // Persists the component only after all setters have run for it.
                AirComponentProps.SaveProperties(component);
            }
            // No scene command is returned; the changes go straight through SaveProperties.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }

        private void TbFumesExtraButtonClick(object sender, EventArgs e)
        {
            // Opens the dictionary form titled in the current language, keyed by the module
            // license, with entries formatted as explosive fumes quantities.
            var value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Explosive Fume Emission" : "Газовость взрывчатых веществ", ExplosiveFumesDictionaryId, AirRequirementsModule.IdValue.ModuleLicenseKey(), new QuantityDictionaryElementFormatter(ExplosiveFumesQuantity.IdValue));
            // A null result leaves the fumes box as it was. Otherwise the chosen value replaces
            // the box's contents and is written on the next Save.
            if (value == null)
                return;
            _tbExplosiveFumes.Configure(ExplosiveFumesQuantity.IdValue, value);
        }
    }
}
