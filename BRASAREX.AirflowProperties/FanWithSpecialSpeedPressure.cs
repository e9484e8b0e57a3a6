using System;

namespace BRASAREX.AirflowProperties 
{
    /// <summary>
    /// Представляет аэродинамическую характеристику главного проветривающей установки,
    /// который используется для для работы участков, проветриваемых с спутной струей 
    /// и включается последовательно с учётом направления струи. 
    /// Т.е. он не является регулятором.
    /// </summary>
    public class FanWithSpecialSpeedPressure : FanPressure
    {
        private readonly DetailedFanPressure _fanPressure;

        /// <summary>
        /// Фактическое число оборотов вентилятора.
        /// </summary>
        public double ActualSpeed
        {
            get;
            private set;
        }

        /// <summary>
        /// Минимальное значение количества воздуха, при котором вычисляется реальное давление вентилятора.
        /// </summary>
        public override double MinQ
        {
            get
            {
                // Flow limits scale linearly with speed by the fan laws; e.g. MaxQ 100 at 500 rpm
                // becomes 80 at 400 rpm.
                if (_fanPressure.Speed == 0.0) return 0;

                if (ActualSpeed == 0)
                    return _fanPressure.MinQ;
                return _fanPressure.MinQ * ActualSpeed / _fanPressure.Speed;
            }
        }

        /// <summary>
        /// Максимально значение количества воздуха, при котором вычисляется реальное давление вентилятора.
        /// </summary>
        public override double MaxQ
        {
            get
            {
                if (_fanPressure.Speed == 0.0) return 0;

                if (ActualSpeed == 0)
                    return _fanPressure.MaxQ;
                return _fanPressure.MaxQ * ActualSpeed / _fanPressure.Speed;
            }
        }

        /// <param name="realFanPressure">реальная вентиляторная установка</param>
        /// <param name="actualSpeed">фактическое число оборотов вентилятора</param>
        public FanWithSpecialSpeedPressure(DetailedFanPressure realFanPressure, double actualSpeed)
            : base(realFanPressure.RibId)
        {
            // realFanPressure.RibId is read by the base constructor call first, so a null argument
            // fails there before this check.
            if (realFanPressure == null)
            {
                throw new ArgumentNullException("realFanPressure");
            }
            _fanPressure = realFanPressure;
            // Negative speeds are stored as 0, which means a stopped fan.
            ActualSpeed = actualSpeed > 0 ? actualSpeed : 0.0;
        }

        public override Guid FanId()
        {
            return _fanPressure.FanId();
        }

        protected override double PressureInternal(double q, double deltaP = 0.0)
        {
            if (ActualSpeed.CompareTo(0.0) == 0) return 0.0;
            if (_fanPressure.Speed == 0.0) return 0.0;

            if (ActualSpeed > 0)
            {
                double actualRpmRatio = ActualSpeed / _fanPressure.Speed; 
                // Fan laws: flow scales with the speed ratio k and pressure with k^2, so P(q) =
                // k^2 * P0(q / k).
                return actualRpmRatio * actualRpmRatio * _fanPressure.Pressure(q / actualRpmRatio, deltaP);
            }

            // Reached only if ActualSpeed were negative, which the constructor prevents; it would
            // model the stopped fan as a quadratic resistance opposing the flow.
            return Math.Abs(_fanPressure.PressureCurve.A) * q * q * (q > 0 ? -1 : 1);
        }

        protected override double PressureDerivativeInternal(double q)
        {
            if (ActualSpeed.CompareTo(0.0) == 0) return 0.0;
            if (_fanPressure.Speed == 0.0) return 0.0;

            if (ActualSpeed > 0)
            {
                double actualRpmRatio = ActualSpeed / _fanPressure.Speed;
                // Differentiating k^2 * P0(q/k) gives k * P0'(q/k).
                return actualRpmRatio * _fanPressure.PressureDerivative(q / actualRpmRatio);
            }
            return 2 * Math.Abs(q * _fanPressure.PressureCurve.A) * (q > 0 ? -1 : 1);
        }

        public override double FanQ(double ribQ)
        {
            return ribQ;
        }

        /// <summary>
        /// Свойство, показывающее имеется ли остановка
        /// </summary>
        public override bool IsStopped
        {
            get
            {
                return ActualSpeed == 0.0;
            }
        }
    }
}
