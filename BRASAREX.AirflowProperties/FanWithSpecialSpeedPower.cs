/*
 * Rescales a rated-speed power curve to another speed: the flow range scales with the speed ratio,
 * and power scales with the cube of that ratio evaluated at the flow mapped back to the rated
 * speed. When the rated speed is zero, the flow range and the power are all 0.
 */
using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Мощность шахтного вентилятора, работающего с изменённой скоростью.
    /// Вычисляется по формуле N1 / N2 = (w1 / w2)^3
    /// </summary>
    public class FanWithSpecialSpeedPower : FanPower
    {
        private readonly DetailedFanPower _fanPower;
        private readonly double _speed;

        public override double MinQ
        {
            get
            {
                if (_fanPower.Speed == 0.0) return 0;
                return _fanPower.MinQ * _speed / _fanPower.Speed;
            }
        }

        public override double MaxQ
        {
            get
            {
                if (_fanPower.Speed == 0.0) return 0;
                return _fanPower.MaxQ * _speed / _fanPower.Speed;
            }
        }

        public FanWithSpecialSpeedPower(DetailedFanPower fanPower, double speed)
        {
            if (fanPower == null)
            {
                throw new ArgumentNullException("fanPower");
            }
            _fanPower = fanPower;
            _speed = speed;
        }

        protected override double PowerInternal(double q)
        {
            if (_fanPower.Speed == 0.0) return 0;
            // For example, with a rated speed of 1000, a speed of 500 and q = 20, the result is
            // 0.125 × Power(40). The inner Power also applies the wrapped curve's own IsReversed
            // flag.
            return Math.Pow(_speed / _fanPower.Speed, 3) * _fanPower.Power(_fanPower.Speed / _speed * q);
        }
    }
}
