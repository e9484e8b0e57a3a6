/*
 * Represents combinations of fans, and a fan that forces a fixed flow, as one FanPressure or
 * FanPower on a rib. FixedQFanPressure returns a steep pressure ramp around its target flow, which
 * pushes the rib's flow to that target. The parallel and series chains wrap a single fan and scale
 * either the flow or the pressure by the fan count, handing each evaluation to the wrapped fan.
 * ParallelFanChainPower does the same for shaft power. Every chain fixes its fan and count at
 * construction and rejects a count below one.
 */
using MathNet.Numerics.Interpolation;
using System;
using System.Windows;
using System.Windows.Controls;

using BRASAREX.WelmeRen.Common;

using Ninject;

namespace BRASAREX.AirflowProperties
{   
    /// <summary>
    /// Представляет вентилятор как потребителя давления на дуге с заданной объемной скоростью потока.
    /// </summary>
    internal class FixedQFanPressure : FanPressure
    {
        /// <summary>
        /// Максимальное возможное давление вентилятора в [Па] присваивающемся на всей длине дуги.
        /// Ограничено для того, чтобы избежать очень больших отрицательных значений аэродинамического сопротивления.
        /// </summary>
        public const double MaxPressure = 1000;

        /// <summary>
        /// Width of the flow band over which pressure drops from MaxPressure to zero. The ramp
        /// slope of -10000 equals MaxPressure / QDelta, so changing any one of the three means
        /// changing the others.
        /// </summary>
        public const double QDelta = 0.1;
        public FixedQFanPressure(Guid ventId, double targetQ, Guid ribId)
            : base(ribId)
        {
            // A zero target is allowed and makes IsStopped true.
            if (targetQ < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(targetQ));
            }
            _ventId = ventId;
            TargetQ = targetQ;
        }

        private readonly Guid _ventId;
        public double TargetQ { get; private set; }

        public override Guid FanId()
        {
            return _ventId;
        }

        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            // Worked example with TargetQ 20: flow 19 gives 1000; flow 20.05 gives -200500 +
            // 200000 + 1000 = 500; flow 20.2 gives 0. The result is continuous at both edges of
            // the band.
            if (airQ < TargetQ) return MaxPressure;
            if (airQ > TargetQ + QDelta) return 0;
            return -10000 * airQ + 10000 * TargetQ + MaxPressure;
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            // Matches the three pieces of PressureInternal: flat outside the band and -10000
            // inside it.
            if (airQ < TargetQ) return 0;
            if (airQ > TargetQ + QDelta) return 0;
            return -10000;
        }

        /// <summary>
        /// A single fan, so the rib flow is the fan flow.
        /// </summary>
        public override double FanQ(double ribQ) => ribQ;

        public override bool IsStopped { get { return TargetQ <= 0; } }
    }

    /// <summary>
    /// Описывает объединение нескольких вентиляторов, соединенных параллельно 
    /// в один в смысле расчета аэродинамического сопротивления на дуге.
    /// </summary>
    public class ParallelFanChainPressure : FanPressure
    {
        public ParallelFanChainPressure(FanPressure fanPressure, int fanCount)
            : base(fanPressure.RibId)
        {
            if (fanCount < 1) throw new ArgumentOutOfRangeException(nameof(fanCount));
            FanCount = fanCount;
            FanPressure = fanPressure;
        }

        public FanPressure FanPressure { get; private set; }
        public int FanCount { get; private set; }

        public override double MinQ
        {
            get
            {
                // Parallel fans add their flows at a shared pressure, so each end of the flow
                // range is multiplied by the count.
                return FanPressure.MinQ*FanCount;              
            }
        }

        public override double MaxQ
        {
            get
            {
                return FanPressure.MaxQ*FanCount;                
            }
        }

        public override Guid FanId()
        {
            return FanPressure.FanId();
        }

        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            // The flow is split evenly. With 3 fans and a rib flow of 30, each fan is evaluated at
            // 10, and the pressure is not scaled.
            return FanPressure.Pressure(airQ/FanCount, deltaP);
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            // Chain rule on p(Q/n): the derivative is p'(Q/n)/n, which keeps it consistent with
            // PressureInternal.
            return FanPressure.PressureDerivative(airQ/FanCount)/FanCount;
        }

        /// <summary>
        /// Converts the rib flow to one fan's flow, lets the wrapped fan map it, then scales the
        /// result back up by the count.
        /// </summary>
        public override double FanQ(double ribQ) => FanPressure.FanQ(ribQ/FanCount)*FanCount;

        public override bool IsStopped { get { return FanPressure.IsStopped; } }        
    }
    
    /// <summary>
    /// Описывает объединение нескольких вентиляторов, соединенных последовательно, в один
    /// </summary>
    public class SimpleSequantialFanChainPressure : FanPressure
    {
        public FanPressure FanPressure { get; private set; }
        public int FanCount { get; private set; }

        public SimpleSequantialFanChainPressure(FanPressure fanPressure, int fanCount)
            : base(fanPressure.RibId)
        {
            if (fanPressure == null) throw new ArgumentNullException(nameof(fanPressure));
            if (fanCount < 1) throw new ArgumentOutOfRangeException(nameof(fanCount));
            FanPressure = fanPressure;
            FanCount = fanCount;
        }

        /// <summary>
        /// Fans in series carry the same flow, so the range is the single fan's range.
        /// </summary>
        public override double MinQ { get { return FanPressure.MinQ; } }
        public override double MaxQ { get { return FanPressure.MaxQ; } }

        public override Guid FanId()
        {
            return FanPressure.FanId();
        }

        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            // Pressures add in series: two fans each giving 400 Pa at this flow give 800 Pa.
            return FanPressure.Pressure(airQ, deltaP) * FanCount;
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            return FanPressure.PressureDerivative(airQ)*FanCount;
        }

        public override double FanQ(double ribQ) => FanPressure.FanQ(ribQ);

        public override bool IsStopped { get { return FanPressure.IsStopped; } }
    }   

    /// <summary>
    /// Описывает параллельное объединение нескольких вентиляторов в зависимости от мощности на их валах.
    /// </summary>
    public class ParallelFanChainPower : FanPower
    {
        public ParallelFanChainPower(FanPower fanPower, int fanCount)
        {
            if (fanPower == null) throw new ArgumentNullException(nameof(fanPower));
            if (fanCount < 1) throw new ArgumentOutOfRangeException(nameof(fanCount));
            FanPower = fanPower;
            FanCount = fanCount;
        }

        public FanPower FanPower { get; private set; }
        public int FanCount { get; private set; }

        public override double MinQ { get { return FanPower.MinQ * FanCount; } }
        public override double MaxQ { get { return FanPower.MaxQ * FanCount; } }

        protected override double PowerInternal(double q)
        {
            // Each of the n fans runs at Q/n, and the total power is n times the power of one fan.
            return FanPower.Power(q / FanCount) * FanCount;
        }
    }
}
