/*
 * Models a fan's pressure from a parabolic curve valid between minQ and maxQ, which the
 * constructor requires to satisfy 0 ≤ minQ ≤ maxQ. Below minQ, pressure is held at the curve value
 * at minQ and reverse flow is mirrored about it. Curve values above MaxPressure are capped, and a
 * zero Speed makes the fan contribute nothing. The derivative follows the same regions, and the
 * fan's flow equals the rib's flow.
 */
using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Представляет реальный главный проветривающий установки вентилятора с регулятором (плавно регулируемым)
    /// </summary>
    public class DetailedFanPressure : FanPressure
    {
        /// <summary>
        /// Максимально возможное давление вентилятора
        /// </summary>
        public const double MaxPressure = 1000000;

        private readonly ParabollaFunction _pressureCurve;

        /// <summary>
        /// Аэродинамическая характеристика вентилятора при оборотах указанных в Speed.
        /// x - воздухопроизводительность; y - статическое давление.
        /// </summary>
        public ParabollaFunction PressureCurve
        {
            get { return _pressureCurve; }
        }

        private Guid _ventId;
        private readonly double _minQ;
        private readonly double _maxQ;
        /// <summary>
        /// This is a public mutable field read on every call, so setting it to 0 switches the fan
        /// off immediately.
        /// </summary>
        public double Speed;

        public override double MinQ
        {
            get { return _minQ < _maxQ ? _minQ : _maxQ; }
        }

        public override double MaxQ
        {
            get { return _maxQ > _minQ ? _maxQ : _minQ; }
        }

        public DetailedFanPressure(Guid ventId, ParabollaFunction pressureCurve, double speed, double minQ, double maxQ, Guid ribId)
            :base(ribId)
        {
            if (pressureCurve == null)
            {
                throw new ArgumentNullException("pressureCurve");
            }
            if (minQ < 0)
            {
                throw new ArgumentOutOfRangeException("minQ");
            }
            if (minQ > maxQ)
            {
                throw new ArgumentOutOfRangeException("minQ");
            }
            _ventId = ventId;
            _pressureCurve = pressureCurve;
            Speed = speed;
            _minQ = minQ;
            _maxQ = maxQ;
        }

        public override Guid FanId()
        {
            return _ventId;
        }

        protected override double PressureInternal(double q, double deltaP = 0)
        {
            // This is true only when Speed is exactly zero.
            if (Speed.CompareTo(0.0) == 0) return 0.0;
            //ниже minQ давление вентилятора принимается равным давлению при minQ, при обратном потоке - отражается относительно этого значения
            if (q < _minQ)
            {
                double y = _pressureCurve.Calculate(_minQ);
                if (q >= 0)
                {
                    return y;
                }
                // For example, with minQ 10 and y = 100, q = -5 gives -100 + 200 = 100. With q =
                // -20 and a curve value at 20 of 80, the result is -80 + 200 = 120.
                return -PressureInternal(-q, deltaP) + 2 * y;
            }

            var p = _pressureCurve.Calculate(q);
            if (p > MaxPressure)
            {
                return MaxPressure;
            }

            return p;
        }

        protected override double PressureDerivativeInternal(double q)
        {
            if (Speed.CompareTo(0.0) == 0) return 0.0;
            if (q < _minQ)
            {
                // A fixed slope of 0.1 is reported for every flow below minQ, reverse flow
                // included.
                return 0.1;
            }
            // The slope is zero wherever the pressure is capped, which matches the flat cap.
            if (_pressureCurve.Calculate(q) > MaxPressure)
            {
                return 0.0;
            }
            return _pressureCurve.CalculateDerivative(q);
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
            // This stays false even when Speed is 0.
            get
            {
                return false;
            }
        }
    }
}
