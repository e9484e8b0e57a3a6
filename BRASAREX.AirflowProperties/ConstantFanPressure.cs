/*
 * Fan model whose pressure is always MaxPressure regardless of flow. Its derivative is zero, its
 * fan flow equals the rib flow, and it counts as stopped exactly when MaxPressure is 0. Through
 * FanPressure.Pressure, a reversed fan yields -MaxPressure.
 */
using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Напор вентилятора в соответствии с паспортной характеристикой, для расчётов он условно принимается постоянным.
    /// </summary>
    public class ConstantFanPressure : FanPressure
    {
        /// <summary>
        /// Максимальный подпор.
        /// Используется только для постоянного напора.
        /// </summary>
        public double MaxPressure { get; internal set; } 

        /// <summary>
        /// Returned by FanId to identify the fan.
        /// </summary>
        private Guid _ventId;

        public ConstantFanPressure(Guid ventId, double maxPressure, Guid ribId)
            : base(ribId)
        {
            MaxPressure = maxPressure;
            _ventId = ventId;
        }

        public override Guid FanId()
        {
            return _ventId;
        }

        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            return MaxPressure;
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            return 0.0;
        }

        public override double FanQ(double ribQ)
        {
            return ribQ;
        }

        public override string ToString()
        {
            return $"Вент. {MaxPressure}";
        }

        public override bool IsStopped
        {
            get { return MaxPressure == 0d; }
        }
    }
}
