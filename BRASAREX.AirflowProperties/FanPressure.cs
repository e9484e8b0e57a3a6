using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Рассчитывает напор вентилятора в зависимости от объёмного расхода воздуха.
    /// - Q> 0, если воздух движется по направлению ветви,
    /// - Q <0, если воздух движется против направления.
    /// </summary>
    public abstract class FanPressure
    {
        public Guid RibId { get; private set; }

        public bool IsReversed;

        protected FanPressure(Guid ribId)
        {
            RibId = ribId;
        }

        /// <summary>
        /// Определяет напор вентилятора в соответствии с его характеристиками.
        /// </summary>
        public double Pressure(double airQ, double deltaP = 0)
        {
            // A reversed fan is evaluated on the negated flow and its result negated, so the
            // characteristic stays in the fan's own direction; e.g. Q=5 reversed uses −5 and
            // returns −P(−5).
            var d = IsReversed ? -1 : 1;
            return PressureInternal(d * airQ, deltaP) * d;
        }

        /// <summary>
        /// Ignores IsReversed and deltaP.
        /// </summary>
        public double PressureWithoutDirection(double airQ)
        {
            return PressureInternal(airQ, 0);
        }

        /// <summary>
        /// Производная функции, определяющей напор вентилятора
        /// </summary>
        public double PressureDerivative(double airQ)
        {
            // Flipping the sign twice leaves the derivative sign unchanged: d/dQ[−P(−Q)] = P′(−Q).
            return PressureDerivativeInternal((IsReversed ? -1 : 1) * airQ);
        }

        protected abstract double PressureInternal(double airQ, double deltaP = 0);

        protected abstract double PressureDerivativeInternal(double airQ);

        public abstract Guid FanId();

        public abstract double FanQ(double ribQ);

        /// <summary>
        /// Default limits leave flow unbounded.
        /// </summary>
        public virtual double MinQ => double.MinValue;

        public virtual double MaxQ => double.MaxValue;


        public abstract bool IsStopped { get; }
    }
}
