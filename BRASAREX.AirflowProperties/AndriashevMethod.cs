/*
 * Balances airflows in a ventilation network by repeated loop corrections. Each pass computes the
 * pressure residual of every loop in parallel, from rib resistance, fan pressure, extra pressure
 * deltas and, optionally, local losses. It then takes the loop with the largest absolute residual
 * and shifts the flow of each of its ribs by that residual divided by the sum of the ribs'
 * absolute pressure derivatives. Passes repeat until the largest residual is within MaxError,
 * until the iteration cap is passed with no more iterations granted by the callback, or until an
 * ArithmeticException is caught. ActualIterationCount, ResultError and ErrorMessage are written by
 * each Calculate call and read after it returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace BRASAREX.AirflowProperties
{
    public class AndriashevMethod : IAirCalculationMethod
    {
        public AndriashevMethod()
        {
            ActualIterationCount = 0;
            // This density is passed only to the local-resistance loss and derivative calls, so it
            // matters only when CalculateLocalResistances is true.
            AirDensity = 1.225;
        }
        
        public event EventHandler IterationIsOver;

        /// <summary>
        /// Handlers run synchronously on the thread that called Calculate, once after every pass
        /// that does not end the loop.
        /// </summary>
        private void RaiseIterationIsOver()
        {
            if (IterationIsOver != null)
            {
                IterationIsOver(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The loop stops as soon as the largest absolute loop residual is at or below this value,
        /// so it must be positive.
        /// </summary>
        private double _maxError = DefaultEpsilon;
        public double MaxError
        {
            get
            {
                return _maxError;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _maxError = value;
            }
        }

        public double ContourFlowMethodFactorStep
        {
            get;
            set;
        }

        private bool _calculateLocalResistances;
        public bool CalculateLocalResistances
        {
            get
            {
                return _calculateLocalResistances;
            }
            set
            {
                _calculateLocalResistances = value;
            }
        }

        private double _airDensity;
        public double AirDensity
        {
            get
            {
                return _airDensity;
            }
            set
            {
                _airDensity = value;
            }
        }

        public const double DefaultEpsilon = 0.001;
        public const int DefaultMaxIterationCount = 500000;

        private int _maxIterationCount = DefaultMaxIterationCount;
        /// <summary>
        /// The cap is compared with a strict greater-than, so one pass more than this value runs
        /// before continueAction is consulted. Calculate may raise the cap, and the raised value
        /// stays on the instance.
        /// </summary>
        public int MaxIterationCount
        {
            get
            {
                return _maxIterationCount;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _maxIterationCount = value;
            }
        }

        /// <summary>
        /// This is reset to 0 at the start of Calculate. It is not incremented on the pass that
        /// breaks out of the loop.
        /// </summary>
        public int ActualIterationCount
        {
            get;
            private set;
        }

        /// <summary>
        /// This holds the absolute largest residual recorded in the last pass that went on to
        /// correct flows, and stays 0 if no pass did.
        /// </summary>
        public double ResultError
        {
            get;
            private set;
        }

        /// <summary>
        /// When false, every rib flow is set to 0 before iterating. When true, the flows already on
        /// the ribs are the starting point.
        /// </summary>
        public bool SaveInitialQs { get; set; }

        /// <summary>
        /// This is shared by all instances and used only when a loop's derivative sum is too small
        /// to divide by.
        /// </summary>
        private static Random _random = new Random(Environment.TickCount);
        /// <summary>
        /// Вычисляет газовые потоки ветвей в указанной аэрогидравлической сети
        /// </summary>
        /// <typeparam name="RibType"></typeparam>
        /// <typeparam name="NodeType"></typeparam>
        /// <param name="net">аэрогидравлическая сеть, для которой нужно вычислить потоки.</param> 
        /// <param name="continueAction"></param>
        /// <exception cref="ArgumentNullException">net равен null.</exception>
        public bool Calculate<RibType, NodeType>(Net<RibType, NodeType> net, Func<int?> continueAction = null, Func<RibType, double> pressureCorrector = null, Func<RibType, double> pressureDerivativeCorrector = null)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            if (net == null)
            {
                throw new ArgumentNullException("net");
            }
            ActualIterationCount = 0;
            ResultError = 0;
            // A network with no loops returns success before the flows are zeroed, so rib flows
            // keep their values.
            if (!net.Loops.Any())
            {
                return true;
            }

            if (!SaveInitialQs)
            {
                foreach(var r in net.Ribs)
                {
                    r.Q = 0;
                }
            }
            try
            {
                while (true)
                {
                    double maxResidual = 0;
                    Loop<RibType> maxResidualLoop = null;
                    var loops = net.LoopArray;
                    var count = loops.Length;
                    // Flows are only read in this phase and changed after it, so every loop's
                    // residual sees the same flows.
                    Parallel.For(0, count, (i) =>
                        {
                            var currentLoop = loops[i];
                            double loopResidual = 0;
                            foreach (var directedRib in currentLoop.RibArray)
                            {
                                var rib = directedRib.Rib;
                                var direction = directedRib.Direction;
                                var Q = rib.Q;
                                var deltaP = rib.AdditionalPressureDelta;
                                if (pressureCorrector != null)
                                {
                                    deltaP += pressureCorrector(rib);
                                }
                                var fanP = rib.FanPressure != null ? rib.FanPressure.Pressure(rib.Q, deltaP) : 0;
                                // Friction is signed by the flow. For example, with direction
                                // true, Q = -2, r = 0.5, no fan and deltaP = 0, the term is 0 -
                                // (-1)(0.5)(4) + 0 = +2.
                                loopResidual += (direction ? 1 : -1) * (fanP - (Q >= 0.0 ? 1 : -1) * rib.Resistance() * Q * Q + deltaP);
                                if (CalculateLocalResistances)
                                {
                                    // The local loss comes back zero or negative, so adding it
                                    // with the flow's sign makes it oppose the flow, as friction does.
                                    loopResidual += (direction ? 1 : -1) * (Q >= 0.0 ? 1 : -1) * rib.CalculateLocalAirResistanceDeltaP(_airDensity);
                                }
                            }
                            lock (this)
                            {
                                // Because the comparison is <=, a zero residual still selects a
                                // loop, and between equal residuals the winner depends on thread
                                // scheduling.
                                if (Math.Abs(maxResidual) <= Math.Abs(loopResidual))
                                {
                                    maxResidual = loopResidual;
                                    maxResidualLoop = currentLoop;
                                }
                            }
                        });

                        // Convergence is tested before the cap, so a pass that converges ends
                        // successfully even at the cap.
                        if (Math.Abs(maxResidual) <= MaxError)
                        {
                            break;
                        }
                        // For example, with a cap of 500000, after pass 500001 the callback may
                        // return 1000, which raises the cap to 501000. Returning null, or having
                        // no callback, stops the loop with the count still above the cap.
                        if (ActualIterationCount > MaxIterationCount)
                        {
                            if (continueAction == null)
                            {
                                break;
                            }
                            var servedIterationCount = continueAction();
                            if (!servedIterationCount.HasValue)
                            {
                                break;
                            }
                            MaxIterationCount += servedIterationCount.Value;
                        }
                        if (maxResidualLoop != null)
                        {
                            var ribs = maxResidualLoop.RibArray;
                            ResultError = Math.Abs(maxResidual);

                            double denominator = 0;
                            var denominatorLock = new object();
                            // The denominator adds the absolute derivative of every rib, so each
                            // term enlarges it whatever sign the fan slope or correctors give.
                            Parallel.For(0, ribs.Length,
                                (i) =>
                                {
                                    var rib = ribs[i].Rib;
                                    var ribFanDP = rib.FanPressure != null ? rib.FanPressure.PressureDerivative(rib.Q) : 0;
                                    // Derivative of the rib's pressure loss (2r|Q|) minus the fan
                                    // curve slope.
                                    var ribDP = 2 * rib.Resistance() * Math.Abs(rib.Q) - ribFanDP;
                                    if (pressureDerivativeCorrector != null)
                                    {
                                        ribDP += pressureDerivativeCorrector(rib);
                                    }
                                    if (CalculateLocalResistances)
                                    {
                                        ribDP += rib.CalculateLocalAirResistanceDeltaPDerivative(_airDensity);
                                    }
                                    lock (denominatorLock)
                                    {
                                        denominator += Math.Abs(ribDP);
                                    }
                                });

                            // If the sum is at most 1e-5, the step is a random value in [0, 1)
                            // instead of the quotient. This happens, for example, on the first
                            // pass after all flows were zeroed with no fans, because then 2r|Q| is
                            // 0 on every rib.
                            double maxResidualLoopAdjustment = _random.NextDouble();
                            if (Math.Abs(denominator) > 0.00001)
                            {
                                // For example, a residual of 4 over ribs with derivatives 1 and -3
                                // gives a sum of 4, so the step is 1.
                                maxResidualLoopAdjustment = maxResidual / denominator;
                            }
                            var maxResidualLoopRibs = maxResidualLoop.RibArray;
                            Parallel.For(0, maxResidualLoopRibs.Length,
                                (j) => 
                                {
                                    var maxResidualLoopRib = maxResidualLoopRibs[j].Rib;
                                    var direction = maxResidualLoopRibs[j].Direction;
                                    // Ribs that run against the loop's orientation receive the
                                    // negated step, so the same amount circulates around the loop.
                                    var correction = maxResidualLoopAdjustment * (direction ? 1 : -1);
                                    maxResidualLoopRib.Q += correction;
                                });
                        }

                    ActualIterationCount++;
                    RaiseIterationIsOver();
                }
            }
            catch (ArithmeticException x)
            {
                // The method returns false with the exception's text, and the ribs keep the flows
                // from the last correction applied.
                ErrorMessage = x.Message;
                return false;
            }
            // The cap test comes before the infinity test, so any run left above the cap reports
            // the cap message whatever ResultError holds.
            if (ActualIterationCount > MaxIterationCount)
            {
                ErrorMessage = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "The max iteration count was exceeded" : "Превышено максимальное число итераций";
                return false;
            }
            // ResultError comes from the last corrected pass, so this checks that pass's residual
            // and not the final one.
            if (double.IsNaN(ResultError) || double.IsInfinity(ResultError))
            {
                ErrorMessage = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "The current error is infinite" : "Текущая невязка ушла в бесконечность";
                return false;
            }
            return true;
        }

        public string ErrorMessage
        {
            get;
            private set;
        }
    }
}
