/*
 * Reads and writes the settings of a fan attached to a rib, and builds the pressure and power
 * models that the airflow calculation evaluates. Each setting is kept as an invariant-culture
 * string in the item's CustomFields. Most getters first read that base value. When
 * VentModeUtils.GetVentModeId yields a ventilation-mode id, they then let a per-mode value, read
 * through the private helpers at the end, override it. Setters write to the per-mode store when a
 * mode id resolves and to CustomFields otherwise. FanPressure and FanPower stack wrapper models
 * from the template, curve, speed, installation geometry and parallel count, and the Calculate
 * methods and FanQ evaluate them at the rib's airflow. AirflowConversion and the recirculation
 * contour also keep a parsed copy in the item's indexer as a cache, so their setters update both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRASAREX.WelmeRen.Common;
using System.Globalization;

namespace BRASAREX.AirflowProperties
{
    public static class FanProperties
    {
        /// <summary>
        /// Максимальная длина конфузора, м
        /// </summary>
        private const double ConfusorMaxLength = 5;

        /// <summary>
        /// Keys under which each setting is stored, both in CustomFields and per ventilation mode;
        /// changing a key string leaves values already saved under the old key unread.
        /// </summary>
        private const string FanTypeField = "Airflow.VentilatorType";
        private const string FanFixedPressureField = "Airflow.IdealVentilatorPressure";
        private const string FixedPFanEfficiencyField = "Airflow.IdealVentilatorEfficiency";
        private const string FanTemplateIdField = "Airflow.VentilatorTemplateId";
        private const string FanCurveIdField = "Airflow.VentilatorCharacteristicId";
        private const string FanSpeedField = "Airflow.VentilatorSpeed";
        private const string FansInParallelField = "Airflow.VentilatorsInParallel";
        private const string HasConfusorField = "Airflow.HasConfusor";
        private const string ConfusorLengthField = "Airflow.ConfusorLength";
        private const string ConfusorDiameterField = "Airflow.ConfusorDiameter";
        private const string FanInstallationTypeField = "Airflow.VentilatorInstallationType";
        private const string MixingChamberDiameterField = "Airflow.MixingChamberDiameter";
        private const string FanBulkheadResistanceField = "Airflow.VentilatorBulkheadResistance";
        private const string FanQIsUserDefinedField = "Airflow.VentilatorQIsUserDefined";
        private const string FanUserDefinedQField = "Airflow.VentilatorUserDefinedQ";
        private const string RecirculationRibIdsField = "Airflow.RecirculationContourRibIds";
        private const string FanFixedQField = "Airflow.VentilatorFixedQ";
        private const string FixedQFanEfficiencyField = "Airflow.FixedQFanEfficiency";
        private const string AirflowFanPressureField = "Airflow.FanPressure";
        private const string AirflowConverionField = "Air.AirflowConverion";

        /// <summary>
        /// Efficiency for a fixed-airflow fan. The base field is parsed when non-empty, else 0.65
        /// is used. A non-empty per-mode string replaces it, while an empty or missing one falls
        /// back to the base.
        /// </summary>
        public static double FixedQFanEfficiency(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string efficiencyStr = fan.CustomFields[FixedQFanEfficiencyField];
            double defaultValue = !string.IsNullOrEmpty(efficiencyStr) ? double.Parse(efficiencyStr, CultureInfo.InvariantCulture) : 0.65;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FixedQFanEfficiencyField);
                // Example: base "0.7" and no per-mode value gives 0.7; base empty and per-mode
                // "0.8" gives 0.8.
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Values outside (0, 1] are dropped without error, so 0 or 1.2 leaves the stored
        /// efficiency unchanged.
        /// </summary>
        public static void SetFixedQFanEfficiency(this IRibItem fan, double efficiency, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (efficiency <= 0 || efficiency > 1)
            {
                return;
            }

            // With a mode id the value goes only into that mode's store; the base CustomFields
            // value, which modes without their own value fall back to, is not touched.
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FixedQFanEfficiencyField, efficiency.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FixedQFanEfficiencyField] = efficiency.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Not per-mode: the stored value is returned, and an absent key gives 0. A present key
        /// holding null is also read as 0 through the "0" substitute.
        /// </summary>
        public static double AirflowFanPressure(this IRibItem fan)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan.CustomFields.HasField(AirflowFanPressureField))
            {
                string valueStr = fan.CustomFields[AirflowFanPressureField];
                return double.Parse(valueStr ?? "0", CultureInfo.InvariantCulture);
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Writes only the base field, since this value has no per-mode variant.
        /// </summary>
        public static void SetAirflowFanPressure(this IRibItem fan, double value)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            fan.CustomFields[AirflowFanPressureField] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fixed airflow: the base is parsed when non-empty, else 0. A non-empty per-mode string
        /// overrides it.
        /// </summary>
        public static double FanFixedQ(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            double defaultValue = 0.0;

            string fixedQStr = fan.CustomFields[FanFixedQField];
            if (!string.IsNullOrEmpty(fixedQStr))
            {
                defaultValue = double.Parse(fixedQStr, CultureInfo.InvariantCulture);
            }
            else
            {
                defaultValue = 0.0;
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanFixedQField);
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanFixedQ(this IRibItem fan, double fixedQ, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            // Negative airflow is ignored rather than stored, so the previous value stays; 0 is
            // accepted.
            if (fixedQ < 0)
            {
                return;
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanFixedQField, fixedQ.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FanFixedQField] = fixedQ.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Stored as the enum's integer. A missing or empty base gives 0 cast to FanTypes, and a
        /// non-empty per-mode value overrides it.
        /// </summary>
        public static FanTypes FanType(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string fanTypeStr = fan.CustomFields[FanTypeField];
            // int.Parse means any stored text must be numeric, which SetFanType keeps by writing
            // the underlying number.
            int defaultValue = !string.IsNullOrEmpty(fanTypeStr)
                ? int.Parse(fanTypeStr, CultureInfo.InvariantCulture)
                : 0;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanTypeField);
                return (string.IsNullOrEmpty(strValue))
                    ? (FanTypes)defaultValue
                    : (FanTypes)int.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return (FanTypes)defaultValue;
            }
        }

        public static void SetFanType(this IRibItem fan, FanTypes value, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            // Convert.ToInt32 turns the enum into its underlying number so FanType can int.Parse
            // it back.
            string strValue = Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanTypeField, strValue);
            }
            else
            {
                fan.CustomFields[FanTypeField] = strValue;
            }
        }

        /// <summary>
        /// Base fixed pressure with negatives clamped to 0 and an absent key giving 0; for example,
        /// a stored "-50" reads as 0. It has no null check of its own and is reached only after
        /// FanFixedPressure checks fan.
        /// </summary>
        private static double FanFixedPressureDefaultValue(this IRibItem fan)
        {
            if (fan.CustomFields.HasField(FanFixedPressureField))
            {
                double d = double.Parse(fan.CustomFields[FanFixedPressureField], CultureInfo.InvariantCulture);
                return d >= 0 ? d : 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only a null per-mode value falls back to the base here, and a negative per-mode value
        /// also falls back. Example: base 300 with mode "-20" gives 300; with mode "250" it gives
        /// 250.
        /// </summary>
        public static double FanFixedPressure(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            double defaultValue = fan.FanFixedPressureDefaultValue();

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanFixedPressureField);
                double d = (strValue == null) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
                return (d >= 0) ? d : defaultValue;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// No range check on write; negatives are stored and filtered only when read.
        /// </summary>
        public static void SetFanFixedPressure(this IRibItem fan, double value, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanFixedPressureField, value.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FanFixedPressureField] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public static double FixedPFanEfficiency(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string efficiencyStr = fan.CustomFields[FixedPFanEfficiencyField];
            double defaultValue = !string.IsNullOrEmpty(efficiencyStr) ? double.Parse(efficiencyStr, CultureInfo.InvariantCulture) : 0.65;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FixedPFanEfficiencyField);
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFixedPFanEfficiency(this IRibItem fan, double efficiency, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (efficiency <= 0 || efficiency > 1)
            {
                return;
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FixedPFanEfficiencyField, efficiency.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FixedPFanEfficiencyField] = efficiency.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The base id is parsed with Guid.Parse whenever the key exists, and a non-null per-mode
        /// string overrides it. When neither exists the result is null, which FanTemplate turns
        /// into an empty template.
        /// </summary>
        public static Guid? FanTemplateId(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? defaultValue = fan.CustomFields.HasField(FanTemplateIdField)
                ? Guid.Parse(fan.CustomFields[FanTemplateIdField])
                : (Guid?)null;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanTemplateIdField);
                // An empty per-mode string is not treated as missing here; it goes to Guid.Parse.
                return (strValue == null) ? defaultValue : Guid.Parse(strValue);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanTemplateId(this IRibItem fan, Guid templateId, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanTemplateIdField, templateId.ToString());
            }
            else
            {
                fan.CustomFields[FanTemplateIdField] = templateId.ToString();
            }
        }

        /// <summary>
        /// Same base-then-mode layering as FanTemplateId; FanCurve uses the id to pick a curve
        /// inside the current template.
        /// </summary>
        public static Guid? FanCurveId(this IRibItem fan, Guid? ventModeId = null)
        {
            Guid? defaultValue = fan.CustomFields.HasField(FanCurveIdField)
                ? Guid.Parse(fan.CustomFields[FanCurveIdField])
                : (Guid?)null;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanCurveIdField);
                return (strValue == null) ? defaultValue : Guid.Parse(strValue);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanCurveId(this IRibItem fan, Guid curveId, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanCurveIdField, curveId.ToString());
            }
            else
            {
                fan.CustomFields[FanCurveIdField] = curveId.ToString();
            }
        }

        /// <summary>
        /// The speed starts from the base field when it is not null, else the template's MaxSpeed.
        /// A non-null per-mode value then replaces it, and finally the result is clamped into
        /// [MinSpeed, MaxSpeed]. Example: range 600 to 1000 with stored 1200 gives 1000, and stored
        /// 400 gives 600.
        /// </summary>
        public static double FanSpeed(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            // FanTemplate falls back to a new FanTemplate(), so an item without a template id is
            // clamped by that object's speed range.
            FanTemplate template = fan.FanTemplate(ventModeId);
            double defaultValue = fan.CustomFields[FanSpeedField] != null
                ? double.Parse(fan.CustomFields[FanSpeedField], CultureInfo.InvariantCulture)
                : (template?.MaxSpeed ?? 0.0);
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanSpeedField);
                // Unlike most getters, this one does not return early: the per-mode value still
                // passes through the clamp below.
                defaultValue = (strValue != null) ? double.Parse(strValue, CultureInfo.InvariantCulture) : defaultValue;
            }

            if (template != null)
            {
                defaultValue = Math.Min(template.MaxSpeed, Math.Max(template.MinSpeed, defaultValue));
            }

            return defaultValue;
        }

        /// <summary>
        /// Negative speeds are stored as "0". There is no upper bound on write, because FanSpeed
        /// clamps to the template range on every read.
        /// </summary>
        public static void SetFanSpeed(this IRibItem fan, double speed, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanSpeedField, speed >= 0 ? speed.ToString(CultureInfo.InvariantCulture) : "0");
            }
            else
            {
                fan.CustomFields[FanSpeedField] = speed >= 0 ? speed.ToString(CultureInfo.InvariantCulture) : "0";
            }
        }

        /// <summary>
        /// Number of identical fans working side by side; 1 when nothing is stored, overridden by a
        /// non-empty per-mode value.
        /// </summary>
        public static int FansInParallel(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string fansInParallel = fan.CustomFields[FansInParallelField];
            int defaultValue = !string.IsNullOrEmpty(fansInParallel) ? int.Parse(fansInParallel, CultureInfo.InvariantCulture) : 1;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);

            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FansInParallelField);
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : int.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFansInParallel(this IRibItem fan, int count, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            // Counts below 1 are ignored, so a count written through here is always at least 1.
            if (count < 1)
            {
                return;
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FansInParallelField, count.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FansInParallelField] = count.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Picks the pressure model by fan type: a constant pressure, the curve-based chain, or a
        /// fixed airflow. A FanTypes value outside these three cases returns null.
        /// </summary>
        public static FanPressure FanPressure(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            FanPressure result = null;
            FanTypes type = fan.FanType(ventModeId);
            switch (type)
            {
                case FanTypes.FixedPressure:
                    // The model is new, so IsReversed is only ever set to true here, copying the
                    // item's direction onto it.
                    result = new ConstantFanPressure(fan.Id, fan.FanFixedPressure(ventModeId), fan.Rib.Id);
                    if (fan.IsReversed)
                    {
                        result.IsReversed = true;
                    }

                    break;
                case FanTypes.PressureCurve:
                    // FanCurve falls back to a new FanCurve(), so the overload's null check on
                    // curve does not fire from this path.
                    FanCurve curve = fan.FanCurve(ventModeId);
                    result = fan.FanPressure(curve, ventModeId);
                    break;
                case FanTypes.FixedQ:
                    result = new FixedQFanPressure(fan.Id, fan.FanFixedQ(ventModeId), fan.Rib.Id);
                    if (fan.IsReversed)
                    {
                        result.IsReversed = true;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a layered pressure model. The raw curve (DetailedFanPressure) is wrapped for the
        /// current speed, then for the installation geometry and the number of parallel fans, with
        /// reversal applied to the outermost layer. The layer order depends on the installation
        /// type.
        /// </summary>
        public static FanPressure FanPressure(this IRibItem fan, FanCurve curve, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (curve == null)
            {
                throw new ArgumentNullException("curve");
            }

            // The template supplies the speed range and the impeller diameter used for the fan
            // area.
            FanTemplate template = fan.FanTemplate(ventModeId);

            FanPressure curvePressure = new DetailedFanPressure(fan.Id, curve.PressureCurve(), curve.Speed, curve.MinQ, curve.MaxQ, fan.Rib.Id);
            double currentSpeed = fan.FanSpeed(ventModeId);
            double maxSpeed = template.MaxSpeed;
            double minSpeed = template.MinSpeed;

            // The as cast relies on curvePressure still being the DetailedFanPressure built just
            // above. The speed is clamped again to the template range before being passed on.
            curvePressure = new FanWithSpecialSpeedPressure(curvePressure as DetailedFanPressure, Math.Max(Math.Min(currentSpeed, maxSpeed), minSpeed));

            FanInstallationTypes installationType = fan.FanInstallationType(ventModeId);
            // Every area below is a circle capped by the rib's cross-section area.
            double ribArea = fan.Rib != null ? fan.Rib.CrossSectionArea() : 1.0;

            // Считаем площадь осевой машины как площадь круга вписанного в площадь выработки
            double fanDiameter = template.Diameter;
            // Example: template diameter 1.2 m gives π·1.44/4 ≈ 1.131 m². In a 10 m² rib this
            // stays 1.131; in a 0.8 m² rib it is capped to 0.8.
            double fanArea = Math.Min(Math.PI * fanDiameter * fanDiameter / 4.0, ribArea);

            // Mixing-chamber installation: a bulkhead model with resistance and an optional
            // user-set fan airflow, with the confusor geometry when present, wrapped afterwards by
            // the parallel-fan layer.
            if (installationType == FanInstallationTypes.BeforeMixingChamber)
            {
                double mixinCDiameter = fan.MixingChamberDiameter(ventModeId);
                // Считаем площадь смесительной камеры как площадь круга вписанного в площадь выработки
                double mixingChamberArea = Math.Min(Math.PI * mixinCDiameter * mixinCDiameter / 4.0, ribArea);
                double idealBulkheadR = fan.FanBulkheadR(ventModeId);
                bool fanQIsUserDefined = fan.FanQIsUserDefined(ventModeId);
                double userDefinedFanQ = fan.FanUserDefinedQ(ventModeId);
                if (fan.HasConfusor(ventModeId))
                {
                    double confusorDiameter = fan.ConfusorDiameter(ventModeId);
                    // Считаем площадь конфузора как площадь круга вписанного в площадь выработки
                    double confusorArea = Math.Min(Math.PI * confusorDiameter * confusorDiameter / 4.0, fanArea);
                    // The contraction angle comes from the fan diameter, the confusor diameter and
                    // the clamped confusor length.
                    double contractionAngle = FanWithConfusorPressure.CalculateContractionAngle(fanDiameter, confusorDiameter, fan.ConfusorLength(ventModeId));
                    // The chamber-area argument is the larger of the chamber and confusor areas,
                    // so a chamber narrower than the confusor is treated as the confusor's size.
                    curvePressure = new FanWithConfusorPressure(curvePressure, ribArea, Math.Max(mixingChamberArea, confusorArea), fanArea, confusorArea, contractionAngle)
                    {
                        BulkheadResistance = idealBulkheadR,
                        FanQIsUserDefined = fanQIsUserDefined,
                        UserDefinedFanQ = userDefinedFanQ,
                    };
                }
                else
                {
                    // Without a confusor, the fan area stands in for the confusor area and the
                    // contraction angle is 0.
                    curvePressure = new FanWithConfusorPressure(curvePressure, ribArea, Math.Max(fanArea, mixingChamberArea), fanArea, fanArea, 0)
                    {
                        BulkheadResistance = idealBulkheadR,
                        FanQIsUserDefined = fanQIsUserDefined,
                        UserDefinedFanQ = userDefinedFanQ,
                    };
                }

                curvePressure = new ParallelFanChainPressure(curvePressure, fan.FansInParallel(ventModeId));
            }
            else if (installationType == FanInstallationTypes.WithoutBulkhead)
            {
                // Here the parallel layer comes first and the geometric layer wraps it, reversing
                // the mixing-chamber order. The chamber area equals the rib area, and no bulkhead
                // settings are passed.
                curvePressure = new ParallelFanChainPressure(curvePressure, fan.FansInParallel(ventModeId));
                curvePressure = new FanWithConfusorPressure(curvePressure, ribArea, ribArea, fanArea, fanArea, 0);
            }
            else
            {
                // InsideBulkhead, and any installation type not matched above, gets only the
                // parallel-fan layer, with no area effects.
                curvePressure = new ParallelFanChainPressure(curvePressure, fan.FansInParallel(ventModeId));
            }

            // Reversal is set on the outermost layer, the one callers evaluate.
            if (fan.IsReversed)
            {
                curvePressure.IsReversed = true;
            }

            return curvePressure;
        }

        /// <summary>
        /// Uses the same curve lookup as FanPressure. The power model has no installation-geometry
        /// layer.
        /// </summary>
        public static FanPower FanPower(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            FanCurve curve = fan.FanCurve(ventModeId);
            return fan.FanPower(curve, ventModeId);
        }

        public static FanPower FanPower(this IRibItem fan, FanCurve curve, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (curve == null)
            {
                throw new ArgumentNullException("curve");
            }

            FanTemplate template = fan.FanTemplate(ventModeId);

            FanPower result = new DetailedFanPower(curve.PowerCurve(), curve.Speed, curve.MinQ, curve.MaxQ);
            double currentSpeed = fan.FanSpeed(ventModeId);
            double maxSpeed = template.MaxSpeed;
            double minSpeed = template.MinSpeed;

            // Speed clamp and parallel layer mirror the pressure chain, so power is evaluated at
            // the same speed and fan count as pressure.
            result = new FanWithSpecialSpeedPower(result as DetailedFanPower, Math.Max(Math.Min(currentSpeed, maxSpeed), minSpeed));
            result = new ParallelFanChainPower(result, fan.FansInParallel(ventModeId));

            if (fan.IsReversed)
            {
                result.IsReversed = true;
            }

            return result;
        }

        /// <summary>
        /// Looks up the template in FanTemplateService.Default. A missing id, or an id the service
        /// does not return, gives a new FanTemplate(), so callers always get an object for
        /// MaxSpeed, MinSpeed and Diameter.
        /// </summary>
        public static FanTemplate FanTemplate(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            FanTemplate result = null;

            Guid? templateId = fan.FanTemplateId(ventModeId);
            if (templateId.HasValue)
            {
                result = FanTemplateService.Default.FanTemplate(templateId.Value);
            }

            if (result == null)
            {
                result = new FanTemplate();
            }

            return result;
        }

        /// <summary>
        /// The curve is looked up inside the resolved template by curve id. No id, or an id the
        /// template does not return, yields a new FanCurve().
        /// </summary>
        public static FanCurve FanCurve(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            FanTemplate template = fan.FanTemplate(ventModeId);
            FanCurve result = null;

            Guid? curveId = fan.FanCurveId(ventModeId);
            if (curveId.HasValue)
            {
                result = template.Curve(curveId.Value);
            }

            if (result == null)
            {
                result = new FanCurve();
            }

            return result;
        }

        /// <summary>
        /// The base is true only for the exact string "True", which bool.ToString writes in the
        /// setter. With a mode the result is the OR of the mode and base values, so once the base
        /// is "True" every mode reads true whatever it stores.
        /// </summary>
        public static bool HasConfusor(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            bool defaultValue = fan.CustomFields[HasConfusorField] == "True";
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, HasConfusorField);
                return (strValue == "True") | defaultValue;
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetHasConfusor(this IRibItem fan, bool value, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, HasConfusorField, value.ToString());
            }
            else
                fan.CustomFields[HasConfusorField] = value.ToString();
        }

        /// <summary>
        /// The base value, if its key is present, is replaced by a non-null per-mode value and then
        /// clamped to [0.1, ConfusorMaxLength]. With nothing stored,
        /// AirOptions.Default.DefaultConfusorLength is returned without clamping.
        /// </summary>
        public static double ConfusorLength(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            double? confusorLength = fan.CustomFields.HasField(ConfusorLengthField)
                ? double.Parse(fan.CustomFields[ConfusorLengthField], CultureInfo.InvariantCulture)
                : (double?)null;

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, ConfusorLengthField);
                confusorLength = (strValue != null) ? double.Parse(strValue, CultureInfo.InvariantCulture) : confusorLength;
            }

            if (confusorLength.HasValue)
            {
                double length = confusorLength.Value;
                // Example: 7 gives 5, 0.05 gives 0.1, and 2.5 stays 2.5.
                return length > ConfusorMaxLength ? ConfusorMaxLength : length >= 0.1 ? length : 0.1;
            }
            else
            {
                return AirOptions.Default.DefaultConfusorLength;
            }
        }

        /// <summary>
        /// Lengths of 0.1 or less are stored as "0.1"; the 5 m limit is applied only when reading.
        /// </summary>
        public static void SetConfusorLength(this IRibItem fan, double length, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, ConfusorLengthField, length > 0.1 ? length.ToString(CultureInfo.InvariantCulture) : "0.1");
            }
            else
            {
                fan.CustomFields[ConfusorLengthField] = length > 0.1 ? length.ToString(CultureInfo.InvariantCulture) : "0.1";
            }
        }

        /// <summary>
        /// The confusor diameter is at least 0.1 and at most the template diameter. With nothing
        /// stored it equals the template diameter, meaning no narrowing.
        /// </summary>
        public static double ConfusorDiameter(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            FanTemplate template = fan.FanTemplate(ventModeId);
            double? dimaeter = fan.CustomFields.HasField(ConfusorDiameterField)
                ? double.Parse(fan.CustomFields[ConfusorDiameterField], CultureInfo.InvariantCulture)
                : (double?)null;
            double maxDiameter = template.Diameter;

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, ConfusorDiameterField);
                dimaeter = (strValue != null) ? double.Parse(strValue, CultureInfo.InvariantCulture) : dimaeter;
            }

            if (dimaeter.HasValue)
            {
                double d = dimaeter.Value;
                // Example: template 1.2 with stored 1.5 gives 1.2, and stored 0.05 gives 0.1. The
                // cap is checked after the 0.1 floor, so a template diameter below 0.1 wins.
                d = d > 0.1 ? d : 0.1;

                if (d > maxDiameter)
                {
                    return maxDiameter;
                }

                return d;
            }
            else
            {
                return maxDiameter;
            }
        }

        /// <summary>
        /// Diameters below 0.1 are stored as "0.1"; the template cap is applied only when reading.
        /// </summary>
        public static void SetConfusorDiameter(this IRibItem fan, double diameter, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, ConfusorDiameterField, diameter >= 0.1 ? diameter.ToString(CultureInfo.InvariantCulture) : "0.1");
            }
            else
            {
                fan.CustomFields[ConfusorDiameterField] = diameter >= 0.1 ? diameter.ToString(CultureInfo.InvariantCulture) : "0.1";
            }
        }

        /// <summary>
        /// Stored as text and matched by fixed strings. A missing base field counts as "0", and a
        /// non-null per-mode string overrides it. Unrecognized text gives InsideBulkhead.
        /// </summary>
        public static FanInstallationTypes FanInstallationType(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string fanType = fan.CustomFields[FanInstallationTypeField] ?? "0";
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                fanType = VentModeFieldValue(fan, id.Value, FanInstallationTypeField) ?? fanType;
            }

            switch (fanType)
            {
                case "0":
                    return FanInstallationTypes.InsideBulkhead;
                case "1":
                    return FanInstallationTypes.WithoutBulkhead;
                case "2":
                    return FanInstallationTypes.BeforeMixingChamber;
            }

            return FanInstallationTypes.InsideBulkhead;
        }

        public static void SetFanInstallationType(this IRibItem fan, FanInstallationTypes type, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                // The setter writes (int)type while the getter matches "0", "1" and "2" by name.
                // The two agree only while InsideBulkhead, WithoutBulkhead and BeforeMixingChamber
                // keep the numbers 0, 1 and 2.
                SetVentModeFieldValue(fan, id.Value, FanInstallationTypeField, ((int)type).ToString());

            }
            else
            {
                fan.CustomFields[FanInstallationTypeField] = ((int)type).ToString();
            }
        }

        /// <summary>
        /// Diameter of the circle whose area equals the rib's cross-section, rounded down to 0.1 m;
        /// returns 0.1 when there is no rib.
        /// </summary>
        public static double DefaultMixingChamberDiameter(this IRibItem fan)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan.Rib == null)
            {
                return 0.1;
            }

            // Example: area 12 m² gives √(4·12/π) ≈ 3.909, and ×10 floored is 39, so 3.9 m.
            // Rounding down keeps the circle inside the rib area.
            return Math.Floor(10 * Math.Sqrt(4 * fan.Rib.CrossSectionArea() / Math.PI)) / 10.0;
        }

        /// <summary>
        /// The stored diameter, with a per-mode value overriding the base, is raised to at least
        /// 0.1. If its circle is larger than the rib's cross-section the default diameter is
        /// returned; otherwise it is raised to the confusor diameter when smaller.
        /// </summary>
        public static double MixingChamberDiameter(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            double? d = fan.CustomFields.HasField(MixingChamberDiameterField)
                ? double.Parse(fan.CustomFields[MixingChamberDiameterField], CultureInfo.InvariantCulture)
                : (double?)null;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, MixingChamberDiameterField);
                d = (strValue != null) ? double.Parse(strValue, CultureInfo.InvariantCulture) : d;
            }

            if (d.HasValue)
            {
                double result = d.Value;
                // Example: rib 12 m² with stored 4.5 gives area ≈ 15.9 > 12, so the result is 3.9
                // m. Stored 0.5 with a confusor of 1.0 gives 1.0.
                result = result >= 0.1 ? result : 0.1;
                double area = Math.PI * result * result / 4.0;

                if (fan.Rib != null)
                {
                    double ribArea = fan.Rib.CrossSectionArea();
                    // Если площадь смесительной камеры больше площади выработки - возвращаем значение по умолчанию
                    if (area > ribArea)
                    {
                        return DefaultMixingChamberDiameter(fan);
                    }
                }

                // Если указанный диаметр смесительной камеры меньше диаметра конфузора - то принимаем его как диаметр
                // смесительной камеры
                double confusorDimeter = fan.ConfusorDiameter(ventModeId);
                if (result < confusorDimeter)
                {
                    return confusorDimeter;
                }
                else
                {
                    return result;
                }
            }
            else
            {
                // With nothing stored, the default is returned without the confusor comparison.
                return DefaultMixingChamberDiameter(fan);
            }
        }

        /// <summary>
        /// Diameters below 0.1 are stored as "0.1"; the area and confusor checks happen only when
        /// reading.
        /// </summary>
        public static void SetMixingChamberDiameter(this IRibItem fan, double diameter, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, MixingChamberDiameterField, diameter >= 0.1 ? diameter.ToString(CultureInfo.InvariantCulture) : "0.1");
            }
            else
            {
                fan.CustomFields[MixingChamberDiameterField] = diameter >= 0.1 ? diameter.ToString(CultureInfo.InvariantCulture) : "0.1";
            }
        }

        /// <summary>
        /// Bulkhead resistance defaults to 1000 when no base value is stored, and a non-empty
        /// per-mode value overrides it. There is no range check on read or write.
        /// </summary>
        public static double FanBulkheadR(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string bulkheadResistanceStr = fan.CustomFields[FanBulkheadResistanceField];
            double defaultValue = !string.IsNullOrEmpty(bulkheadResistanceStr) ? double.Parse(bulkheadResistanceStr, CultureInfo.InvariantCulture): 1000;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanBulkheadResistanceField);
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanBulkheadR(this IRibItem fan, double bulkheadR, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanBulkheadResistanceField, bulkheadR.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FanBulkheadResistanceField] = bulkheadR.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The base is read with bool.Parse when non-empty. With a mode the result is the OR of the
        /// mode and base values, so a base of True cannot be switched off per mode.
        /// </summary>
        public static bool FanQIsUserDefined(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string qIsUserDefinedStr = fan.CustomFields[FanQIsUserDefinedField];
            bool defaultValue = !string.IsNullOrEmpty(qIsUserDefinedStr) && bool.Parse(qIsUserDefinedStr);
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanQIsUserDefinedField);
                return (!string.IsNullOrEmpty(strValue) && bool.Parse(strValue)) | defaultValue;
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanQIsUserDefined(this IRibItem fan, bool qIsUserDefined, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanQIsUserDefinedField, qIsUserDefined.ToString());
            }
            else
            {
                fan.CustomFields[FanQIsUserDefinedField] = qIsUserDefined.ToString();
            }
        }

        /// <summary>
        /// Airflow the user sets for the fan in the mixing-chamber model; 5.0 when no base value is
        /// stored, overridden by a non-empty per-mode value.
        /// </summary>
        public static double FanUserDefinedQ(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            string userDefinedFanQStr = fan.CustomFields[FanUserDefinedQField];
            double defaultValue = !string.IsNullOrEmpty(userDefinedFanQStr) ? double.Parse(userDefinedFanQStr, CultureInfo.InvariantCulture) : 5.0;
            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                string strValue = VentModeFieldValue(fan, id.Value, FanUserDefinedQField);
                return (string.IsNullOrEmpty(strValue)) ? defaultValue : double.Parse(strValue, CultureInfo.InvariantCulture);
            }
            else
            {
                return defaultValue;
            }
        }

        public static void SetFanUserDefinedQ(this IRibItem fan, double userDefinedQ, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            Guid? id = VentModeUtils.GetVentModeId(ventModeId);
            if (id.HasValue)
            {
                SetVentModeFieldValue(fan, id.Value, FanUserDefinedQField, userDefinedQ.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                fan.CustomFields[FanUserDefinedQField] = userDefinedQ.ToString(CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Checks three sources in order: the object cached in the item's indexer, then the
        /// CustomFields string parsed with Enum.Parse (which accepts a member name or the number
        /// the setter writes), then the rib's own AirflowConversion. The result is cached, so later
        /// edits to the string or to the rib are not seen until SetAirflowConversion runs.
        /// </summary>
        public static AirflowConversions AirflowConversion(this IRibItem fan)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan[AirflowConverionField] != null)
            {
                return (AirflowConversions)fan[AirflowConverionField];
            }

            string resStr = fan.CustomFields[AirflowConverionField];

            AirflowConversions result;
            if (!string.IsNullOrEmpty(resStr))
            {
                result = (AirflowConversions)Enum.Parse(typeof(AirflowConversions), resStr);
            }
            else
            {
                var rib = fan.Rib;
                if (rib == null)
                {
                    // An item with no stored value and no rib throws here, instead of returning a
                    // default.
                    throw new ArgumentNullException("rib");
                }

                result = rib.AirflowConversion();
            }

            fan[AirflowConverionField] = result;
            return result;
        }

        /// <summary>
        /// Writes both the string field and the cache, so the next read returns this value at once.
        /// </summary>
        public static void SetAirflowConversion(this IRibItem fan, AirflowConversions conversion)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            fan.CustomFields[AirflowConverionField] = ((int)conversion).ToString(CultureInfo.InvariantCulture);
            fan[AirflowConverionField] = conversion;
        }

        /// <summary>
        /// Fixed-pressure fans return the configured pressure regardless of airflow. Other types
        /// need a rib (0 without one) and evaluate the built model at rib.Q. withoutDirection uses
        /// PressureWithoutDirection on |Q|.
        /// </summary>
        public static double CalculateFanPressure(this IRibItem fan, bool withoutDirection = false, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan.FanType(ventModeId) == FanTypes.FixedPressure)
            {
                return fan.FanFixedPressure(ventModeId);
            }

            if (fan.Rib == null)
            {
                return 0;
            }

            FanPressure pressure = fan.FanPressure(ventModeId);
            double airflow = fan.Rib.Q; // m3/sec

            if (!withoutDirection)
            {
                return pressure.Pressure(airflow);
            }
            else
            {
                return pressure.PressureWithoutDirection(Math.Abs(airflow));
            }
        }

        /// <summary>
        /// Fixed-pressure fans take the rib's airflow as their own. For other types the pressure
        /// model's FanQ turns the rib airflow into the fan airflow. Without a rib the result is 0.
        /// </summary>
        public static double FanQ(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan.Rib == null)
            {
                return 0;
            }

            FanTypes type = fan.FanType(ventModeId);
            if (type == FanTypes.FixedPressure)
            {
                return fan.Rib.Q;
            }
            else
            {
                double id = fan.Rib.Q; // m3/sec
                return fan.FanPressure(ventModeId).FanQ(id);
            }
        }

        /// <summary>
        /// Recirculation contour ribs are stored as ids joined by ';'. A cached Guid[] in the
        /// indexer is returned as the same array instance on every call, which is why Add and
        /// Remove copy it with ToList before changing it.
        /// </summary>
        public static Guid[] RecirculationContourRibIds(this IRibItem ventilator)
        {
            if (ventilator == null)
            {
                throw new ArgumentNullException("ventilator");
            }

            if (ventilator[RecirculationRibIdsField] != null)
            {
                return (Guid[])ventilator[RecirculationRibIdsField];
            }

            string recirculationRibIdsStr = ventilator.CustomFields[RecirculationRibIdsField];

            if (string.IsNullOrEmpty(recirculationRibIdsStr))
            {
                // An empty or missing field returns a new empty array and caches nothing.
                return new Guid[0];
            }

            string[] ribsStr = recirculationRibIdsStr.Split(';');
            Guid[] result = new Guid[ribsStr.Length];
            for (int i = 0; i < ribsStr.Length; i++)
            {
                result[i] = Guid.Parse(ribsStr[i]);
            }

            ventilator[RecirculationRibIdsField] = result;
            return result;
        }

        /// <summary>
        /// Rewrites the string, joining Guid's default text form with ';' so Guid.Parse reads it
        /// back, and caches the passed array itself. An empty array stores an empty string.
        /// </summary>
        public static void SetRecirculationContourRibIds(this IRibItem ventilator, Guid[] ribIds)
        {
            if (ventilator == null)
            {
                throw new ArgumentNullException("ventilator");
            }

            if (ribIds == null)
            {
                throw new ArgumentNullException("ribIds");
            }

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < ribIds.Length; i++)
            {
                if (i > 0)
                {
                    builder.Append(";");
                }

                builder.Append(ribIds[i]);
            }

            ventilator.CustomFields[RecirculationRibIdsField] = builder.ToString();
            ventilator[RecirculationRibIdsField] = ribIds;
        }

        /// <summary>
        /// Adds one id to the contour. The fan's own rib is never added and duplicates are skipped.
        /// ventilator.Rib must be set, since its Id is read first.
        /// </summary>
        public static void AddRecirculationContourRibId(this IRibItem ventilator, Guid ribId)
        {
            if (ventilator == null)
            {
                throw new ArgumentNullException("ventilator");
            }

            if (ribId == ventilator.Rib.Id)
            {
                return;
            }

            List<Guid> ribIds = ventilator.RecirculationContourRibIds().ToList();
            if (!ribIds.Contains(ribId))
            {
                ribIds.Add(ribId);
                ventilator.SetRecirculationContourRibIds(ribIds.ToArray());
            }
        }

        /// <summary>
        /// Returns true only when the id was present. List.Remove drops one occurrence, which is
        /// the only one when entries came through AddRecirculationContourRibId.
        /// </summary>
        public static bool RemoveRecirculationContourRibId(this IRibItem ventilator, Guid ribId)
        {
            if (ventilator == null)
            {
                throw new ArgumentNullException("ventilator");
            }

            List<Guid> ribIds = ventilator.RecirculationContourRibIds().ToList();
            if (ribIds.Contains(ribId))
            {
                ribIds.Remove(ribId);
                ventilator.SetRecirculationContourRibIds(ribIds.ToArray());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns kW. Fixed-pressure and fixed-airflow fans use airflow × pressure × Conversions.G
        /// / efficiency / 1000, giving 0 for non-positive efficiency, and curve fans use the power
        /// model. Example: Q = 10, P = 100 and efficiency 0.5 give 10·100·G/0.5/1000 = 2·G.
        /// </summary>
        public static double CalculateFanPower(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            // m3/sec
            double airflow = fan.FanQ(ventModeId);
            // The airflow above comes from FanQ, the fan-side flow, not rib.Q. FanType is resolved
            // again for each check, rereading the custom fields.
            if (fan.FanType(ventModeId) == FanTypes.FixedPressure)
            {
                // Pa
                double pressure = fan.FanFixedPressure(ventModeId);
                double efficiency = fan.FixedPFanEfficiency(ventModeId);
                if (efficiency > 0)
                {
                    // kWt
                    return airflow * pressure * Conversions.G / efficiency / 1000.0;
                }

                // kWt
                return 0;
            }

            if (fan.FanType(ventModeId) == FanTypes.FixedQ)
            {
                // For fixed airflow the pressure comes from the FixedQ model evaluated at that fan
                // airflow.
                double pressure = fan.FanPressure(ventModeId).Pressure(airflow);
                double efficiency = fan.FixedQFanEfficiency(ventModeId);
                if (efficiency > 0)
                {
                    // kWt
                    return airflow * pressure * Conversions.G / efficiency / 1000.0;
                }

                // kWt
                return 0;
            }

            // Curve fans use the power chain from FanPower at the fan airflow.
            return fan.FanPower(ventModeId).Power(airflow);
        }

        /// <summary>
        /// Fixed types return their configured efficiency. Curve fans derive it from the computed
        /// power as |Q·p·G/(P·1000)|, with Q taken from rib.Q, so a rib must be set.
        /// </summary>
        public static double CalculateFanEfficiency(this IRibItem fan, Guid? ventModeId = null)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            if (fan.FanType(ventModeId) == FanTypes.FixedPressure)
            {
                return fan.FixedPFanEfficiency(ventModeId);
            }

            if (fan.FanType(ventModeId) == FanTypes.FixedQ)
            {
                return fan.FixedQFanEfficiency(ventModeId);
            }

            FanPressure pressure = fan.FanPressure(ventModeId);
            double airflow = fan.Rib.Q;
            double depression = pressure.Pressure(airflow);
            double power = fan.CalculateFanPower(ventModeId);
            // Power of 0.001 kW or less in magnitude returns 0 instead of dividing by a value near
            // zero.
            if (Math.Abs(power) > 0.001)
            {
                return Math.Abs(airflow * depression * Conversions.G / (power * 1000.0));
            }

            return 0;
        }

        /// <summary>
        /// Ratio of the fan's airflow, signed by its direction, to the summed absolute airflow of
        /// the recirculation contour ribs. A negative directed flow, an empty contour or a zero sum
        /// gives 0, as does a missing rib.
        /// </summary>
        public static double CalculateRecirculationFactor(this IRibItem fan)
        {
            if (fan == null)
            {
                throw new ArgumentNullException("fan");
            }

            IRib rib = fan.Rib;
            if (rib == null)
            {
                return 0;
            }

            // Example: rib Q 20 not reversed with contour ribs 30 and -10 gives 20/40 = 0.5. If
            // reversed, q = -20 and the result is 0.
            double q = rib.Q * (fan.IsReversed ? -1 : 1);

            if (q < 0)
            {
                return 0;
            }

            double sum = 0;
            foreach (Guid ribId in fan.RecirculationContourRibIds())
            {
                // Ribs that IoC.Scene does not return are skipped rather than failing the sum.
                IRib r = IoC.Scene.Rib(ribId);
                if (r != null)
                {
                    sum += Math.Abs(r.Q);
                }
            }

            return sum > 0 ? q / sum : 0;
        }

        /// <summary>
        /// Возвращает значение поля, для режима проветривания
        /// </summary>
        /// <param name="ribItem">Объект привязки к выработке</param>
        /// <param name="modeId">Идентификатор режима проветривания в котором действует элемент</param>
        /// <param name="fieldName">Имя поля</param>
        private static string VentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName)
        {
            // All per-mode reads in this class pass VentModeObjectTypes.Fans. Getters treat a null
            // return, and in most of them an empty one, as "use the base value".
            return VentModeUtils.VentModeFieldValue(
                ribItem,
                VentModeObjectTypes.Fans,
                modeId,
                fieldName);
        }

        /// <summary>
        /// Устанавливает значение поля, для режима проветривания
        /// </summary>
        /// <param name="ribItem">Объект привязки к выработке</param>
        /// <param name="modeId">Идентификатор режима проветривания в котором действует элемент</param>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Значение поля</param>
        private static void SetVentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName, string value)
        {
            // Setters call this only when a mode id resolves, leaving CustomFields untouched.
            VentModeUtils.SetVentModeFieldValue(
                ribItem,
                VentModeObjectTypes.Fans,
                modeId,
                fieldName,
                value);
        }
    }
}
