/*
 * Stores and calculates heater resistance data for a network item, with most values kept per
 * ventilation mode. Each getter resolves the mode through VentModeUtils.GetVentModeId and reads
 * that mode's field for the Heaters object type. It falls back to a default when no mode resolves
 * or the field is empty. Setters write to the per-mode field, or to the item's own CustomFields
 * when no mode resolves. CalculateHeaterR chooses either the user-entered resistance or one
 * derived from surveyed flow and pressure drop. TgdHeaterAirPDelta turns that resistance and the
 * rib's flow into a pressure difference.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public static class HeaterProperties
    {
        #region Поля

        public const string HeaterRCalculationTypeProperty = "Heater.RCalculationType";
        public const string HeaterUserDefinedRProperty = "Heater.UserDefinedR";
        public const string HeaterDepressionSurveyDischargeProperty = "Heater.DepressionSurveyDischarge";
        public const string HeaterAirPDeltaProperty = "Heater.AirPDelta";

        #endregion Поля

        #region Методы

        #region Метод расчета сопротивления калорифера

        /// <summary> Получает метод расчета сопротивления калорифера. </summary>
        public static AirRCalculationTypes HeaterRCalculationType(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            // An explicit ventModeId is passed through. A null result means no mode is available,
            // and the default UserDefined is returned without reading any stored field.
            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid == null) //нет режима - вернуть значение по умолчанию
            {
                return AirRCalculationTypes.UserDefined;
            }
            var value = VentModeFieldValue(heater, (Guid)guid, HeaterRCalculationTypeProperty);
            if (value == null)
            {
                return AirRCalculationTypes.UserDefined;
            }
            // The value is stored as the enum's integer text, which Enum.Parse reads back.
            return (AirRCalculationTypes)Enum.Parse(typeof(AirRCalculationTypes), value);
        }

        /// <summary> Задает метод расчета сопротивления калорифера. </summary>
        public static void SetHeaterRCalculationType(this IRibItem heater, AirRCalculationTypes type, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            // With a mode resolved, the value goes to that mode's slot. Otherwise it is written to
            // the item's own CustomFields under the same key.
            var strType = ((int)type).ToString(CultureInfo.InvariantCulture);
            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid != null)
            {
                SetVentModeFieldValue(heater, (Guid)guid, HeaterRCalculationTypeProperty, strType);
            }
            else
            {
                heater.CustomFields[HeaterRCalculationTypeProperty] = strType;
            }
        }

        #endregion Метод расчета сопротивления калорифера

        #region Сопротивление калорифера

        /// <summary> Получает константу сопротивления калорифера. UserDefinedR </summary>
        public static double HeaterUserDefinedR(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid == null)
            {
                return 0; //нет режима - вернуть значение по умолчанию
            }
            var value = VentModeFieldValue(heater, (Guid)guid, HeaterUserDefinedRProperty);
            if (value == null)
            {
                return 0;
            }
            // The per-mode text is parsed with invariant formatting to match the setter.
            return double.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary> Задает константу сопротивления калорифера. UserDefinedR </summary>
        public static void SetHeaterUserDefinedR(this IRibItem heater, double airR, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");
            // CompareTo rejects negative values. It also orders NaN below zero, so NaN is rejected
            // as well.
            if (airR.CompareTo(0) < 0) throw new ArgumentOutOfRangeException("airR");

            var strAirR = airR.ToString(NumberFormatInfo.InvariantInfo);
            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid != null)
            {
                SetVentModeFieldValue(heater, (Guid)guid, HeaterUserDefinedRProperty, strAirR);
            }
            else
            {
                heater.CustomFields[HeaterUserDefinedRProperty] = strAirR;
            }
        }

        #endregion Сопротивление калорифера

        #region Расход при депрессионной съемке

        /// <summary> Получает расход воздушного потока. </summary>
        public static double HeaterVentSurveyQ(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            // The base flow is the item's own discharge field if present, otherwise the rib's
            // surveyed flow. A SetHeaterVentSurveyQ call made with no mode writes to this same
            // field. The base is always computed, but it is returned only when there is no mode or
            // no per-mode value.
            var q = heater.CustomFields[HeaterDepressionSurveyDischargeProperty] != null
                ? double.Parse(heater.CustomFields[HeaterDepressionSurveyDischargeProperty], NumberFormatInfo.InvariantInfo)
                : heater.Rib.VentSurveyQ();

            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid == null)
            {
                return q; //нет режима - вернуть значение по умолчанию
            }
            var value = VentModeFieldValue(heater, (Guid)guid, HeaterDepressionSurveyDischargeProperty);
            if (value == null)
            {
                return q;
            }
            // A per-mode value overrides the base flow.
            return double.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary> Задает расход воздушного потока. </summary>
        public static void SetHeaterVentSurveyQ(this IRibItem heater, double q, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");
            if (q.CompareTo(0) < 0) throw new ArgumentOutOfRangeException("q");

            // Invariant text keeps the stored value readable by the getter under any culture.
            var strQ = q.ToString(NumberFormatInfo.InvariantInfo);
            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid != null)
            {
                SetVentModeFieldValue(heater, (Guid)guid, HeaterDepressionSurveyDischargeProperty, strQ);
            }
            else
            {
                heater.CustomFields[HeaterDepressionSurveyDischargeProperty] = strQ;
            }
        }

        #endregion Расход при депрессионной съемке

        #region Разница давлений при депрессионной съемке

        /// <summary> Получает разницу атм полного давления. </summary>
        public static double HeaterAirPDelta(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid == null)
            {
                return 0; //нет режима - вернуть значение по умолчанию
            }
            var value = VentModeFieldValue(heater, (Guid)guid, HeaterAirPDeltaProperty);
            if (value == null)
            {
                return 0;
            }
            return double.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        /// <summary> Задает разницу атм полного давления. </summary>
        public static void SetHeaterAirPDelta(this IRibItem heater, double deltaP, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");
            if (deltaP.CompareTo(0) < 0) throw new ArgumentOutOfRangeException("deltaP");

            var strDeltaP = deltaP.ToString(NumberFormatInfo.InvariantInfo);
            var guid = VentModeUtils.GetVentModeId(ventModeId);
            if (guid != null)
            {
                SetVentModeFieldValue(heater, (Guid)guid, HeaterAirPDeltaProperty, strDeltaP);
            }
            else
            {
                heater.CustomFields[HeaterAirPDeltaProperty] = strDeltaP;
            }
        }

        #endregion Разница давлений при депрессионной съемке

        #endregion Методы

        #region Вычисления

        #region сопротивление по результатам депрессионной съемки

        /// <summary> Вычисляет сопротивление по результатам депрессионной съемки. </summary>
        public static double CalculateHeaterVentSurveyR(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            // Both inputs come from the same mode, so the resistance belongs to that mode.
            var q = heater.HeaterVentSurveyQ(ventModeId);
            var deltaP = heater.HeaterAirPDelta(ventModeId);

            // Square-law resistance, R = ΔP / Q². For example, 50 Pa at 5 m³/s gives 50 / 25 = 2.
            // A flow whose magnitude is within Double.Epsilon of zero yields 0 instead of a
            // division by zero.
            return Math.Abs(q) > Double.Epsilon ? deltaP / (q * q) : 0;
        }

        #endregion

        #region сопротивление

        /// <summary> Вычисляет сопротивление калорифера. </summary>
        public static double CalculateHeaterR(this IRibItem heater, Guid? ventModeId = null)
        {
            // Items whose template lacks the heater flag contribute no resistance, whatever values
            // are stored.
            if (!heater.Template.HasPropertyEnabled(RibItemTemplateBase.IsHeaterProperty))
            {
                return 0;
            }

            double airR;

            // Either branch reads only the value for the same mode. Any other calculation type
            // gives zero resistance.
            switch (heater.HeaterRCalculationType(ventModeId))
            {
                case AirRCalculationTypes.BySurvey:
                    airR = heater.CalculateHeaterVentSurveyR(ventModeId);
                    break;
                case AirRCalculationTypes.UserDefined:
                    airR = heater.HeaterUserDefinedR(ventModeId);
                    break;
                default:
                    airR = 0;
                    break;
            }

            // The result is capped at this fixed upper value.
            return Math.Min(airR, 5098.581064889641);
        }

        #endregion сопротивление

        #region Итоговая разница давлений

        /// <summary> Вычисляет итоговую разницу давлений, Па. </summary>
        public static double TgdHeaterAirPDelta(this IRibItem heater, Guid? ventModeId = null)
        {
            if (heater == null) throw new ArgumentNullException("heater");

            // The resistance is resolved before the rib check, and with no rib the result is 0
            // anyway.
            var airR = heater.CalculateHeaterR(ventModeId);

            if (heater.Rib == null)
            {
                return 0;
            }

            var q = heater.Rib.TgdQ();

            // The pressure difference scales with the square of the flow, so flow direction does
            // not change the sign. For example, Q = 5 m³/s and R = 2 give 5 × 5 × 2 = 50 Pa.
            return q * q * airR;
        }

        #endregion Итоговая разница давлений

        #endregion Вычисления

        #region Методы

        #region шаблоны

        /// <summary>
        /// Fixes the object type to Heaters for every per-mode read in this class.
        /// </summary>
        private static string VentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName)
        {
            return VentModeUtils.VentModeFieldValue(ribItem, VentModeObjectTypes.Heaters, modeId, fieldName);
        }

        /// <summary>
        /// Fixes the object type to Heaters for every per-mode write in this class.
        /// </summary>
        private static void SetVentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName, string value)
        {
            VentModeUtils.SetVentModeFieldValue(ribItem, VentModeObjectTypes.Heaters, modeId, fieldName, value);
        }

        #endregion шаблоны
    }

    #endregion Методы
}
