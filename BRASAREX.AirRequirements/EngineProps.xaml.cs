/*
 * Property-editing panel for combustion-engine components, shown in a tab of the component
 * properties UI. Initialize fills a working list either from the engine items in the scene
 * selection or from one given component. It then loads power, engine type, volume and duty cycle
 * into the controls, showing a shared value only when all items agree. Save writes the control
 * values back into every listed component and persists it. Control changes made outside loading
 * trigger an immediate save and a shell event, so the list must be filled through Initialize
 * before edits reach any component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// EngineProps.xaml
    /// </summary>
    internal partial class EngineProps : IAirComponentPropsSection
    {
        public static readonly Guid IdValue = new Guid("3c8717df-3f10-4336-a204-8b78d4d8a065");

        public readonly Guid EnginePowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");

        public static readonly Guid ChangeExplosionSettingsEventId = new Guid("2a3ebbc3-51e5-41eb-8910-8ce6cf190b76");

        /// <summary>
        /// Components the panel currently edits. Each public Initialize refills it and Save walks
        /// it in order, so an empty list makes Save do nothing.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// True only while Initialize pushes values into the controls, so the change handler
        /// ignores those programmatic updates instead of saving half-loaded state.
        /// </summary>
        private bool _isLoaded;

        public EngineProps()
        {
            InitializeComponent();
        }

        #region IAirComponentPropsSection Members

        public Guid Id
        {
            get { return IdValue; }
        }

        public double OrderIndex
        {
            get { return -1; }
        }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Combustion Engine";
                return "Двигатель внутреннего сгорания";
            }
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


        /// <summary>
        /// Three gates apply in order: the air service must not suppress this section, the object
        /// must be a rib item, and the wrapped component must be of the engine type.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            // Это секция свойств оборудования, если выбранный объект - оборудование, и секция не отключена модулем
            if ((AirService.Default.Method().SupressedPropsSectionIds).Contains(Id))
                return false;

            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;

            return IsApplicable(new RibItemComponent(ribItem));
        }


        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            return component.TypeId == Engine.IdValue;
        }


        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get
            {
                // Rebuilt on every read from the current scene selection. It keeps only objects
                // that pass IsApplicable and wraps each rib item in a new component.
                return from i in IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>()
                       select new RibItemComponent(i);
            }
        }


        public void RegisterEventHandlers()
        {
        }


        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // запоминаем интересующие нас объекты
            _editedItems.Clear();
            // The edited set comes from the whole scene selection, not only the passed object, so
            // several selected engines are edited together.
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
            // With nothing to edit, the controls keep their previous contents and no save or event
            // happens.
            if (!_editedItems.Any())
                return;

            _isLoaded = true;

            IAirComponent firstItem = _editedItems.First();

            // мощность
            UIControlHelpers.Configure(_tbPower, EnginePowerQuantity.IdValue, _editedItems, i => AirComponentProps.EnginePower(i, 95), 0.01);

            // тип двигателя
            if (_editedItems.All(i => AirComponentProps.EngineType(i) == AirComponentProps.EngineType(firstItem)))
                switch (AirComponentProps.EngineType(firstItem))
                {
                    // Index 0 is diesel and 1 is gasoline, matching Save. A shared type outside
                    // these cases leaves the combo box selection as it was, while mixed types
                    // clear it to -1.
                    case EngineTypes.Diesel:
                        _cbEngineType.SelectedIndex = 0;
                        break;
                    case EngineTypes.Gasoline:
                        _cbEngineType.SelectedIndex = 1;
                        break;
                }
            else
                _cbEngineType.SelectedIndex = -1;

            UIControlHelpers.Configure(_tbVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);
            // Duty cycles count as equal when within 0.1 of the first item's value. The control
            // shows the stored value divided by 60, so a stored 90 appears as 1.5, and Save
            // multiplies by 60 again. If the items disagree, the control is left empty.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.DutyCycle(i) - AirComponentProps.DutyCycle(firstItem)) < 0.1))
                _tbDutyCycle.SetSelectedValue(AirComponentProps.DutyCycle(firstItem) / 60);
            else
                _tbDutyCycle.SetSelectedValue(null);

            // This is reset before the recalculation call so that later user edits reach
            // OnSelectedValueChanged. The call itself saves the freshly loaded values into every
            // item and raises the shell event once.
            _isLoaded = false;
            UpdateCalculatedInitialPressure();
        }


        public ISceneCommand Save()
        {
            // Each control's value is applied to every edited component, so a multi-selection
            // receives identical settings.
            for (int k = 0; k < _editedItems.Count; k++)
            {
                IAirComponent component = _editedItems[k];

                UIControlHelpers.ReadValue(_tbPower, EnginePowerQuantity.IdValue, false, 
                                           power => AirComponentProps.SetEnginePower(component, power.Value));

                // Engine type is written only for indices 0 and 1, so a cleared selection (-1)
                // keeps each component's own type.
                switch (_cbEngineType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetEngineType(component, EngineTypes.Diesel);
                        break;
                    case 1:
                        AirComponentProps.SetEngineType(component, EngineTypes.Gasoline);
                        break;
                }

                UIControlHelpers.ReadValue(_tbVolume, RibVolumeQuantity.IdValue, false, 
                                           volume => AirComponentProps.SetRibVolume(component, volume.Value));
                // The duty-cycle text is parsed again for each component. Only a present, valid
                // value is stored, scaled back by 60.
                _tbDutyCycle.ReadSelectedValueFromText();
                if (_tbDutyCycle.SelectedValue != null && _tbDutyCycle.SelectedValueIsValid())
                    AirComponentProps.SetDutyCycle(component, _tbDutyCycle.SelectedValue.Value * 60);

                // Persists the component after all of its properties have been set.
                AirComponentProps.SaveProperties(component);
            }
            // No scene command is returned; the changes have already been applied directly to the
            // components.
            return null;
        }


        public bool PanelIsVisible { get; set; }


        public bool IsResizable
        {
            get { return false; }
        }


        #endregion IAirComponentPropsSection Members

        private void TbPowerExtraButtonClick(object sender, EventArgs e)
        {
            // Opens the engine power dictionary picker with a title in the current UI language. A
            // dismissed picker returns no value and leaves the power box unchanged; otherwise the
            // chosen value goes into it.
            double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Engine Power" : "Мощность двигателей", EnginePowerDictionaryId,
                ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));
            if (!value.HasValue)
                return;
            UIControlHelpers.Configure(_tbPower, EnginePowerQuantity.IdValue, value);
        }


        private void OnSelectedValueChanged(object sender, EventArgs eventArgs)
        {
            // Changes caused by Initialize are ignored, while user changes are saved at once.
            if (_isLoaded)
                return;
            UpdateCalculatedInitialPressure();
        }

        private void UpdateCalculatedInitialPressure()
        {
            // Save runs before the event so that listeners see the updated component values.
            Save();
            IoC.Shell.RaiseShellEvent(ChangeExplosionSettingsEventId);
        }
    }
}
