/*
 * Extension methods that store a rib's water-pipe and air-duct settings as strings in its
 * CustomFields, keep a typed copy in the rib's indexer, and compute hydraulic values from them.
 * Reads go through FieldValue (typed copy first, then the parsed string, then a default) and
 * writes go through SetFieldValue, which updates both. When a PipeTemplate is linked, diameter,
 * wall thickness and maximum velocity come from it and their setters do nothing. Length, specific
 * resistance and minor-loss factor give the pipe resistance, and with flow, reducers, elevation
 * and pumps they give the pressure drop over the whole rib or up to a relative offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeProperties
{
    public static class RibProperties
    {
        /// <summary>
        /// Lower bound enforced by SetPipeDiameter, and the diameter used when none is stored and
        /// no template is linked.
        /// </summary>
        public const double MinPipeD = 0.1;
        /// <summary>
        /// Lower bound enforced by SetPipeWallThickness, and the default thickness when nothing is
        /// stored.
        /// </summary>
        public const double MinPipeWallThickness = 0.002;
        /// <summary>
        /// Returned by UserDefinedPipeSpecificR when the rib has no stored value.
        /// </summary>
        public const double DefaultSpecificPipeR = 2.50155E6;

        public const string HasWaterPipeField = "HasPlumbing";
        public const string HasAirDuctField = "HasDuctwork";
        public const string PiperDiameterField = "PipeD";
        public const string PipeWallThicknessField = "PipeWallThickness";
        public const string UserDefinedPipeSpecificRField = "PipeSpecificR";
        public const string PipeRTypeField = "PipeRType";
        public const string WaterFlowField = "WaterFlow";
        public const string MaxWaterVelocityField = "MaxWaterVelocity";
        public const string PipeLengthIsUserDefinedField = "PipeLengthIsUserDefined";
        public const string UserDefinedPipeLnegthField = "UserDefinedPipeLength";
        public const string MinorLossesKField = "MinorLossesK";
        public const string PipeTemplateIdField = "PipeTemplateId";
        /// <summary>
        /// Written by SetDifferentialPressure and by CalculatePipeDeltaP, which stores its
        /// friction-and-reducer part here.
        /// </summary>
        private const string DifferentialPressureField = "DifferentialPressure";

        public static double? GetDifferentialPressure(this IRib rib)
        {
            // Returns null when nothing is stored, since that is the default of double?.
            return FieldValue(rib, DifferentialPressureField, str => (double?)FromStrToDouble(str));
        }

        public static void SetDifferentialPressure(this IRib rib, double value)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            SetFieldValue(rib, DifferentialPressureField, value, FromDoubleToStr);
        }

        public static Guid? PipeTemplateId(this IRib rib)
        {
            // A non-empty string that is not a valid Guid makes Guid.Parse throw; an empty string
            // reads as null.
            return FieldValue(rib, PipeTemplateIdField, str => (Guid?)Guid.Parse(str));
        }

        public static void SetPipeTemplateId(this IRib rib, Guid? templateId)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // A null id is stored as an empty string, which FieldValue treats as unset, so it
            // reads back as null.
            SetFieldValue(rib, PipeTemplateIdField, templateId, id => (id?.ToString() ?? ""));
        }

        public static PipeTemplate PipeTemplate(this IRib rib)
        {
            // With no id, the rib has no template and the per-rib fields apply.
            if (!rib.PipeTemplateId().HasValue) return null;
            return PipeTemplateService.Default.Template(rib.PipeTemplateId().Value);
        }

        /// <summary>
        /// Коэффициент местных потерь k (по умолчанию 1).
        /// </summary>
        public static double MinorLossesK(this IRib rib)
        {
            // Defaults to 1.0 when unset, which leaves the resistance in CalculatePipeR unscaled.
            return FieldValue(rib, MinorLossesKField, FromStrToDouble, 1.0);
        }

        public static void SetMinorLossesK(this IRib rib, double k)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Values below 1 are dropped without error, so this setter never stores a factor under
            // 1.
            if (k < 1.0) return;
            SetFieldValue(rib, MinorLossesKField, k, FromDoubleToStr);
        }

        /// <summary>
        /// Длина ветви, задаваемая пользователем, метров (по умолчанию 100м).
        /// </summary>
        public static double UserDefinedPipeLength(this IRib rib)
        {
            return FieldValue(rib, UserDefinedPipeLnegthField, FromStrToDouble, 100);
        }

        public static void SetUserDefinedPipeLength(this IRib rib, double length)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Negative lengths are ignored; zero is accepted and makes CalculatePipeR return 0
            // when the length is user-defined.
            if (length < 0d) return;
            SetFieldValue(rib, UserDefinedPipeLnegthField, length, FromDoubleToStr);
        }

        /// <summary>
        /// Длина водяной трубы определяется пользователем, если true. В противном случае длина получается из геометрии ветви.
        /// </summary>
        public static bool PipeLengthIsUserDefined(this IRib rib)
        {
            // Matches the "True" that bool.ToString writes in the setter; any other stored string
            // reads as false.
            return FieldValue(rib, PipeLengthIsUserDefinedField, str => (str == "True"), false);
        }

        public static void SetPipeLengthIsUserDefined(this IRib rib, bool isUserDefined)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            SetFieldValue(rib, PipeLengthIsUserDefinedField, isUserDefined, v => v.ToString());
        }

        /// <summary>
        /// Расчетная длина ветви, метров.
        /// </summary>
        public static double CalculatePipeLength(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if(rib.PipeLengthIsUserDefined()) return rib.UserDefinedPipeLength();
            return rib.SchemaLength();
        }

        /// <summary>
        /// Расчетная максимальная скорость воды, разрешенная в этой ветви, м/с
        /// </summary>
        public static double? MaxWaterVelocity(this IRib rib)
        {
            var template = rib.PipeTemplate();
            // A linked template wins even when its MaxVelocity is null, and the per-rib value is
            // then ignored.
            if (template != null) return template.MaxVelocity;

            return FieldValue(rib, MaxWaterVelocityField, str => (double?)FromStrToDouble(str));
        }

        /// <summary>
        /// Задает максимально допустимую скорость воды в этой ветви, м/с
        /// </summary>
        public static void SetMaxWaterVelocity(this IRib rib, double? maxVelocity)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // A null limit passes this check, because the lifted comparison is false, and is
            // stored as an empty string, which clears the per-rib limit.
            if (maxVelocity < 0d) return;
            // While a template is linked, the limit belongs to the template, so the rib field is
            // left unchanged.
            if (rib.PipeTemplate() != null) return;
            SetFieldValue(rib, MaxWaterVelocityField, maxVelocity, v => (v.HasValue ? FromDoubleToStr(v.Value) : ""));
        }

        /// <summary>
        /// Расход воды, м3/с
        /// </summary>
        public static double WaterFlow(this IRib rib)
        {
            // Returns 0 when no flow is stored. The sign gives the direction, from FromNode to
            // ToNode when positive.
            return FieldValue(rib, WaterFlowField, FromStrToDouble);
        }

        public static void SetWaterFlow(this IRib rib, double flow)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            SetFieldValue(rib, WaterFlowField, flow, FromDoubleToStr);
        }

        /// <summary>
        /// For each end node that is a turned-on consumer, computes its water balance, highlights
        /// it when the balance is negative (unless notHighlightNode), and switches it off when the
        /// balance is negative or its plug is closed, adding its Id to turnedOffValves once.
        /// Returns false when either end was switched off or had a negative balance.
        /// </summary>
        public static bool HighlightErrorNode(this IRib rib, bool notHighlightNode, List<Guid> turnedOffValves)
        {
            bool waterCalculateIsNormal = true;

            if (rib.FromNode.NodeType() == NodeTypes.Consumer && rib.FromNode.IsTurnedOn())
            {
                double balance = rib.FromNode.CalculateWaterBalance();
                if(!notHighlightNode) rib.FromNode.IsHighlighted = balance < 0;

                waterCalculateIsNormal = !(balance < 0);
                if (balance < 0 || rib.FromNode.PlugIsClosed())
                {
                    rib.FromNode.SetIsTurnedOn(false);
                    // The list is searched first so that a node shared by several ribs is recorded
                    // only once.
                    if (turnedOffValves.All(w => w != rib.FromNode.Id))
                        turnedOffValves.Add(rib.FromNode.Id);
                    waterCalculateIsNormal = false;
                }
            }

            if (rib.ToNode.NodeType() == NodeTypes.Consumer && rib.ToNode.IsTurnedOn())
            {
                double balance = rib.ToNode.CalculateWaterBalance();
                if (!notHighlightNode) rib.ToNode.IsHighlighted = balance < 0;

                // Keeps a false result from the FromNode check; the ToNode balance can only lower
                // it.
                if(waterCalculateIsNormal)
                    waterCalculateIsNormal = !(balance < 0);
                if(balance < 0 || rib.ToNode.PlugIsClosed())
                {
                    rib.ToNode.SetIsTurnedOn(false);
                    if (turnedOffValves.All(w => w != rib.ToNode.Id))
                        turnedOffValves.Add(rib.ToNode.Id);
                    waterCalculateIsNormal = false;
                }
            }

            return waterCalculateIsNormal;
        }

        public static void DelHighlightForNode(this IRib rib)
        {
            // The highlight is read before it is cleared below, so only highlighted nodes are
            // switched back on; a node switched off only for a closed plug stays off.
            if(rib.FromNode.IsHighlighted)rib.FromNode.SetIsTurnedOn(true);
            if(rib.ToNode.IsHighlighted)rib.ToNode.SetIsTurnedOn(true);

            rib.FromNode.IsHighlighted = false;
            rib.ToNode.IsHighlighted = false;
        }

        /// <summary>
        /// Расчетная скорость воды в этой ветви, м/с
        /// </summary>
        public static double CalculateWaterVelocity(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (!rib.HasWaterPipe()) return 0d;

            // The absolute flow makes the velocity non-negative in either direction; e.g. 0.01
            // m³/s through a 0.1 m pipe with a 0.002 m wall (inner area ≈ 0.007238 m²) gives about
            // 1.38 m/s.
            double flow = Math.Abs(rib.WaterFlow());
            double area = rib.CalculatePipeArea();
            // When the walls take up the whole diameter the area is 0, and the velocity is
            // reported as 0 instead of dividing by zero.
            if (area < Double.Epsilon) return 0d;

            return flow/area;
        }

        public static PipeRTypes PipeRType(this IRib rib)
        {
            // Stored as the enum's integer value; when unset the resistance is computed from the
            // diameter.
            return FieldValue(rib, PipeRTypeField,
                              str => (PipeRTypes) int.Parse(str, CultureInfo.InvariantCulture),
                              PipeRTypes.CalculatedByD);
        }

        public static void SetPipeRType(this IRib rib, PipeRTypes rType)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            SetFieldValue(rib, PipeRTypeField, rType, v => ((int)v).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Удельное сопротивления трубы, заданное пользователем, СИ
        /// </summary>
        public static double UserDefinedPipeSpecificR(this IRib rib)
        {
            return FieldValue(rib, UserDefinedPipeSpecificRField, FromStrToDouble, DefaultSpecificPipeR);
        }

        public static void SetUserDefinedPipeSpecificR(this IRib rib, double specificR)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Negative values are ignored; zero is accepted.
            if (specificR < 0d) return;
            SetFieldValue(rib, UserDefinedPipeSpecificRField, specificR, FromDoubleToStr);
        }

        /// <summary>
        /// Удельное сопротивления трубы, вычисленная, СИ
        /// </summary>
        public static double CalculatePipeSpecificR(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            if (rib.PipeRType() == PipeRTypes.UserDefined) return rib.UserDefinedPipeSpecificR();

            // Inner diameter (outer minus two walls), clamped at zero.
            double wall = Math.Max(rib.PipeDiameter() - 2 * rib.PipeWallThickness(), 0d);

            // Returning 0 here avoids dividing by zero in Math.Pow below.
            if (wall < Double.Epsilon) return 0d;

            // Falls steeply with inner diameter: for 0.096 m, 0.001735 / 0.096^5.3 ≈ 430, which is
            // then scaled by Conversions.G and 1000.
            return 0.001735 / Math.Pow(wall, 5.30) * Conversions.G * 1000;
        }

        /// <summary>
        /// Сопротивление от шероховатости трубы, СИ
        /// </summary>
        public static double PipeSpecificRFactor(double waterVelocity)
        {
            waterVelocity = Math.Abs(waterVelocity);

            // Zero velocity returns the neutral factor 1 instead of dividing by zero below.
            if (waterVelocity < Double.Epsilon) return 1d;
            if (waterVelocity >= 1.2) return 1.0;
            // Rises as the flow slows: at 0.5 m/s, 0.852 × (1 + 1.734)^0.3 ≈ 1.15. Just below 1.2
            // m/s it is ≈ 1.003, so the step to 1.0 at the threshold is small.
            return 0.852*Math.Pow((1 + 0.867/waterVelocity), 0.3);
        }

        /// <summary>
        /// Сопротивление ветви с учетом удельного сопротивления, диаметра и скорости
        /// </summary>
        public static double CalculatePipeR(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            double length = rib.CalculatePipeLength();
            double specificR = rib.CalculatePipeSpecificR();

            // The velocity factor is not applied here; CalculatePipeDeltaP and
            // CalculateOffsetPipeDeltaP multiply it in.
            return rib.MinorLossesK() * length * specificR;
        }

        public static double PipeWallThickness(this IRib rib)
        {
            var template = rib.PipeTemplate();
            if (template != null) return template.WallThickness;

            return FieldValue(rib, PipeWallThicknessField, FromStrToDouble, MinPipeWallThickness);
        }

        public static void SetPipeWallThickness(this IRib rib, double thickness)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Thinner walls are ignored, so this setter never stores less than
            // MinPipeWallThickness.
            if (thickness < MinPipeWallThickness) return;
            if (rib.PipeTemplate() != null) return;
            SetFieldValue(rib, PipeWallThicknessField, thickness, FromDoubleToStr);
        }

        public static double CalculatePipeArea(this IRib rib)
        {
            // Inner diameter; when the walls meet or overlap, the area is reported as 0, which
            // CalculateWaterVelocity then treats as no flow.
            double diameter = rib.PipeDiameter() - 2 * rib.PipeWallThickness();
            if (diameter <= 0d) return 0d;

            return Math.PI*diameter*diameter/4;
        }

        public static double CalculatePipePerimeter(this IRib rib)
        {
            double diameter = rib.PipeDiameter() - 2 * rib.PipeWallThickness();
            if (diameter <= 0d) return 0d;

            return Math.PI * diameter;
        }

        public static double PipeDiameter(this IRib rib)
        {
            var template = rib.PipeTemplate();
            if (template != null) return template.Diameter;

            return FieldValue(rib, PiperDiameterField, FromStrToDouble, MinPipeD);
        }

        public static void SetPipeDiameter(this IRib rib, double diameter)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Diameters below MinPipeD are dropped without error, and a linked template blocks the
            // change as well.
            if (diameter < MinPipeD) return;
            if (rib.PipeTemplate() != null) return;
            SetFieldValue(rib, PiperDiameterField, diameter, FromDoubleToStr);
        }

        /// <summary>
        /// Сопротивление переходов
        /// </summary>
        public static double CalculateReducersResistance(this IRib rib, double offset = 1d, bool isReverse = false)
        {
            // Sums, divided by Conversions.G, the resistance of enabled water reducers lying
            // between the start and the offset. In reverse, positions are measured from ToNode:
            // with offset 0.5, a reducer at 0.3 counts going forward but not in reverse (1 − 0.3 =
            // 0.7 > 0.5). The default offset of 1 counts every reducer at a relative offset up to
            // 1.
            return rib.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty) && i.WaterReducerIsEnabled())
                            .Where(ri => !isReverse && ri.RelativeOffset().CompareTo(offset) <= 0 ||
                                        (isReverse && !((1d - ri.RelativeOffset()).CompareTo(offset) > 0)))
                            .Sum(reducer => reducer.WaterReducerResistance()/Conversions.G);
        }

        /// <summary>
        /// Перепад давления в точке конца трубы
        /// </summary>
        public static double CalculatePipeDeltaP(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (!rib.HasWaterPipe()) return 0d;

            double flow = rib.WaterFlow();
            double internalResistance = rib.CalculatePipeR()*PipeSpecificRFactor(rib.CalculateWaterVelocity()) +
                                        rib.CalculateReducersResistance()*Conversions.G;

            // Signed square law, R·Q·|Q|: with a resistance of 1000 and a flow of −0.01 the loss
            // is −0.1, so reversed flow reverses the drop.
            var appResult = internalResistance* flow * flow * Math.Sign(flow);

            // Stored before the elevation and pump terms are added, so GetDifferentialPressure
            // returns only the friction and reducer part.
            SetFieldValue(rib, DifferentialPressureField, appResult, FromDoubleToStr);
            
            //Учитываем геометрию
            var fromLevel = rib.FromNode.Elevation;
            var toLevel = rib.ToNode.Elevation;
            // Adds a term proportional to the rise from FromNode to ToNode, so it is negative for
            // a downhill rib.
            appResult += 9806.65*(toLevel - fromLevel);

            //Учитываем насосы.
            var pumps = rib.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty)).ToList();

            // Every pump on the rib counts, whatever its position, and each one lowers the result. A
            // pump without a curve is skipped, as the water flow calculation skips it.
            for (int index = 0; index < pumps.Count; index++)
            {
                FanPressure fanPressure = pumps[index].PumpPressure();
                appResult -= (fanPressure?.Pressure(flow) ?? 0) * Conversions.G;
            }

            return appResult;
        }

        /// <summary>
        /// Перепад давления в точке на некотором расстоянии на некоторой части пути
        /// ribOffset - относительное смещение от 0  начала ветки до 1.
        /// isReverse - вычислить для другого направления (поток/от/ поток к).
        /// </summary>
        public static double CalculateOffsetPipeDeltaP(this IRib rib, double ribOffset, bool isReverse = false)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (!rib.HasWaterPipe()) return 0d;
            // Clamps the offset to [0, 1]; e.g. 1.5 is treated as the end of the rib.
            var offset = Math.Min(Math.Max(ribOffset, 0), 1);

            double flow = rib.WaterFlow();
            // Pipe friction grows linearly with the fraction of the length covered; reducers are
            // counted by position instead.
            double internalResistance = rib.CalculatePipeR()*offset;
            double waterVelocity = rib.CalculateWaterVelocity();

            var appResult = (internalResistance*PipeSpecificRFactor(waterVelocity) +
                             rib.CalculateReducersResistance(offset, isReverse)*Conversions.G)*flow*flow*
                            Math.Sign(flow);

            //Учитываем геометрию
            var fromLevel = isReverse ? rib.ToNode.Elevation : rib.FromNode.Elevation;
            var toLevel = isReverse ? rib.FromNode.Elevation : rib.ToNode.Elevation;
            var currectPipeLevel = fromLevel + (toLevel - fromLevel) * offset;
            // The level is interpolated along the rib. With FromNode at 0 and ToNode at 10 and an
            // offset of 0.5, the rise is +5 going forward; in reverse the interpolated difference
            // is −5, which the −1 factor turns back into +5.
            appResult += 9806.65 * (currectPipeLevel - fromLevel) * (isReverse ? -1 : 1);
            
            //Учитываем насосы.
            var pumps = rib.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty))
                                 .Where(i => !isReverse && i.RelativeOffset().CompareTo(offset) <= 0 ||
                                             (isReverse && !((1d - i.RelativeOffset()).CompareTo(offset) > 0)))
                                 .ToList();

            foreach (var pump in pumps)
            {
                FanPressure fanPressure = pump.PumpPressure();
                appResult -= (fanPressure?.Pressure(flow) ?? 0) * Conversions.G;
            }

            return appResult;
        }
        private static double FromStrToDouble(string valueStr)
        {
            // Parsing uses the invariant culture, matching FromDoubleToStr; malformed text throws
            // FormatException.
            return double.Parse(valueStr, CultureInfo.InvariantCulture);
        }

        private static string FromDoubleToStr(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prefers the typed copy in the rib's indexer and otherwise parses the CustomFields
        /// string. A null or empty string counts as unset and returns defaultValue, which is
        /// default(T) when omitted (0, false or null).
        /// </summary>
        private static T FieldValue<T>(IRib rib, string fieldName, Func<string, T> converter, T defaultValue = default(T))
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (fieldName == null) throw new ArgumentNullException("fieldName");
            if (converter == null) throw new ArgumentNullException("converter");

            if (rib[fieldName] != null) return (T)rib[fieldName];

            string valueStr = rib.CustomFields[fieldName];
            if (!string.IsNullOrEmpty(valueStr))
            {
                return converter(valueStr);
            }
            return defaultValue;
        }

        private static void SetFieldValue<T>(IRib rib, string fieldName, T fieldValue, Func<T, string> converter)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (fieldName == null) throw new ArgumentNullException("fieldName");
            if (converter == null) throw new ArgumentNullException("converter");

            // Updates the string first and then the typed copy, so both agree and the next
            // FieldValue call returns the typed copy.
            rib.CustomFields[fieldName] = converter(fieldValue);
            rib[fieldName] = fieldValue;
        }

        public static bool HasWaterPipe(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Reads only the string field, with no typed copy and no default, so anything other
            // than "True" means no pipe.
            return rib.CustomFields[HasWaterPipeField] == "True";
        }

        public static void SetHasWaterPipe(this IRib rib, bool value)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            rib.CustomFields[HasWaterPipeField] = value.ToString();
            // Re-renders the rib's valve items, since their look depends on whether a pipe or duct
            // is present.
            rib.RenderValveRibItems();
        }

        //При установке возможности наличия или не наличия ВТ в ветви, перерисовываем оба клапана.
        private static void RenderValveRibItems(this IRib rib)
        {
            int[] codes = {12, 46};

            foreach (var item in rib.Items.Where(item => codes.Contains(item.ItemCode)).ToList())
            {
                item.Render();
            }
        }


        public static bool HasAirDuct(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            return rib.CustomFields[HasAirDuctField] == "True";
        }
        public static void SetHasAirDuct(this IRib rib, bool value)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            rib.CustomFields[HasAirDuctField] = value.ToString();
            rib.RenderValveRibItems();
        }

        public static double AirDuctOffset(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // The air duct sits an eighth of the rib thickness to one side and the water pipe
            // (WaterPipeOffset) the same distance to the other.
            return rib.Thickness / 8;
        }

        public static double WaterPipeOffset(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            return -(rib.Thickness/8);
        }

        public static double WaterPipeObjectOffset(this IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Converts the rib offset into item space by dividing by both scales, then flips the
            // sign for reversed items; e.g. a thickness of 8 gives −1, scales 2 and 0.5 keep −1,
            // and a reversed item gets +1.
            var result = ribItem.Rib.WaterPipeOffset()/(ribItem.Scale*ribItem.Template.Scale);
            if (!ribItem.IsReversed) return result;
            return -result;
        }

        public static double AirDuctObjectOffset(this IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            var result = ribItem.Rib.AirDuctOffset()/(ribItem.Scale * ribItem.Template.Scale);
            if (!ribItem.IsReversed) return result;
            return -result;
        }
    }
}
