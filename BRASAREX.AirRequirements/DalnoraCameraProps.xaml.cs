/*
 * Serves as the properties panel for a chamber component while the Dalnora calculation method is
 * active. IsApplicable decides whether the section is shown. The public Initialize overloads fill
 * a shared list of edited components, taken either from the whole scene selection or from one
 * given component. The private Initialize then wraps that list in a DalnoraCameraPropsVM as the
 * data context and attaches range validators to the numeric text boxes. Save asks every numeric
 * box to read its value from its text and hands back no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirRequirements.Units.Dalnora.Gas_reservoirs;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Панель свойств технологической камеры
    /// </summary>
    internal partial class DalnoraCameraProps : IAirComponentPropsSection
    {
        /// <summary>
        /// Fixed section identifier returned by Id; the current method's SupressedPropsSectionIds
        /// list is matched against it to hide the section.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0fbb25e5-39b7-4cf0-b950-a0487b70ce52");

        /// <summary>
        /// Components being edited, shared by both public Initialize overloads and passed to the
        /// view model; it is cleared on each initialization, so components from an earlier
        /// selection never carry over.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// Range error messages; the validators choose between them each time they run, so a
        /// language switch after initialization still shows the matching text.
        /// </summary>
        private readonly string _validationRangeTextRu = "Значение не входит в допустимый диапазон";
        private readonly string _validationRangeTextEn = "The value is not within the valid range";

        /// <summary>
        /// Конструктор
        /// </summary>
        public DalnoraCameraProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection implementation

        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Позиция на панели свойств
        /// </summary>
        public double OrderIndex => -1;

        /// <summary>
        /// Отображаемое имя
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Service Camera" : "Технологическая камера";

        /// <summary>
        /// Идентификатор вкладки
        /// </summary>
        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        /// <summary>
        /// Отображаемое имя вкладки
        /// </summary>
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Позиция вкладки на панели свойств
        /// </summary>
        public double TabOrderIndex => 1;

        /// <summary>
        /// Элемент управления панелью
        /// </summary>
        public FrameworkElement UI => this;

        /// <summary>
        /// Проверяет, применим ли раздел для указанного объекта
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            // The active calculation method can hide this section by listing its Id, and this
            // check wins over every other one.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
            {
                return false;
            }

            // Only rib items can be chambers here; any other scene object, including null, is
            // rejected without an exception.
            if (!(visualObject is IRibItem item))
            {
                return false;
            }

            // Wraps the rib item so the component overload can check its type id and the active
            // method id.
            return IsApplicable(new RibItemComponent(item));
        }

        #endregion

        #region IPresentationManagerPropsSection implementation

        /// <summary>
        /// Проверяет, применим ли раздел для указанного оборудования вентиляционной сети
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            // The section applies only to chambers, and only while the active calculation method
            // is Dalnora. Switching method hides it even for chambers.
            return component.TypeId == Camera.IdValue &&
                   AirService.Default.MethodId == DalnoraMethod.IdValue;
        }

        /// <summary>
        /// Выделенные объекты
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        /// <summary>
        /// Регистрация обработчиков событий окружения
        /// </summary>
        public void RegisterEventHandlers()
        {
        }

        #endregion

        #region IAirComponentPropsSection implementation

        /// <summary>
        /// Инициализация свойствами объекта
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            // The visualObject argument is only null-checked; the edited set is rebuilt from every
            // applicable selected object, so a multi-selection is edited together.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);

            Initialize();
        }

        /// <summary>
        /// Инициализация свойствами объекта
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            _editedItems.Clear();
            // Here exactly one component is edited, regardless of the scene selection.
            _editedItems.Add(component);

            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, the data context and validators are left as they were.
            if (!_editedItems.Any())
            {
                return;
            }

            // A new view model is built from the current list each time, replacing the previous
            // data context.
            DataContext = new DalnoraCameraPropsVM(_editedItems);

            #region Validators for SmartNumericTextBox

            // Each rule returns a CheckResult whose first argument is true when the value lies
            // outside the range. Entered values are converted with IoC.UnitInternalValue before
            // comparison, so the bounds 0 and 100000 are in internal units rather than in the unit
            // the box displays. Both ends are allowed: an internal value of 100000 passes and
            // 100000.1 fails.
            _tbRibVolume.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(RibVolumeQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(RibVolumeQuantity.IdValue, d, false) > 100000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbElectrodeConsumption.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, d, false) > 500,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            // Count fields compare the entered number directly, with no unit conversion: 0 to 1000
            // inclusive is accepted, so -1 or 1001 fails.
            _tbElectricWeldingPostCount.AddValidationRule(
                (d) => new CheckResult(d < 0 || d > 1000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbAcetyleneConsumption.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(AcetyleneConsumptionQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(AcetyleneConsumptionQuantity.IdValue, d, false) > 500,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbGasWeldingPostCount.AddValidationRule(
                (d) => new CheckResult(d < 0 || d > 1000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbExhaustHoodCount.AddValidationRule(
                (d) => new CheckResult(d < 0 || d > 1000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            // Hood area uses the rib cross-section area quantity for its unit conversion, with an
            // upper bound of 300 internal units.
            _tbExhaustHoodArea.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, d, false) > 300,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbGrindingMachineCount.AddValidationRule(
                (d) => new CheckResult(d < 0 || d > 1000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbAbrasiveWheelDiameter.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(AbrasiveWheelDQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(AbrasiveWheelDQuantity.IdValue, d, false) > 2000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbKeroseneCutterPostCount.AddValidationRule(
                (d) => new CheckResult(d < 0 || d > 1000,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            _tbKeroseneCutterConsumption.AddValidationRule(
                (d) => new CheckResult(IoC.UnitInternalValue(KeroseneConsumptionQuantity.IdValue, d, false) < 0 ||
                                       IoC.UnitInternalValue(KeroseneConsumptionQuantity.IdValue, d, false) > 500,
                    IoC.Language.IsEnglish ? _validationRangeTextEn : _validationRangeTextRu));

            #endregion
        }

        public ISceneCommand Save()
        {
            // Each numeric box, including the people count, is asked to read its selected value
            // from its current text.
            _tbPeopleCount.ReadSelectedValueFromText();
            _tbRibVolume.ReadSelectedValueFromText();
            _tbElectrodeConsumption.ReadSelectedValueFromText();
            _tbElectricWeldingPostCount.ReadSelectedValueFromText();
            _tbAcetyleneConsumption.ReadSelectedValueFromText();
            _tbGasWeldingPostCount.ReadSelectedValueFromText();
            _tbExhaustHoodCount.ReadSelectedValueFromText();
            _tbExhaustHoodArea.ReadSelectedValueFromText();
            _tbGrindingMachineCount.ReadSelectedValueFromText();
            _tbAbrasiveWheelDiameter.ReadSelectedValueFromText();
            _tbKeroseneCutterConsumption.ReadSelectedValueFromText();
            _tbKeroseneCutterPostCount.ReadSelectedValueFromText();

            // Returns null instead of a scene command, so any caller that records or runs the
            // result has to accept null.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion
    }
}
