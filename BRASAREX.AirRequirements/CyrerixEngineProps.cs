/*
 * Edits the power of combustion engine components while the Cyrerix method is active, as a section
 * of the properties panel. The host calls IsApplicable to decide whether the section shows for a
 * visual object or a component. Either Initialize overload rebuilds _editedItems and loads the
 * power box from those items. Save then writes the box value back to every item in that list, so
 * Initialize must run first. The dictionary button only changes the box text.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
    internal partial class CyrerixEngineProps : UserControl, IAirComponentPropsSection
    {
        #region Fields

        /// <summary>
        /// Returned by Id, so listing this value in the active method's suppressed section ids
        /// hides the section.
        /// </summary>
        public static readonly Guid IdValue = new Guid("627cc536-b1c9-4661-8a27-2cdbc9475594");
        /// <summary>
        /// Dictionary key for the engine power lookup form; unlike IdValue it is an instance field.
        /// </summary>
        public readonly Guid EnginePowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");

        /// <summary>
        /// The components the panel edits; each Initialize overload replaces its contents, and Save
        /// walks all of them.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        #endregion

        #region Constructors

        public CyrerixEngineProps()
        {
            InitializeComponent();
        }

        #endregion

        #region IVisualObjectPropertiesSection

        #region Properties

        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => !IoC.LanguageIsEnglish ? "Двигатель внутреннего сгорания" : "Combustion Engine";

        /// <summary>
        /// A new Guid is built on each read, but its value is always the same.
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
            // Suppression is checked first, so a suppressed section stays hidden even for engine
            // items.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;

            // Any object that is not a rib item is rejected before it is wrapped as a component.
            if (!(visualObject is IRibItem item))
                return false;

            return IsApplicable(new RibItemComponent(item));
        }

        public void RegisterEventHandlers()
        {
        }

        #endregion

        #endregion

        #region IAirComponentPropsSection

        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException(nameof(component));

            // Engine components qualify only while the Cyrerix method is active.
            return component.TypeId == Engine.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;
        }

        /// <summary>
        /// Each read re-filters the current scene selection through IsApplicable, so only
        /// applicable rib items are wrapped.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            // The argument is only null-checked; the edited list comes from the whole current
            // selection, not from that object alone.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);

            Initialize();
        }

        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
                throw new ArgumentNullException(nameof(component));

            _editedItems.Clear();
            _editedItems.Add(component);

            Initialize();
        }

        private void Initialize()
        {
            // With no items the power box keeps whatever it showed before.
            if (!_editedItems.Any())
                return;

            // The 95 passed to EnginePower is taken as the value used when a component has no
            // stored power.
            UIControlHelpers.Configure(_tbPower, EnginePowerQuantity.IdValue, _editedItems, i => AirComponentProps.EnginePower(i, 95), 0.01);
        }

        /// <summary>
        /// Every edited component receives the same box value and is saved in turn; the method
        /// returns null rather than a scene command.
        /// </summary>
        public ISceneCommand Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];

                // The callback captures the component variable declared in this iteration, so each
                // call writes to its own item.
                UIControlHelpers.ReadValue(_tbPower, EnginePowerQuantity.IdValue, false, power => AirComponentProps.SetEnginePower(component, power.Value));

                AirComponentProps.SaveProperties(component);
            }

            return null;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Fills the power box from the engine power dictionary; the form runs under this module's
        /// license key.
        /// </summary>
        private void TbPowerExtraButtonClick(object sender, EventArgs e)
        {
            // The caption follows the UI language, and the license key is derived from this
            // module's id.
            var power = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Engine Power": "Номинальная мощность двигателя",
                EnginePowerDictionaryId, AirRequirementsModule.IdValue.ModuleLicenseKey(),
                new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));

            // A cancelled dictionary pick leaves the box unchanged.
            if (!power.HasValue)
                return;

            // This only fills the text box; components change only when Save runs.
            UIControlHelpers.Configure(_tbPower, EnginePowerQuantity.IdValue, power);
        }

        #endregion
    }
}
