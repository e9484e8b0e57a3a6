/*
 * Extension methods keep each rib's heat, humidity and wall-heat settings as invariant-culture
 * text in the rib's custom fields, keyed by the "Heat." constants below. Getters parse the stored
 * text and fall back to a default from HeatOptions, AirOptions or a literal when the field is
 * absent, and most setters silently skip values they reject. VirginRockT and TSurveyQ also cache
 * the parsed number in the rib's property bag, so their setters write both stores. The Calculate
 * and check methods combine these values with node air temperature, humidity, elevation and rib
 * geometry through HeatPhysicsHelper, and the wall-heat methods resolve stored GUIDs through
 * RockHeatModelService.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Every member casts the rib to IObjectWithCustomFields, and some also cast it to
    /// IPropertyBag, so a rib that lacks either interface fails with InvalidCastException rather
    /// than a default.
    /// </summary>
    public static class RibHeatProperties
    {
        /// <summary>
        /// Tolerance AirTDeltaIsCorrect uses to treat survey flow and air temperature delta as
        /// zero; it is separate from Double.Epsilon, which SetHeatTransferFactorQ uses.
        /// </summary>
        public const double Epsilon = 0.01;

        /// <summary>
        /// u - коэффициент теплообмена выработки
        /// </summary>
        public const string HeatTransferFactorField = "Heat.HeatTransferFactor"; //u

        /// <summary>
        /// q - плотность теплового потока через поверхность выработки. 
        ///     задаётся только для вертикальных стволов, которые пробиты в, например, ледяном тоннеле
        /// </summary>
        public const string HeatTransferFactorQField = "Heat.HeatTransferFactorQ";

        /// <summary>
        /// S - площадь поперечного сечения выработки
        /// </summary>
        public const string HeatTreansferFactorSField = "Heat.HeatTransferFactorS"; //S

        /// <summary>
        /// P - поперечный периметр выработки
        /// </summary>
        public const string HeatTreansferFactorPField = "Heat.HeatTransferFactorP"; //P

        /// <summary>
        /// Начальная температура пород
        /// </summary>
        public const string VirginRockTField = "Heat.UntouchedRockT";
        
        /// <summary>
        /// Отставание роста температуры воздуха относительно роста температуры породы
        /// </summary>
        public const string TSurveyQField = "Heat.TemperatureSurveyQ";
        
        /// <summary>
        /// Текущее отставание роста температуры воздуха
        /// </summary>
        public const string TSurveyAirTDeltaField = "Heat.ActualAurDeltaT";
        
        /// <summary>
        /// Тип вычисления теплового обмена в горной выработке
        /// </summary>
        public const string HeatCalculationTypeField = "Heat.CalculationType";
        
        /// <summary>
        /// Moisture inflow for the rib; its sign also picks which node is upstream in
        /// CalculateEvaporationFactorEByActualData.
        /// </summary>
        public const string HumiditySurveyQField = "Heat.HumiditySurveyQ";

        /// <summary>
        /// The exchange type and humidity calculation type are stored as the text "0" or "1", not
        /// as enum names.
        /// </summary>
        public const string HumidityExchangeTypeField = "Heat.HumidityExchangeType";
        public const string HumidityCalculationTypeField = "Heat.HumidityCalculationType";
        /// <summary>
        /// User-given evaporation factor, returned as is when the humidity calculation type is
        /// ByDesign.
        /// </summary>
        public const string EvaporationFactorEField = "Heat.UserDefinedEvaporationFactorE";
        /// <summary>
        /// Fraction of the rib surface that evaporates, kept within 0 to 1 by its setter.
        /// </summary>
        public const string EvaporationSurfaceAreaFactorField = "Heat.EvaporationSurfaceAreaFactor";
        /// <summary>
        /// Stored as bool.ToString text, so "True" or "False".
        /// </summary>
        public const string RecalculateAirTAfterEvaporationField = "Heat.RecalculateAirTAfterEvaporation";

        /// <summary>
        /// Stored as the integer value of the enum.
        /// </summary>
        public const string WallTCalculationTypeField = "Heat.WallTCalculationType";
        /// <summary>
        /// The model and distribution ids are GUID text, and null means nothing is assigned.
        /// </summary>
        public const string WallHeatModelIdField = "Heat.WallHeatModelId";
        public const string WallHeatDistributionIdField = "Heat.WallHeatDistributionId";
        /// <summary>
        /// The wall-heat flags are stored as bool text and read as false when the field is missing.
        /// </summary>
        public const string WallHeatModelIsDynamicField = "Heat.WallHeatModelIsDynamic";

        public const string WallHeatIsSavedField = "Heat.WallHeatIsSaved";

        #region HeatTransferFactor
        /// <summary>
        /// Only a null field falls back to the HeatOptions default; unlike the S and P getters, an
        /// empty string is passed to Double.Parse, which throws FormatException.
        /// </summary>
        public static double HeatTransferFactor(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strHeatTransferFactor = ((IObjectWithCustomFields)rib).CustomFields[HeatTransferFactorField];
            if (strHeatTransferFactor != null)
                return Double.Parse(strHeatTransferFactor, CultureInfo.InvariantCulture);
            else
                return HeatOptions.Default.DefaultHeatTransferFactor;
        }

        public static void SetHeatTransferFactor(this IRib rib, double factor)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Negative factors are dropped without notice and the old value stays; zero is stored.
            if (factor < 0)
                return;
            ((IObjectWithCustomFields)rib).CustomFields[HeatTransferFactorField] = factor.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region HeatTransferFactorQ
        /// <summary>
        /// As with HeatTransferFactor, only a null field yields the default, while empty text
        /// reaches Double.Parse.
        /// </summary>
        public static double HeatTransferFactorQ(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strHeatTransferFactorQ = ((IObjectWithCustomFields)rib).CustomFields[HeatTransferFactorQField];
            if (strHeatTransferFactorQ != null)
                return Double.Parse(strHeatTransferFactorQ, CultureInfo.InvariantCulture);
            else
                return HeatOptions.Default.DefaultHeatTransferFactorQ;
        }

        public static void SetHeatTransferFactorQ(this IRib rib, double q)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // A zero q (magnitude below Double.Epsilon) leaves the field unchanged, so this setter
            // cannot reset q to zero; any other value is stored as its magnitude, e.g. -3.5 is
            // saved as "3.5".
            if (Math.Abs(q) < Double.Epsilon)
                return;

            ((IObjectWithCustomFields)rib).CustomFields[HeatTransferFactorQField] = Math.Abs(q).ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region HeatTransferFactorS
        public static double HeatTransferFactorS(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strHeatTreansferFactorS = ((IObjectWithCustomFields)rib).CustomFields[HeatTreansferFactorSField];
            // Null or empty text yields the AirOptions default cross-section area.
            if (!String.IsNullOrEmpty(strHeatTreansferFactorS))
                return Double.Parse(strHeatTreansferFactorS, CultureInfo.InvariantCulture);
            else
                return AirOptions.Default.DefaultCrossSectionArea;
        }

        public static void SetHeatTransferFactorS(this IRib rib, double crossArea)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Zero or negative areas are ignored.
            if (crossArea <= 0)
                return;

            ((IObjectWithCustomFields)rib).CustomFields[HeatTreansferFactorSField] = crossArea.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region HeatTransferFactorP
        public static double HeatTransferFactorP(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strHeatTreansferFactorP = ((IObjectWithCustomFields)rib).CustomFields[HeatTreansferFactorPField];
            // Null or empty text yields a perimeter derived from the default area, not a stored
            // value.
            if (!String.IsNullOrEmpty(strHeatTreansferFactorP))
                return Double.Parse(strHeatTreansferFactorP, CultureInfo.InvariantCulture);
            else
                return Math.Round(
                    Math.Sqrt(AirOptions.Default.DefaultCrossSectionArea) * CrossSectionType.MinPerimeterToAreaRatio,
                    1, MidpointRounding.AwayFromZero); //default perimeter for square cross-section profile
        }

        public static void SetHeatTransferFactorP(this IRib rib, double perimeter)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Zero or negative perimeters are ignored.
            if (perimeter <= 0)
                return;

            ((IObjectWithCustomFields)rib).CustomFields[HeatTreansferFactorPField] = perimeter.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region VirginRockT

        public static double VirginRockT(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // The property bag is checked first; `as double?` gives null when the entry is missing
            // or not a double, and then the custom field is parsed.
            double? result = ((IPropertyBag)rib)[VirginRockTField] as double?;
            if (result.HasValue)
                return result.Value;

            // 20 is the default when the field is null or empty, and the default is cached too.
            // Later calls return the cached number even if the custom field is changed afterwards
            // by anything other than SetVirginRockT.
            result = 20;
            string strVirginRockT = ((IObjectWithCustomFields)rib).CustomFields[VirginRockTField];
            if (!String.IsNullOrEmpty(strVirginRockT))
                result = Double.Parse(strVirginRockT, CultureInfo.InvariantCulture);

            ((IPropertyBag)rib)[VirginRockTField] = result;
            
            return result.Value;
        }

        /// <summary>
        /// The text and the cache are written together, so the next VirginRockT call sees the new
        /// value without parsing.
        /// </summary>
        public static void SetVirginRockT(this IRib rib, double rockT)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[VirginRockTField] = rockT.ToString(CultureInfo.InvariantCulture);
            ((IPropertyBag)rib)[VirginRockTField] = rockT;
        }
        #endregion

        #region TSurveyQ

        /// <summary>
        /// Same cache-then-field pattern as VirginRockT with a default of 0. The sign gives the
        /// flow direction in CalculateNonStationaryFactor and AirTDeltaIsCorrect.
        /// </summary>
        public static double TSurveyQ(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            double? result = ((IPropertyBag)rib)[TSurveyQField] as double?;
            if (result.HasValue)
                return result.Value;

            result = 0;
            string strAirQ = ((IObjectWithCustomFields)rib).CustomFields[TSurveyQField];
            if (!String.IsNullOrEmpty(strAirQ))
                result = Double.Parse(strAirQ, CultureInfo.InvariantCulture);

            ((IPropertyBag)rib)[TSurveyQField] = result;
            
            return result.Value;
        }

        /// <summary>
        /// Writes both the field and the cache so TSurveyQ stays consistent; any value, including a
        /// negative one, is accepted.
        /// </summary>
        public static void SetTSurveyQ(this IRib rib, double airQ)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[TSurveyQField] = airQ.ToString(CultureInfo.InvariantCulture);
            ((IPropertyBag)rib)[TSurveyQField] = airQ;
        }
        #endregion

        #region TSurveyAirTDelta

        /// <summary>
        /// Not cached, unlike TSurveyQ; null or empty text gives 0.
        /// </summary>
        public static double TSurveyAirTDelta(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strAirTDelta = ((IObjectWithCustomFields)rib).CustomFields[TSurveyAirTDeltaField];
            if (!String.IsNullOrEmpty(strAirTDelta))
                return Double.Parse(strAirTDelta, CultureInfo.InvariantCulture);

            return 0;
        }

        /// <summary>
        /// Any value is stored, including negative ones.
        /// </summary>
        public static void SetTSurveyAirTDelta(this IRib rib, double airTDelta)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[TSurveyAirTDeltaField] = airTDelta.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        /// <summary>
        /// Рассчитывает коэффициент, описывающий изменение температуры воздуха по пути выработки, с учётом отставания T_air.
        /// </summary>
        public static double CalculateNonStationaryFactor(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            double airQ = TSurveyQ(rib);
            double airTDelta = TSurveyAirTDelta(rib);
            double airT = 0;
            // A flow of zero or more counts as running from FromNode, so the start air temperature
            // is taken there; a negative flow starts at ToNode.
            if (airQ >= 0)
                airT = rib.FromNode.AirT();
            else
                airT = rib.ToNode.AirT();

            // The start temperature and start plus delta are passed as the two air temperatures,
            // along with the virgin rock temperature, the perimeter from
            // RibProperties.CalculatePerimeter, the real length and the signed flow. For example,
            // flow -2, ToNode AirT 15 and delta 3 pass 15 and 18.
            return HeatPhysicsHelper.NonStationaryHeatFactor(airT, airT + airTDelta, VirginRockT(rib), 
                                                             RibProperties.CalculatePerimeter(rib), rib.RealLength(), airQ);
        }

        /// <summary>
        /// There is no null check here; a null rib fails in TSurveyQ's own check.
        /// </summary>
        public static bool AirTDeltaIsCorrect(this IRib rib)
        {
            double ribQ = TSurveyQ(rib);
            // A flow magnitude under 0.01 accepts any delta.
            if (Math.Abs(ribQ) < RibHeatProperties.Epsilon)
                return true;

            double airTDelta = TSurveyAirTDelta(rib);
            // A delta magnitude under 0.01 is always accepted.
            if (Math.Abs(airTDelta) < RibHeatProperties.Epsilon)
                return true;

            // The elevation drop is taken along the flow direction, upstream minus downstream, and
            // converted to the warming expected from autocompression.
            double autoCompressionTDelta = HeatPhysicsHelper.AirTDeltaFromAutoCompression(
                    ribQ > 0 ? rib.FromNode.Elevation - rib.ToNode.Elevation : rib.ToNode.Elevation - rib.FromNode.Elevation);

            double virginT = VirginRockT(rib);
            double airT = 0;
            // The strict `> 0` test differs from `>= 0` in CalculateNonStationaryFactor, but a
            // near-zero flow has already returned, so both pick the same node here.
            if (ribQ > 0)
                airT = rib.FromNode.AirT();
            else
                airT = rib.ToNode.AirT();

            double airTCalculated = airT + airTDelta;
            // The end temperature must lie between the start temperature and the virgin rock
            // temperature plus autocompression, in either direction. For example, start 10, delta
            // 5, virgin 20 and autocompression 2 give 10 ≤ 15 ≤ 22, which passes; a delta of 15
            // gives 25, which fails.
            if ((airT <= airTCalculated && airTCalculated <= virginT + autoCompressionTDelta) ||
                (airT >= airTCalculated && airTCalculated >= virginT + autoCompressionTDelta))
                return true;

            return false;
        }

        public static RibHeatCalculationTypes HeatCalculationType(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strCalculationType = ((IObjectWithCustomFields)rib).CustomFields[HeatCalculationTypeField];
            if (!String.IsNullOrEmpty(strCalculationType))
            {
                // The parsed integer is cast straight to the enum, so integers with no named
                // member are not rejected here.
                return (RibHeatCalculationTypes)Int32.Parse(strCalculationType, CultureInfo.InvariantCulture);
            }

            // Null or empty text means ByDesign.
            return RibHeatCalculationTypes.ByDesign; // default value
        }

        public static void SetHeatCalculationType(this IRib rib, RibHeatCalculationTypes calculationType)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Only the two listed members are mapped; any other value writes an empty string,
            // which HeatCalculationType reads back as ByDesign.
            string strCalculationType = "";
            switch (calculationType)
            {
                case RibHeatCalculationTypes.ByDesign: strCalculationType = "0";
                    break;
                case RibHeatCalculationTypes.ByHeatSurvey: strCalculationType = "1";
                    break;
            }

            ((IObjectWithCustomFields)rib).CustomFields[HeatCalculationTypeField] = strCalculationType;
        }

        /// <summary>
        /// Влагоприток в горной выработке. Плотность массового потока водяного пара (кг/(м2*с))
        /// </summary>
        public static double HumiditySurveyQ(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Null or empty text means no inflow.
            string strQ = ((IObjectWithCustomFields)rib).CustomFields[HumiditySurveyQField];
            if (!String.IsNullOrEmpty(strQ))
            {
                return Double.Parse(strQ, CultureInfo.InvariantCulture);
            }

            return 0; // default value
        }

        /// <summary>
        /// Stored without any range check, so a negative value is allowed.
        /// </summary>
        public static void SetHumiditySurveyQ(this IRib rib, double q)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[HumiditySurveyQField] = q.ToString(CultureInfo.InvariantCulture);
        }

        public static RibHumidityExchangeTypes HumidityExchangeType(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strExchangeType = ((IObjectWithCustomFields)rib).CustomFields[HumidityExchangeTypeField];
            // Only "0" and "1" are recognised; null, empty or other text reads as NoExchange.
            switch (strExchangeType)
            {
                case "0": return RibHumidityExchangeTypes.NoExchange;
                case "1": return RibHumidityExchangeTypes.Evaporation;
                default: return RibHumidityExchangeTypes.NoExchange;
            }
        }

        public static void SetHumidityExchangeType(this IRib rib, RibHumidityExchangeTypes exchangeType)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Starting from "0" makes any unmapped enum value save as NoExchange.
            string strExchangeType = "0";
            switch (exchangeType)
            {
                case RibHumidityExchangeTypes.NoExchange: strExchangeType = "0";
                    break;
                case RibHumidityExchangeTypes.Evaporation: strExchangeType = "1";
                    break;
            }

            ((IObjectWithCustomFields)rib).CustomFields[HumidityExchangeTypeField] = strExchangeType;
        }

        public static RibHumidityCalculationTypes HumidityCalculationType(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strHumidityCalculationType = ((IObjectWithCustomFields)rib).CustomFields[HumidityCalculationTypeField];
            // Only "0" and "1" are recognised; anything else reads as ByActualData.
            switch (strHumidityCalculationType)
            {
                case "0": return RibHumidityCalculationTypes.ByActualData;
                case "1": return RibHumidityCalculationTypes.ByDesign;
                default: return RibHumidityCalculationTypes.ByActualData;
            }
        }

        public static void SetHumidityCalculationType(this IRib rib, RibHumidityCalculationTypes calculationType)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Starting from "0" makes any unmapped enum value save as ByActualData.
            string strCalculationType = "0";
            switch (calculationType)
            {
                case RibHumidityCalculationTypes.ByActualData: strCalculationType = "0";
                    break;
                case RibHumidityCalculationTypes.ByDesign: strCalculationType = "1";
                    break;
            }

            ((IObjectWithCustomFields)rib).CustomFields[HumidityCalculationTypeField] = strCalculationType;
        }

        /// <summary>
        /// The stored factor used by ByDesign calculations; it is 0 when unset.
        /// </summary>
        public static double EvaporationFactorE(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strE = ((IObjectWithCustomFields)rib).CustomFields[EvaporationFactorEField];
            if (!String.IsNullOrEmpty(strE))
            {
                return Double.Parse(strE, CultureInfo.InvariantCulture);
            }

            return 0; // default value
        }

        public static void SetEvaporationFactorE(this IRib rib, double factorE)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Negative factors are ignored, and zero is stored.
            if (factorE < 0) return;

            ((IObjectWithCustomFields)rib).CustomFields[EvaporationFactorEField] = factorE.ToString(CultureInfo.InvariantCulture);
        }

        public static double EvaporationSurfaceAreaFactor(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strAreaFactor = ((IObjectWithCustomFields)rib).CustomFields[EvaporationSurfaceAreaFactorField];
            if (!String.IsNullOrEmpty(strAreaFactor))
            {
                return Double.Parse(strAreaFactor, CultureInfo.InvariantCulture);
            }

            // 1 means the whole rib surface counts as evaporating.
            return 1; // default value
        }

        public static void SetEvaporationSurfaceAreaFactor(this IRib rib, double areaFactor)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Only values from 0 to 1 inclusive are stored; others leave the old value in place.
            if (areaFactor < 0) return;
            if (areaFactor > 1) return;

            ((IObjectWithCustomFields)rib).CustomFields[EvaporationSurfaceAreaFactorField] = areaFactor.ToString(CultureInfo.InvariantCulture);
        }

        public static bool RecalculateAirTAfterEvaporation(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strField = ((IObjectWithCustomFields)rib).CustomFields[RecalculateAirTAfterEvaporationField];
            //by default is TRUE
            return String.IsNullOrEmpty(strField) ? true : bool.Parse(strField);
        }

        public static void SetRecalculateAirTAfterEvaporation(this IRib rib, bool value)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[RecalculateAirTAfterEvaporationField] = value.ToString();
        }

        #region Extension methods for E
        /// <summary>
        /// Picks the source of E from HumidityCalculationType: ByActualData computes it from node
        /// humidity, ByDesign returns the stored EvaporationFactorE, and any other value gives 0.
        /// </summary>
        public static double CalculateEvaporationFactorE(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            RibHumidityCalculationTypes calculationType = HumidityCalculationType(rib);
            switch (calculationType)
            {
                case RibHumidityCalculationTypes.ByActualData:
                    return CalculateEvaporationFactorEByActualData(rib);
                case RibHumidityCalculationTypes.ByDesign:
                    return EvaporationFactorE(rib);
            }

            return 0;
        }

        /// <summary>
        /// Gives 0 unless both nodes report relative humidity.
        /// </summary>
        public static double CalculateEvaporationFactorEByActualData(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            double? fromRh = rib.FromNode.RelativeHumidity();
            double? toRh = rib.ToNode.RelativeHumidity();

            if (!fromRh.HasValue || !toRh.HasValue)
                return 0;

            double Q = HumiditySurveyQ(rib);
            // A negative inflow swaps the two humidities so that "from" is the upstream node, and
            // uses the magnitude. For example, Q -0.002 with 60 and 80 becomes Q 0.002 with 80 and
            // 60.
            if (Q < 0)
            {
                double? temp = fromRh;
                fromRh = toRh;
                toRh = temp;

                Q = Math.Abs(Q);
            }

            // The mean air temperature and the mean humidity do not depend on direction; only the
            // from and to humidities given to EvaporationSpeed do.
            double airT = (rib.FromNode.AirT() + rib.ToNode.AirT()) / 2;
            // The geometric surface area is scaled by the evaporating fraction, so 500 m² at 0.4
            // gives 200 m².
            double surfaceArea = RibProperties.CalculateSurfaceArea(rib) * EvaporationSurfaceAreaFactor(rib);
            double rh = (fromRh.Value + toRh.Value) / 2;

            // The evaporation speed comes from inflow, mean temperature and the upstream and
            // downstream humidity; it is then turned into E using the scaled area, mean
            // temperature and mean humidity.
            return HeatPhysicsHelper.EvaporationFactorE(HeatPhysicsHelper.EvaporationSpeed(Q, airT, fromRh.Value, toRh.Value),
                                                        surfaceArea, airT, rh);
        }
        #endregion

        public static RibWallTCalculationTypes WallTCalculationType(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strType = ((IObjectWithCustomFields)rib).CustomFields[WallTCalculationTypeField];
            // The integer is cast to the enum without checking it, and null or empty text means
            // FromRibNodes.
            if (!String.IsNullOrEmpty(strType))
                return (RibWallTCalculationTypes)Int32.Parse(strType, CultureInfo.InvariantCulture);

            return RibWallTCalculationTypes.FromRibNodes;
        }

        /// <summary>
        /// Unlike SetHeatCalculationType, the setter writes the enum's integer directly, so every
        /// member round-trips.
        /// </summary>
        public static void SetWallTCalculationType(this IRib rib, RibWallTCalculationTypes type)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[WallTCalculationTypeField] = ((int)type).ToString(CultureInfo.InvariantCulture); ;
        }

        #region WallHeatModel related stuff

        public static Guid? WallHeatModelId(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strField = ((IObjectWithCustomFields)rib).CustomFields[WallHeatModelIdField];
            // Null or empty text means no model; malformed text makes Guid.Parse throw
            // FormatException.
            if (!String.IsNullOrEmpty(strField))
                return Guid.Parse(strField);

            return null;
        }

        public static RockHeatModel WallHeatModel(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            Guid? modelId = WallHeatModelId(rib);
            // The id is resolved through RockHeatModelService.Default; with no stored id the
            // result is null and no lookup happens.
            if (modelId.HasValue)
                return RockHeatModelService.Default.FindHeatModel(modelId.Value);

            return null;
        }

        /// <summary>
        /// A null rib is caught by WallHeatModel's check. A distribution is found only when both a
        /// model and a distribution id exist, and it is searched inside that model.
        /// </summary>
        public static RockHeatDistribution WallHeatDistribution(this IRib rib)
        {
            RockHeatModel model = WallHeatModel(rib);
            Guid? distributionId = WallHeatDistributionId(rib);
            if (model != null && distributionId.HasValue)
                return model.FindHeatDistribution(distributionId.Value);

            return null;
        }

        /// <summary>
        /// A null id writes null into the field, which WallHeatModelId reads back as no model.
        /// </summary>
        public static void SetWallHeatModelId(this IRib rib, Guid? modelId)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[WallHeatModelIdField] = modelId.HasValue ? modelId.Value.ToString() : null;
        }

        public static Guid? WallHeatDistributionId(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strField = ((IObjectWithCustomFields)rib).CustomFields[WallHeatDistributionIdField];
            // Null or empty text means no distribution; malformed text makes Guid.Parse throw.
            if (!String.IsNullOrEmpty(strField))
                return Guid.Parse(strField);

            return null;
        }

        /// <summary>
        /// A null id writes null, which clears the distribution choice.
        /// </summary>
        public static void SetWallHeatDistributionId(this IRib rib, Guid? distributionId)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[WallHeatDistributionIdField] = distributionId.HasValue ? distributionId.Value.ToString() : null;
        }

        /// <summary>
        /// Flag determines whether heat model profile relies on the layers properties of working zone during the heat calculation
        /// </summary>
        public static bool WallHeatModelIsDynamic(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string field = ((IObjectWithCustomFields)rib).CustomFields[WallHeatModelIsDynamicField];
            // A missing flag reads as false; stored text other than a bool literal makes
            // bool.Parse throw.
            return (!string.IsNullOrEmpty(field) && bool.Parse(field));
        }

        /// <summary>
        /// The isRecalculated argument is what gets stored as the dynamic flag.
        /// </summary>
        public static void SetWallHeatModelIsDynamic(this IRib rib, bool isRecalculated)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[WallHeatModelIsDynamicField] = isRecalculated.ToString();
        }

        public static bool WallHeatIsSaved(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string field = ((IObjectWithCustomFields)rib).CustomFields[WallHeatIsSavedField];
            // A missing flag reads as false, and the field is parsed only when text is present.
            return (!string.IsNullOrEmpty(field) && bool.Parse(field));
        }

        public static void SetWallHeatIsSaved(this IRib rib, bool isSaved)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            ((IObjectWithCustomFields)rib).CustomFields[WallHeatIsSavedField] = isSaved.ToString();
        }

        #endregion
        
        /// <summary>
        /// Key for the frostbite index; its getter and setter follow the same text-in-custom-field
        /// pattern.
        /// </summary>
        public const string FrostbiteIndexField = "Heat.FrostbiteIndex";
        public static double FrostbiteIndex(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            string strField = ((IObjectWithCustomFields)rib).CustomFields[FrostbiteIndexField];
            // Only a null field gives 0; an empty string is passed to Double.Parse.
            return strField == null ? 0 : Double.Parse(strField, CultureInfo.InvariantCulture);
        }

        public static void SetFrostbiteIndex(this IRib rib, double frostbiteIndex)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // Negative indices are ignored and the previous value is kept.
            if (frostbiteIndex < 0)
                return;

            ((IObjectWithCustomFields)rib).CustomFields[FrostbiteIndexField] = frostbiteIndex.ToString(CultureInfo.InvariantCulture);
        }

        public static string FrostbiteRisk(this IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");

            // The descriptive text comes from HeatPhysicsHelper, based on the stored index, which
            // is 0 when unset.
            return HeatPhysicsHelper.FrostbiteRiskDescription(rib.FrostbiteIndex());
        }
    }
}
