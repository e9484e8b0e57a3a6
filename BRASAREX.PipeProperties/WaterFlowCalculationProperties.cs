/*
 * Holds the solver settings for water-flow calculation and models a pump that holds a fixed flow.
 * One shared Default instance is created on first read. It is replaced with fresh defaults
 * whenever the scene reports a newly created scene. FixedQPumpPressure reads its maximum pressure
 * and transition width from that Default on every call, so changes there take effect at once.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeProperties
{
    public class WaterFlowCalculationProperties
    {
        private static WaterFlowCalculationProperties _default;

        private double _maxError;
        private int _maxIterationCount;
        private double _contourFlowMethodFactorStep;
        private string _calculationMethod;

        static WaterFlowCalculationProperties()
        {
            // Each scene creation discards the previous Default, so settings changed on it do not
            // carry over to the new scene.
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                if (e.IsCreated)
                {
                    _default = new WaterFlowCalculationProperties();
                }
            };
        }

        public WaterFlowCalculationProperties()
        {
            SetDefaults();
        }

        private void SetDefaults()
        {
            MaxError = 0.01;
            MaxIterationCount = 50000;
            ContourFlowMethodFactorStep = 1.1;

            FixedQPumpMaxPressure = 1e9;
            FixedQPumpDelta = 1e-4;
        }

        public static WaterFlowCalculationProperties Default
        {
            // Created here on first read if no scene event has created one yet.
            get { return _default ?? (_default = new WaterFlowCalculationProperties()); }
        }

        public string CalculationMethod
        {
            get => _calculationMethod;
            set
            {
                // Null is ignored, but the field starts as null until a name is set.
                if (value == null)
                    return;
                _calculationMethod = value;
            }
        }

        public IAirCalculationMethod FindCalculationMethod()
        {
            // Null or any unrecognised name falls back to MkrMethod. Each call returns a new
            // instance.
            switch (CalculationMethod)
            {
                case "Cross":
                    return new AndriashevMethod();
                case "Mkr":
                    return new MkrMethod();
                default:
                    return new MkrMethod();
            }
        }

        public double MaxError
        {
            get => _maxError;
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                _maxError = value;
            }
        }

        public double ContourFlowMethodFactorStep
        {
            get => _contourFlowMethodFactorStep;
            set
            {
                // The allowed range is 1.01 to 1.5 inclusive; the default of 1.1 lies inside it.
                if (value < 1.01 || value > 1.5)
                    throw new ArgumentOutOfRangeException("value");
                _contourFlowMethodFactorStep = value;
            }
        }

        public int MaxIterationCount
        {
            get => _maxIterationCount;
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                _maxIterationCount = value;
            }
        }

        /// <summary>
        /// Давление насоса фиксированого расхода при нулевом расходе, Па.
        /// </summary>
        public double FixedQPumpMaxPressure { get; set; }

        /// <summary>
        /// Width of the flow window over which the fixed-flow pump's pressure falls from its
        /// maximum to zero.
        /// </summary>
        public double FixedQPumpDelta { get; set; }
    }

    public class FixedQPumpPressure : FanPressure
    {
        private Guid _ventId;

        public FixedQPumpPressure(Guid ventId, double targetQ, Guid ribId) : base(ribId)
        {
            _ventId = ventId;
            TargetQ = targetQ;
        }

        public double TargetQ { get; private set; }

        /// <summary>
        /// Reports the pump id given to the constructor, not the rib id passed to the base.
        /// </summary>
        public override Guid FanId()
        {
            return _ventId;
        }

        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            var maxP = WaterFlowCalculationProperties.Default.FixedQPumpMaxPressure;
            var delta = WaterFlowCalculationProperties.Default.FixedQPumpDelta;
            var isPositiveFlow = TargetQ >= 0;
            var qSign = isPositiveFlow ? +delta : -delta;
            var pSign = isPositiveFlow ? +maxP : -maxP;
            // The external deltaP enters with its sign flipped unless the pump is reversed.
            var p = IsReversed ? deltaP : -deltaP;

            // Short of the target (above it for a negative target), the pump pushes toward the
            // target with the full maxP.
            if ((isPositiveFlow && airQ < TargetQ) || (!isPositiveFlow && airQ > TargetQ))
                return pSign + p;

            var transitionQ = TargetQ + qSign;

            // Past the transition flow, only the deltaP term remains.
            if ((isPositiveFlow && airQ > transitionQ) || (!isPositiveFlow && airQ < transitionQ))
                return p;

            // Inside the window, pressure falls linearly as pSign·(1 − (airQ − TargetQ)/qSign),
            // from maxP at TargetQ to 0 at TargetQ + qSign. With the defaults 1e9 and 1e-4 and a
            // TargetQ of 0.5, an airQ of 0.50005 gives 5e8 plus the deltaP term.
            return -pSign / qSign * airQ + pSign / qSign * TargetQ + pSign + p;
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            var maxP = WaterFlowCalculationProperties.Default.FixedQPumpMaxPressure;
            var delta = WaterFlowCalculationProperties.Default.FixedQPumpDelta;
            var isPositiveFlow = TargetQ >= 0;
            var qSign = isPositiveFlow ? +delta : -delta;
            var pSign = isPositiveFlow ? +maxP : -maxP;

            if ((isPositiveFlow && airQ < TargetQ) || (!isPositiveFlow && airQ > TargetQ))
                return 0;

            var transitionQ = TargetQ + qSign;

            if ((isPositiveFlow && airQ > transitionQ) || (!isPositiveFlow && airQ < transitionQ))
                return 0;

            // Slope of that ramp, −maxP/delta for either flow direction, which is −1e13 with the
            // defaults. The deltaP term does not vary with airQ, so it adds nothing here.
            return -pSign / qSign;
        }

        public override double FanQ(double ribQ)
        {
            // The pump's flow is taken to be the rib's flow unchanged.
            return ribQ;
        }

        public override bool IsStopped => false;
    }
}
