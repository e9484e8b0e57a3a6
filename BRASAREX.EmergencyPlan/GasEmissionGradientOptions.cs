/*
 * Keeps a concentration range and a color-scheme index for each of three gas kinds, shared through
 * a Default instance created on first access. GasType selects which gas the generic
 * MinGasConcentration, MaxGasConcentration and GasConcentrationColorSchema properties read and
 * write, so callers pick the gas first and then use those three properties. The per-gas Min and
 * Max getters return the smaller and larger of the two stored values, so each pair reads as an
 * ordered range even when set inverted.
 */
using System;

namespace BRASAREX.EmergencyPlan
{
    public class GasEmissionGradientOptions
    {
        #region Константы

        /// <summary>
        /// These are the starting values for every gas: a range of 0 to 5 and color-scheme index 0.
        /// </summary>
        private const double MinConcentration = 0;
        private const double MaxConcentration = 5;
        private const Int32 ColorConcentration = 0;

        #endregion

        private static GasEmissionGradientOptions _default;

        /// <summary>
        /// These fields hold the raw bounds as written. Read them through the properties, which
        /// order each pair.
        /// </summary>
        private Double _minMethaneConcentration;
        private Double _maxMethaneConcentration;
        private Double _minCarbonMonoxideConcentration;
        private Double _maxCarbonMonoxideConcentration;
        private Double _minHydrogenConcentration;
        private Double _maxHydrogenConcentration;

        public static GasEmissionGradientOptions Default
        {
            get
            {
                return _default ?? (_default = new GasEmissionGradientOptions());
            }
        }

        public GasEmissionGradientOptions()
        {
            // Methane stays the selected gas until GasType is changed.
            GasType = GasEmissionTypes.Methane;

            MinMethaneConcentration = MinConcentration;
            MaxMethaneConcentration = MaxConcentration;
            MethaneConcentrationColorSchema = ColorConcentration;

            MinCarbonMonoxideConcentration = MinConcentration;
            MaxCarbonMonoxideConcentration = MaxConcentration;
            CarbonMonoxideConcentrationColorSchema = ColorConcentration;

            MinHydrogenConcentration = MinConcentration;
            MaxHydrogenConcentration = MaxConcentration;
            HydrogenConcentrationColorSchema = ColorConcentration;
        }

        public GasEmissionTypes GasType { get; set; }

        public Double MinGasConcentration
        {
            get
            {
                // CarbonMonoxide and Hydrogen have their own branches. Methane and any other enum
                // value fall to the default branch and use the methane values.
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide: return MinCarbonMonoxideConcentration;
                    case GasEmissionTypes.Hydrogen: return MinHydrogenConcentration;
                    default: return MinMethaneConcentration;
                }
            }
            // The value goes to the gas selected at the moment of the write. Changing GasType
            // afterwards does not move it, so set GasType before assigning here.
            set
            {
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide:
                        MinCarbonMonoxideConcentration = value;
                        break;
                    case GasEmissionTypes.Hydrogen:
                        MinHydrogenConcentration = value;
                        break;
                    default:
                        MinMethaneConcentration = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same selection as MinGasConcentration. For example, with GasType set to
        /// Hydrogen, reading returns MaxHydrogenConcentration and writing sets it.
        /// </summary>
        public Double MaxGasConcentration
        {
            get
            {
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide: return MaxCarbonMonoxideConcentration;
                    case GasEmissionTypes.Hydrogen: return MaxHydrogenConcentration;
                    default: return MaxMethaneConcentration;
                }
            }
            set
            {
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide:
                        MaxCarbonMonoxideConcentration = value;
                        break;
                    case GasEmissionTypes.Hydrogen:
                        MaxHydrogenConcentration = value;
                        break;
                    default:
                        MaxMethaneConcentration = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the color-scheme index of the chosen gas by the same rule, with methane as the
        /// fallback for any unlisted value.
        /// </summary>
        public Int32 GasConcentrationColorSchema
        {
            get
            {
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide: return CarbonMonoxideConcentrationColorSchema;
                    case GasEmissionTypes.Hydrogen: return HydrogenConcentrationColorSchema;
                    default: return MethaneConcentrationColorSchema;
                }
            }
            set
            {
                switch (GasType)
                {
                    case GasEmissionTypes.CarbonMonoxide:
                        CarbonMonoxideConcentrationColorSchema = value;
                        break;
                    case GasEmissionTypes.Hydrogen:
                        HydrogenConcentrationColorSchema = value;
                        break;
                    default:
                        MethaneConcentrationColorSchema = value;
                        break;
                }
            }
        }

        public Double MinMethaneConcentration
        {
            // Ordered on read: stored min 4 and max 1 read as Min 1 and Max 4, while the stored
            // fields themselves stay unswapped.
            get { return Math.Min(_minMethaneConcentration, _maxMethaneConcentration); }
            // There is no check against the maximum here; ordering happens only in the getters.
            set { _minMethaneConcentration = value; }
        }

        public Double MaxMethaneConcentration
        {
            get { return Math.Max(_minMethaneConcentration, _maxMethaneConcentration); }
            set { _maxMethaneConcentration = value; }
        }

        public Int32 MethaneConcentrationColorSchema { get; set; }

        /// <summary>
        /// The carbon monoxide and hydrogen pairs below follow the same read-time ordering as
        /// methane.
        /// </summary>
        public Double MinCarbonMonoxideConcentration
        {
            get { return Math.Min(_minCarbonMonoxideConcentration, _maxCarbonMonoxideConcentration); }
            set { _minCarbonMonoxideConcentration = value; }
        }

        public Double MaxCarbonMonoxideConcentration
        {
            get { return Math.Max(_minCarbonMonoxideConcentration, _maxCarbonMonoxideConcentration); }
            set { _maxCarbonMonoxideConcentration = value; }
        }

        public Int32 CarbonMonoxideConcentrationColorSchema { get; set; }

        public Double MinHydrogenConcentration
        {
            get { return Math.Min(_minHydrogenConcentration, _maxHydrogenConcentration); }
            set { _minHydrogenConcentration = value; }
        }

        public Double MaxHydrogenConcentration
        {
            get { return Math.Max(_minHydrogenConcentration, _maxHydrogenConcentration); }
            set { _maxHydrogenConcentration = value; }
        }

        public Int32 HydrogenConcentrationColorSchema { get; set; }
    }
}
