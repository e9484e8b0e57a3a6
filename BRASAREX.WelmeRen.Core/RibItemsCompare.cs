/*
 * Supplies the rib-item part of the real-object comparison: captions for each compared field, unit
 * quantity ids for the numeric fields, and the code that reads each field's value from a visual
 * object. GetFieldValue casts the object to IRibItem and reads fan data through FanProperties and
 * bulkhead data through BulkheadProperties. Numeric values pass through the inherited
 * GetFieldValueWithUnit together with the field, which pairs them with the unit ids in FieldUnits.
 * Direction, FanTemplate and FanCurves are marked as label-only, and display and default values
 * are always empty.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Класс для сравнения перемычек в окне "Сравнение реальных объектов"
    /// </summary>
    internal class RibItemsCompare : CompareBase
    {
        private static readonly Guid AirPermeabilityQuantityId = new Guid("{294C45D2-161F-4B5F-B399-B250A46433A5}");

        /// <summary>
        /// The language is read once per instance, when this initializer runs, so captions keep the
        /// language that was active at construction.
        /// </summary>
        protected override Dictionary<ComparedFields, string> FieldLabels { get; } = new Dictionary<ComparedFields, string>
        {
            { ComparedFields.Direction, IoC.LanguageIsEnglish ? "Direction" : "Направление" },
            { ComparedFields.FanType, IoC.LanguageIsEnglish ? "Fan type": "Тип вентилятора" },
            { ComparedFields.FanTemplate, IoC.LanguageIsEnglish ?  "Fan template" : "Шаблон вентилятора" },
            { ComparedFields.FanCurves, IoC.LanguageIsEnglish ?  "Fan curves" : "Лопатки вентилятора" },
            { ComparedFields.FanSpeed, IoC.LanguageIsEnglish ?  "Speed" : "Скорость" },
            { ComparedFields.FanPressure, IoC.LanguageIsEnglish ? "Pressure" : "Напор" },
            { ComparedFields.RType, IoC.LanguageIsEnglish ? "Type of aerodynamic resistance calculation" : "Тип расчета аэродинамического сопротивления" },
            { ComparedFields.BulkheadR, IoC.LanguageIsEnglish ? "Resistance" : "Сопротивление" },
            { ComparedFields.AirPermeability,  IoC.LanguageIsEnglish ? "Air permeability" : "Воздухопроницаемость"},
            { ComparedFields.VentWindowArea,  IoC.LanguageIsEnglish ? "Vent window area" : "Площадь вентокна"}
        };

        /// <summary>
        /// Only the fields passed to GetFieldValueWithUnit need an entry here; text and id fields
        /// have none.
        /// </summary>
        protected override Dictionary<ComparedFields, Guid> FieldUnits { get; } = new Dictionary<ComparedFields, Guid>
        {
            { ComparedFields.FanSpeed, FanImpellerSpeedQuantity.IdValue },
            { ComparedFields.FanPressure, FanPressureQuantity.IdValue },
            { ComparedFields.BulkheadR, AirResistanceQuantity.IdValue },
            { ComparedFields.AirPermeability, AirPermeabilityQuantityId },
            { ComparedFields.VentWindowArea, RibCrossAreaQuantity.IdValue}
        };

        /// <summary>
        /// Создает экземпляр класса для сравнения перемычек
        /// </summary>
        public RibItemsCompare()
        {
        }


        protected override string GetFieldValue(IVisualObject visualObject, ComparedFields field)
        {
            // Any object that is not an IRibItem, including null, fails the cast and ends in the
            // exception below.
            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            string fieldValue;
            switch (field)
            {
                case ComparedFields.Direction:
                    // The bool formats as "True" or "False", so the compared text is not
                    // localized.
                    fieldValue = ribItem.IsReversed.ToString();
                    break;
                case ComparedFields.FanType:
                    fieldValue = GetFanType(FanProperties.FanType(ribItem));
                    break;
                case ComparedFields.FanTemplate:
                    // Template and curve ids are compared as raw id text; GetFieldOnlyLabel marks
                    // both fields as label-only.
                    fieldValue = FanProperties.FanTemplateId(ribItem).ToString();
                    break;
                case ComparedFields.FanCurves:
                    fieldValue = FanProperties.FanCurveId(ribItem).ToString();
                    break;
                case ComparedFields.FanSpeed:
                    fieldValue = GetFieldValueWithUnit(FanProperties.FanSpeed(ribItem), field);
                    break;
                case ComparedFields.FanPressure:
                    fieldValue = GetFieldValueWithUnit(FanProperties.FanFixedPressure(ribItem), field);
                    break;
                case ComparedFields.RType:
                    fieldValue = GetAerodynamicResistanceCalculation(BulkheadProperties.RCalculationType(ribItem));
                    break;
                case ComparedFields.BulkheadR:
                    fieldValue = GetFieldValueWithUnit(BulkheadProperties.CalculateBulkheadR(ribItem), field);
                    break;
                case ComparedFields.AirPermeability:
                    // A user-defined seal permeability takes precedence; otherwise the default
                    // service looks up the value by the rib's item code.
                    var airPermeability = BulkheadProperties.SealPermeabilityIsUserDefined(ribItem)
                        ? BulkheadProperties.SealUserDefinedPermeability(ribItem)
                        : BulkheadPermeabilityService.Default.AirPermeability(ribItem.ItemCode).AirPermeability;
                    fieldValue = GetFieldValueWithUnit(airPermeability, field);
                    break;
                case ComparedFields.VentWindowArea:
                    fieldValue = GetFieldValueWithUnit(BulkheadProperties.VentWindowArea(ribItem), field);
                    break;
                default:
                    // Fields this class does not handle give an empty string instead of throwing.
                    fieldValue = string.Empty;
                    break;
            }

            return fieldValue;
        }

        protected override string GetFieldDisplayValue(IVisualObject visualObject, ComparedFields field)
        {
            // Rib items have no separate display value, so this is empty for every field.
            return string.Empty;
        }

        protected override string GetFieldDefaultValue(ComparedFields field)
        {
            return string.Empty;
        }

        protected override bool GetFieldOnlyLabel(ComparedFields field)
        {
            // True only for these three fields, the ones whose values are the bool text or raw ids
            // built above.
            return
                field == ComparedFields.Direction ||
                field == ComparedFields.FanTemplate ||
                field == ComparedFields.FanCurves;
        }

        /// <summary>
        /// Language is checked on every call, unlike the captions, which are fixed at construction.
        /// </summary>
        private static string GetFanType(FanTypes type)
        {
            var curve = IoC.LanguageIsEnglish ? "Pressure curve" : "Напорная характеристика";
            var fixedQuantity = IoC.LanguageIsEnglish ? "Fixed quantity" : "Постоянный расход";
            var fixedPressure = IoC.LanguageIsEnglish ? "Fixed pressure" : "Постоянный напор";
            // Any type other than PressureCurve or FixedQ falls through to the fixed-pressure
            // text.
            return type == FanTypes.PressureCurve ? curve :
                type == FanTypes.FixedQ ? fixedQuantity :
                fixedPressure;
        }
    }
}
