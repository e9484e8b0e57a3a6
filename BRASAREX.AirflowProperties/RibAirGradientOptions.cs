/*
 * Holds bound pairs, each backed by two raw fields, plus an integer color scheme number for most
 * of them. The getters return the smaller raw value as the minimum and the larger as the maximum,
 * so a pair always reads in order however it was set. Setters never compare against the partner
 * field. Seven pairs silently drop negative input, while the ModelP, AirT, AirQ and GuaranteedQ
 * pairs accept any value. The constructor fills every pair through these setters.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class RibAirGradientOptions
    {
        /// <summary>
        /// Default is created on first access and then reused. The constructor is public, so
        /// separate instances with their own bounds can also exist.
        /// </summary>
        static RibAirGradientOptions _default;
        public static RibAirGradientOptions Default => _default ?? (_default = new RibAirGradientOptions());

        /// <summary>
        /// Because setters do not check the partner field, the order of assignments here does not
        /// matter. Only AirQColorSchema and GuaranteedQColorSchema get values; the other schemes
        /// stay 0.
        /// </summary>
        public RibAirGradientOptions()
        {
            MaxAirVelocity = 15;
            MinAirVelocity = 0;

            MaxQDeviation = 1;
            MinQDeviation = 0;

            MaxPowerInput = 1000;
            MinPowerInput = 0;

            MaxPowerInputPerL = 50;
            MinPowerInputPerL = 0;

            MaxVentCost = 15000;
            MinVentCost = 0;

            MaxVentCostPerL = 500;
            MinVentCostPerL = 0;

            MinModelDeltaP = 0;
            // These bounds are given in pascals and converted with FromPascalToMmWaterColumn, so
            // the fields hold the converted units rather than pascals.
            MaxModelDeltaP = Conversions.FromPascalToMmWaterColumn(500);

            // The lower model pressure bound is negative, so a setter that dropped negatives would
            // leave it at 0; the ModelP setters accept any value.
            MinModelP = -Conversions.FromPascalToMmWaterColumn(2500);
            MaxModelP = Conversions.FromPascalToMmWaterColumn(0);

            MinAirT = 2;
            MaxAirT = 35;

            MinAirQ = 0;
            MaxAirQ = 75;
            AirQColorSchema = 1;

            // MinGuaranteedQ also starts below zero, and its setter likewise takes negatives.
            MinGuaranteedQ = -20;
            MaxGuaranteedQ = 20;
            GuaranteedQColorSchema = 2;
        }

        double _maxAirVelocity;

        public double MaxAirVelocity
        {
            // Returns the larger raw value of the pair. For example, after MinAirVelocity = 20
            // with the max at 15, this returns 20 and MinAirVelocity returns 15.
            get => _maxAirVelocity > _minAirVelocity ? _maxAirVelocity : _minAirVelocity;
            set
            {
                // Negative input is ignored without error and the previous bound stays; 0 is
                // accepted.
                if (value < 0)
                    return;
                _maxAirVelocity = value;
            }
        }

        double _minAirVelocity;

        public double MinAirVelocity
        {
            // This mirrors the max getter by returning the smaller raw value, so equal raw values
            // read the same from both properties.
            get => _minAirVelocity < _maxAirVelocity ? _minAirVelocity : _maxAirVelocity;
            set
            {
                if (value < 0)
                    return;
                _minAirVelocity = value;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        public int AirVelocityColorSchema { get; set; }

        double _maxQDeviation;
        public double MaxQDeviation
        {
            get => _maxQDeviation > _minQDeviation ? _maxQDeviation : _minQDeviation;
            set
            {
                if (value < 0)
                    return;
                _maxQDeviation = value;
            }
        }

        double _minQDeviation;

        public double MinQDeviation
        {
            get => _minQDeviation < _maxQDeviation ? _minQDeviation : _maxQDeviation;
            set
            {
                if (value < 0)
                    return;
                _minQDeviation = value;
            }
        }

        public int QDeviationColorSchema { get; set; }

        double _maxPowerInput;

        public double MaxPowerInput
        {
            get => _maxPowerInput > _minPowerInput ? _maxPowerInput : _minPowerInput;
            set
            {
                if (value < 0) return;
                _maxPowerInput = value;
            }
        }

        double _minPowerInput;

        public double MinPowerInput
        {
            get => _minPowerInput < _maxPowerInput ? _minPowerInput : _maxPowerInput;
            set
            {
                if (value < 0) return;
                _minPowerInput = value;
            }
        }

        public int PowerInputColorSchema { get; set; }

        double _maxPowerInputPerL;

        public double MaxPowerInputPerL
        {
            get => _maxPowerInputPerL > _minPowerInputPerL ? _maxPowerInputPerL : _minPowerInputPerL;
            set
            {
                if (value < 0)
                    return;
                _maxPowerInputPerL = value;
            }
        }

        double _minPowerInputPerL;

        public double MinPowerInputPerL
        {
            get => _minPowerInputPerL < _maxPowerInputPerL ? _minPowerInputPerL : _maxPowerInputPerL;
            set
            {
                if (value < 0)
                    return;
                _minPowerInputPerL = value;
            }
        }

        public int PowerInputPerLColorSchema { get; set; }

        double _maxVentCost;

        public double MaxVentCost
        {
            get => _maxVentCost > _minVentCost ? _maxVentCost : _minVentCost;
            set
            {
                if (value < 0)
                    return;
                _maxVentCost = value;
            }
        }

        double _minVentCost;

        public double MinVentCost
        {
            get => _minVentCost < _maxVentCost ? _minVentCost : _maxVentCost;
            set
            {
                if (value < 0)
                    return;
                _minVentCost = value;
            }
        }

        public int VentCostColorSchema { get; set; }

        double _maxVentCostPerL;

        public double MaxVentCostPerL
        {
            get => _maxVentCostPerL > _minVentCostPerL ? _maxVentCostPerL : _minVentCostPerL;
            set
            {
                if (value < 0) return;
                _maxVentCostPerL = value;
            }
        }

        double _minVentCostPerL;

        public double MinVentCostPerL
        {
            get => _minVentCostPerL < _maxVentCostPerL ? _minVentCostPerL : _maxVentCostPerL;
            set
            {
                if (value < 0) return;
                _minVentCostPerL = value;
            }
        }

        public int VentCostPerLColorSchema { get; set; }

        double _minModelDeltaP;

        public double MinModelDeltaP
        {
            // The comparison uses the raw _maxModelDeltaP, not the public property, so both
            // getters decide from the same two fields.
            get => _minModelDeltaP < _maxModelDeltaP ? _minModelDeltaP : _maxModelDeltaP;
            set
            {
                if (value < 0) return;
                _minModelDeltaP = value;
            }
        }

        double _maxModelDeltaP;

        public double MaxModelDeltaP
        {
            get => _maxModelDeltaP > _minModelDeltaP ? _maxModelDeltaP : _minModelDeltaP;
            set
            {
                if (value < 0) return;
                _maxModelDeltaP = value;
            }
        }

        public int ModelDeltaPColorSchema { get; set; }

        double _minModelP;

        public double MinModelP
        {
            get => _minModelP < _maxModelP ? _minModelP : _maxModelP;
            // No lower limit applies: any value, negative included, replaces the raw field, and
            // ordering is applied only on read.
            set => _minModelP = value;
        }

        double _maxModelP;

        public double MaxModelP
        {
            get => _maxModelP > _minModelP ? _maxModelP : _minModelP;
            set => _maxModelP = value;
        }

        public int ModelPColorSchema { get; set; }

        double _minAirT;

        public double MinAirT
        {
            get => _minAirT < _maxAirT ? _minAirT : _maxAirT;
            // For example, MinAirT = 40 with the max at 35 is stored unchecked and reads back as
            // min 35, max 40.
            set => _minAirT = value;
        }

        double _maxAirT;

        public double MaxAirT
        {
            get => _maxAirT > _minAirT ? _maxAirT : _minAirT;
            set => _maxAirT = value;
        }

        public int AirTColorSchema { get; set; }

        double _minAirQ;

        public double MinAirQ
        {
            get => _minAirQ < _maxAirQ ? _minAirQ : _maxAirQ;
            set => _minAirQ = value;
        }

        double _maxAirQ;

        public double MaxAirQ
        {
            get => _maxAirQ > _minAirQ ? _maxAirQ : _minAirQ;
            set => _maxAirQ = value;
        }

        /// <summary>
        /// Set to 1 by the constructor, unlike the schemes of the earlier pairs.
        /// </summary>
        public int AirQColorSchema { get; set; }

        double _minGuaranteedQ;

        public double MinGuaranteedQ
        {
            get => _minGuaranteedQ < _maxGuaranteedQ ? _minGuaranteedQ : _maxGuaranteedQ;
            set => _minGuaranteedQ = value;
        }

        double _maxGuaranteedQ;

        public double MaxGuaranteedQ
        {
            get => _maxGuaranteedQ > _minGuaranteedQ ? _maxGuaranteedQ : _minGuaranteedQ;
            set => _maxGuaranteedQ = value;
        }

        /// <summary>
        /// Set to 2 by the constructor.
        /// </summary>
        public int GuaranteedQColorSchema { get; set; }
    }
}
