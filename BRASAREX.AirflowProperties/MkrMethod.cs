/*
 * Solves steady airflow in a network of ribs by a loop-flow Newton iteration. Each loop gets a
 * flow correction, and rib flows are rebuilt as the superposition of loop flows through a
 * rib-by-loop incidence matrix. Calculate builds that matrix once, then repeats these steps:
 * compute each loop's pressure residual, weight each rib by the absolute derivative of its
 * pressure term, assemble the loop matrix K from those weights, solve K·ΔQc = −Δh, and search
 * along that correction with a shrinking step. Rib flows live on the rib objects and are read and
 * written in place, so every helper relies on net.Ribs enumerating in the same order throughout
 * one call. Cached arrays are reset at the start of each Calculate, so those of a previous network
 * are never reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Threading.Tasks;

namespace BRASAREX.AirflowProperties
{
    public class MkrMethod : IAirCalculationMethod
    {
        /// <summary>
        /// Serves both as the default tolerance on the largest loop residual and as the smallest
        /// step the line search in FindAndSaveVectorQ tries.
        /// </summary>
        public const double DefaultEpsilon = 1E-5;
        /// <summary>
        /// Divisor applied to the line-search step after each accepted trial; the setter allows
        /// values from 1.01 to 1.5.
        /// </summary>
        public const double DefaultContourFlowMethodFactorStep = 1.1;
        public const int DefaultMaxIterationCount = 500;

        /// <summary>
        /// Column-major storage of the rib-by-loop incidence matrix: entry ribIndex +
        /// ribCount·loopIndex is +1 when the loop runs along the rib, −1 against it, and 0 when the
        /// rib is not in the loop.
        /// </summary>
        double[] _matrixM31A;
        /// <summary>
        /// Sparse copy of the same matrix: one array per loop holding (ribIndex, direction) pairs
        /// sorted by rib index, which lets MatrixK merge two loops in linear time.
        /// </summary>
        List<int[]> _matrixM31L;
        Matrix<double> _matrixM31;
        /// <summary>
        /// Reused storage for K, cleared and refilled on every iteration.
        /// </summary>
        double[] _matrixKA;
        /// <summary>
        /// Per-rib weights written by UpdateVectorD and read by MatrixK, so UpdateVectorD must run
        /// first in each iteration.
        /// </summary>
        double[] _vectorDA;
        /// <summary>
        /// Rib flows and chord flows captured before iterating when SaveInitialQs is set; loop
        /// corrections are added on top of them.
        /// </summary>
        Matrix<double> _initialVectorQ;
        Matrix<double> _initialVectorQc;
        double _maxError = DefaultEpsilon;
        double _airDensity;
        double _contourFlowMethodFactorStep = DefaultContourFlowMethodFactorStep;
        bool _calculateLocalResistances;
        int _ribCount;
        int _loopCount;
        int _maxIterationCount = DefaultMaxIterationCount;

        public MkrMethod()
        {
            // Default air density, passed to the local-resistance calculations when
            // CalculateLocalResistances is on.
            AirDensity = 1.225;
        }

        public double MaxError 
        {
            get { return _maxError; }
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
            get { return _contourFlowMethodFactorStep; }
            set
            {
                if (value < 1.01 || value > 1.5)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _contourFlowMethodFactorStep = value;
            }
        }

        /// <summary>
        /// Рассчитывать потери давления в местных сопротивлениях.
        /// </summary>
        public bool CalculateLocalResistances
        {
            get { return _calculateLocalResistances; }
            set { _calculateLocalResistances = value; }
        }

        public double AirDensity
        {
            get { return _airDensity; }
            set { _airDensity = value; }
        }

        public int MaxIterationCount
        {
            get { return _maxIterationCount; }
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
        /// Counts completed Newton iterations of the last Calculate call; it is reset to zero at
        /// the start of each call.
        /// </summary>
        public int ActualIterationCount { get; private set; }

        /// <summary>
        /// Raised after each iteration, once the new rib flows have been written, so handlers see
        /// the updated Q values.
        /// </summary>
        public event EventHandler IterationIsOver;

        private void RaiseIterationIsOver()
        {
            if (IterationIsOver != null)
            {
                IterationIsOver(this, EventArgs.Empty);
            }
        }

        public double ResultError { get; private set; }

        /// <summary>
        /// When true, the flows already on the ribs are kept as the starting point instead of being
        /// replaced by unit loop flows.
        /// </summary>
        public bool SaveInitialQs { get; set; }

        /// <summary>
        /// Numbers ribs by their position in net.Ribs, then fills both the dense and the sparse
        /// incidence matrices loop by loop.
        /// </summary>
        private void CreateM13AndM31Matrix<RibType, NodeType>(Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            _ribCount = net.Ribs.Count();
            _loopCount = net.Loops.Count();

            _matrixM31A = new double[_ribCount * _loopCount];
            _matrixM31L = new List<int[]>();

            var ribs = net.Ribs.ToList();

            var ribIndices = new Dictionary<RibBase, int>();

            for (int ribIndex = 0; ribIndex < ribs.Count; ribIndex++)
            {
                ribIndices.Add(ribs[ribIndex], ribIndex);
            }

            var loops = net.LoopArray;

            for (int loopIndex = 0; loopIndex < _loopCount; loopIndex++)
            {
                // MatrixK's merge relies on this sort by rib index; with an unsorted list it would
                // skip shared ribs.
                var directedRibs = loops[loopIndex].RibArray
                    .OrderBy(r => ribIndices[r.Rib])
                    .ToArray();

                var loopMatrixM31 = new int[2 * directedRibs.Length];
                _matrixM31L.Add(loopMatrixM31);

                for (int directedRibIndex = 0; directedRibIndex < directedRibs.Length; directedRibIndex++)
                {
                    var directedRib = directedRibs[directedRibIndex];
                    var ribIndex = ribIndices[directedRib.Rib];
                    var dir = directedRib.Direction ? 1 : -1;
                    _matrixM31A[ribIndex + _ribCount * loopIndex] = dir;
                    loopMatrixM31[2 * directedRibIndex] = ribIndex;
                    loopMatrixM31[2 * directedRibIndex + 1] = dir;
                }
            }

            // DenseMatrix reads the array as column-major data, which matches the index layout
            // above: ribs are rows and loops are columns.
            _matrixM31 = new DenseMatrix(_ribCount, _loopCount, _matrixM31A);
        }

        /// <summary>
        /// Reads the current rib flows into a column vector in net.Ribs order.
        /// </summary>
        private Matrix<double> VectorQ<RibType, NodeType>(Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var result = new DenseMatrix(net.Ribs.Count(), 1);
            int i = 0;

            foreach (var rib in net.Ribs)
            {
                result[i, 0] = rib.Q;
                i++;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds rib flows from loop flows as Q = M31·Qc, or with SaveInitialQs as Q = Q0 +
        /// M31·(Qc − Qc0), so only the change in loop flows is superposed on the saved
        /// distribution. For example, a rib run forward by loop 0 and backward by loop 1, with Qc =
        /// (3, 1), gets 3 − 1 = 2.
        /// </summary>
        private Matrix<double> VectorQ<RibType, NodeType>(Matrix<double> vectorQc, Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            Matrix<double> vectorQ;

            if (SaveInitialQs)
            {
                vectorQ = _initialVectorQ + _matrixM31 * (vectorQc - _initialVectorQc);
            }
            else
            {
                vectorQ = _matrixM31 * vectorQc;
            }

            return vectorQ;
        }

        /// <summary>
        /// Takes each loop's current flow from the flow of its chord rib; each parallel iteration
        /// writes only its own row.
        /// </summary>
        private Matrix<double> VectorQc<RibType, NodeType>(Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var vectorQc = new DenseMatrix(net.Loops.Count, 1);

            var loops = net.LoopArray;

            Parallel.For(
                0, 
                loops.Length,
                loopIndex =>
                {
                    var chordRib = loops[loopIndex].ChordRib;
                    vectorQc[loopIndex, 0] = chordRib.Q;
                }
            );

            return vectorQc;
        }

        /// <summary>
        /// Returns the residual with the largest magnitude and keeps its sign, which the line
        /// search uses to detect overshoot. For example, residuals 0.3, −0.7 and 0.5 give −0.7, and
        /// an empty vector gives 0.
        /// </summary>
        private double CalculateMaxError(Matrix<double> vectorDh)
        {
            var result = 0.0;

            for (int row = 0; row < vectorDh.RowCount; row++)
            {
                var value = vectorDh[row, 0];

                if (Math.Abs(value) > Math.Abs(result))
                {
                    result = value;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets every rib flow to the sum of its directions over the loops that contain it, which
        /// equals M31 times a vector of ones, so each loop starts with unit flow. A rib run forward
        /// by two loops gets 2; one run forward by one loop and backward by another gets 0.
        /// </summary>
        private void SetInitialQs<RibType, NodeType>(Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            foreach (var rib in net.Ribs)
            {
                rib.Q = 0;
            }

            foreach (var loop in net.Loops)
            {
                foreach (var rib in loop.RibArray)
                {
                    var direction = rib.Direction ? 1 : -1;
                    rib.Rib.Q = rib.Rib.Q + direction;
                }
            }
        }

        /// <summary>
        /// Computes each loop's pressure imbalance. For every rib it takes the fan pressure minus
        /// R·q·|q| plus the additional pressure delta and any corrector, signed by the rib's
        /// direction in the loop. Zero in every row means all loop pressures balance.
        /// </summary>
        private Matrix<double> VectorDh<RibType, NodeType>(
            Net<RibType, NodeType> net,
            Func<RibType, double> pressureCorrector)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var vectorDh = new DenseMatrix(net.Loops.Count, 1);
            var loops = net.LoopArray;

            Parallel.For(
                0, 
                loops.Length,
                loopIndex =>
                {
                    var sum = 0.0;
                    var directedRibs = loops[loopIndex].RibArray;
                    
                    for (int directedRibIndex = 0; directedRibIndex < directedRibs.Length; directedRibIndex++)
                    {
                        var rib = directedRibs[directedRibIndex].Rib;
                        var direction = directedRibs[directedRibIndex].Direction;
                        var q = rib.Q;
                        var deltaPa = rib.AdditionalPressureDelta;

                        if (pressureCorrector != null)
                        {
                            // The corrector is added to the rib's own delta before that delta is
                            // passed to the fan curve, so the fan sees the corrected value too.
                            deltaPa += pressureCorrector(rib);
                        }
                        
                        // Ribs without a fan contribute no fan pressure.
                        var p = rib.FanPressure != null ? rib.FanPressure.Pressure(rib.Q, deltaPa) : 0;
                        sum += (direction ? 1 : -1) * (
                             p
                             - (q >= 0 ? 1 : -1) * rib.Resistance() * q * q
                             + deltaPa);

                        if (_calculateLocalResistances)
                        {
                            // The local loss comes back zero or negative, so adding it with the
                            // flow's sign makes it oppose the flow, matching the friction term.
                            sum += (direction ? 1 : -1) * (q >= 0 ? 1 : -1) * rib.CalculateLocalAirResistanceDeltaP(_airDensity);
                        }
                    }

                    vectorDh[loopIndex, 0] = sum;
                }
            );

            return vectorDh;
        }


        /// <summary>
        /// Assembles K = M31ᵀ·diag(D)·M31 without forming the product: entry (i, j) sums D over the
        /// ribs shared by loops i and j, each times the product of its two directions. For example,
        /// if loop 0 has pairs (0,+1),(2,−1) and loop 1 has (2,+1),(3,+1), then K[1,0] =
        /// D2·(−1)·(+1) = −D2.
        /// </summary>
        private Matrix<double> MatrixK<RibType, NodeType>(Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            if (_matrixKA == null)
            {
                _matrixKA = new double[_loopCount * _loopCount];
            }

            Array.Clear(_matrixKA, 0, _matrixKA.Length);

            Parallel.For(
                0, 
                _loopCount, 
                i =>
                {
                    // Only j ≤ i is computed and then mirrored, since K is symmetric; each
                    // parallel i writes cells that no other i touches.
                    for (int j = 0; j <= i; j++)
                    {
                        var loopMatrixM31 = _matrixM31L[i];
                        var loopMatrixM31Transposed = _matrixM31L[j];

                        var sum = 0.0;
                        var index1 = 0;
                        var index2 = 0;

                        // The first pair is read unconditionally, so every loop must contain at
                        // least one rib.
                        var ribIndex1 = loopMatrixM31[0];
                        var ribIndex2 = loopMatrixM31Transposed[0];
                        var arrayLength = loopMatrixM31.Length;
                        var arrayTransposedLength = loopMatrixM31Transposed.Length;

                        // Two-pointer merge over lists sorted by rib index: it advances the
                        // pointer at the smaller index, accumulates on a match, and stops when
                        // either list ends.
                        while (true)
                        {
                            if (ribIndex1 == ribIndex2)
                            {
                                var deltaDelta = _vectorDA[ribIndex1];
                                var loopDirection = loopMatrixM31[index1 + 1];
                                var loopTransposedDirection = loopMatrixM31Transposed[index2 + 1];
                                sum += deltaDelta * loopDirection * loopTransposedDirection;

                                index1 += 2;
                                index2 += 2;

                                if (index1 >= arrayLength || index2 >= arrayTransposedLength)
                                {
                                    break;
                                }

                                ribIndex1 = loopMatrixM31[index1];
                                ribIndex2 = loopMatrixM31Transposed[index2];
                            }
                            else if (ribIndex1 > ribIndex2)
                            {
                                index2 += 2;

                                if (index2 >= arrayTransposedLength)
                                {
                                    break;
                                }

                                ribIndex2 = loopMatrixM31Transposed[index2];
                            }
                            else
                            {
                                index1 += 2;

                                if (index1 >= arrayLength)
                                {
                                    break;
                                }

                                ribIndex1 = loopMatrixM31[index1];
                            }
                        }
                        
                        _matrixKA[i + j * _loopCount] = sum;
                        _matrixKA[j + i * _loopCount] = sum;
                    }
                }
            );

            return new DenseMatrix(_loopCount, _loopCount, _matrixKA);
        }

        /// <summary>
        /// Fills D with the magnitude of each rib's pressure-term derivative with respect to its
        /// flow, including the fan slope, the optional corrector and the optional local losses.
        /// </summary>
        private void UpdateVectorD<RibType, NodeType>(
            Net<RibType, NodeType> net, 
            Func<RibType, double> pressureDerivativeCorrector)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            if (_vectorDA == null)
            {
                _vectorDA = new double[_ribCount];
            }

            var ribs = net.Ribs.ToList();

            Parallel.For(
                0, 
                _ribCount, 
                k =>
                {
                    var rib = ribs[k];
                    var ribQ = rib.Q;
                    var u = rib.FanPressure != null ? rib.FanPressure.PressureDerivative(ribQ) : 0;
                    // Derivative of the rib term: d(R*q|q|)/dq = 2R|q|, minus the fan curve slope.
                    var value = 2 * rib.Resistance() * Math.Abs(ribQ) - u;

                    if (pressureDerivativeCorrector != null)
                    {
                        value += pressureDerivativeCorrector(rib);
                    }

                    if (_calculateLocalResistances)
                    {
                        value += rib.CalculateLocalAirResistanceDeltaPDerivative(_airDensity);
                    }

                    // The absolute value keeps every weight non-negative, so K stays symmetric
                    // positive semidefinite and the Cholesky attempt in Calculate can succeed.
                    var resultValue = Math.Abs(value);
                    _vectorDA[k] = resultValue;
                }
            );
        }

        /// <summary>
        /// Line search along the Newton correction. It tries Qc − step·ΔQc with step 1, 1/factor,
        /// 1/factor², and so on, and keeps shrinking while the largest residual drops in magnitude
        /// without changing sign. When a trial is worse or flips sign, the previous trial's flows
        /// are restored. With factor 1.1, 121 trials run before the step falls below 1e-5; if none
        /// is rejected, the last trial's flows stay.
        /// </summary>
        private void FindAndSaveVectorQ<RibType, NodeType>(
            Net<RibType, NodeType> net, 
            Matrix<double> vectorDeltaQc,
            Func<RibType, double> pressureCorrector)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var factor = ContourFlowMethodFactorStep;

            var initialVectorQc = VectorQc(net);
            double lastDeltaP = double.MaxValue;
            // The full step is always accepted unless its residual is infinite; only then are
            // these starting flows restored.
            Matrix<double> lastQVector = VectorQ(net);

            var step = 1.0;
            while (step >= DefaultEpsilon)
            {
                var currentVectorDeltaQc = step * vectorDeltaQc;
                var currentVectorQc = initialVectorQc - currentVectorDeltaQc;
                var vectorQ = VectorQ(currentVectorQc, net);

                // Flows are written to the ribs before VectorDh runs because it reads Q from the
                // rib objects.
                SaveCurrentQs(vectorQ, net);

                var vectorDh = VectorDh(net, pressureCorrector);
                var deltaP = CalculateMaxError(vectorDh);

                if (Math.Abs(lastDeltaP) < Math.Abs(deltaP) || (deltaP * lastDeltaP < 0 && lastDeltaP != double.MaxValue))
                {
                    SaveCurrentQs(lastQVector, net);
                    break;
                }

                lastDeltaP = deltaP;
                lastQVector = vectorQ;
                step = step / factor;
            }
        }

        /// <summary>
        /// Writes a flow vector back onto the ribs in net.Ribs order.
        /// </summary>
        private void SaveCurrentQs<RibType, NodeType>(Matrix<double> vectorQ, Net<RibType, NodeType> net)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var vectorQArr = vectorQ.ToArray();

            var ribs = net.Ribs.ToArray();
            var ribCount = ribs.Length;

            Parallel.For(
                0, 
                ribCount,
                ribIndex =>
                {
                    ribs[ribIndex].Q = vectorQArr[ribIndex, 0];
                });
        }

        /// <summary>
        /// Returns true on convergence or when the network has no loops; on failure it returns
        /// false and sets ErrorMessage. Once the iteration count passes MaxIterationCount,
        /// continueAction is asked: a null action or a null result stops the run, and a number
        /// raises the limit by that much. The two correctors add to each rib's pressure and
        /// pressure derivative.
        /// </summary>
        public bool Calculate<RibType, NodeType>(
            Net<RibType, NodeType> net,
            Func<int?> continueAction = null,
            Func<RibType, double> pressureCorrector = null,
            Func<RibType, double> pressureDerivativeCorrector = null)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            if (net == null)
            {
                throw new ArgumentNullException("net");
            }

            // Drops the state of any previous call; MatrixK and UpdateVectorD reallocate their
            // arrays when these are null.
            this._matrixKA = null;
            this._vectorDA = null;
            this._matrixM31 = null;
            this._matrixM31A = null;
            this._matrixM31L = null;
            this._initialVectorQ = null;
            this._initialVectorQc = null;

            ActualIterationCount = 0;
            ResultError = 0;

            if (!net.Loops.Any())
            {
                // With no loops there is nothing to balance, so rib flows are left untouched and
                // no iteration runs.
                return true;
            }
            
            CreateM13AndM31Matrix(net);

            if (!SaveInitialQs)
            {
                SetInitialQs(net);
            }
            else
            {
                // Captured before the first step; VectorQ later measures loop corrections against
                // these values.
                _initialVectorQc = VectorQc(net);
                _initialVectorQ = VectorQ(net);
            }

            try
            {
                while (true)
                {
                    var vectorDh = VectorDh(net, pressureCorrector);
                    ResultError = CalculateMaxError(vectorDh);

                    // The convergence test comes before the limit test, so a run that converges
                    // exactly at the limit still succeeds.
                    if (Math.Abs(ResultError) <= MaxError)
                    {
                        break;
                    }

                    // The test is strictly greater, so MaxIterationCount + 1 iterations run before
                    // the limit is hit; with 500, it first fires after 501. A continueAction that
                    // returns 0 leaves the limit unchanged, so it is asked again on the next pass.
                    if (ActualIterationCount > MaxIterationCount)
                    {
                        if (continueAction == null)
                        {
                            break;
                        }

                        var moreIterationCount = continueAction();

                        if (!moreIterationCount.HasValue)
                        {
                            break;
                        }

                        MaxIterationCount += moreIterationCount.Value;
                    }

                    UpdateVectorD(net, pressureDerivativeCorrector);

                    var matrixK = MatrixK(net);
                    var vectorDeltaQc = default(Matrix<double>);

                    try
                    {
                        // K·ΔQc = −Δh is the Newton step for the loop flows; Cholesky is tried
                        // first because K is symmetric.
                        vectorDeltaQc = matrixK.Cholesky().Solve(-1 * vectorDh);
                    }
                    catch (ArgumentException)
                    {
                        //вырожденная матрица или не положительно определена. Пробуем другой метод:
                        vectorDeltaQc = matrixK.LU().Solve(-1 * vectorDh);
                    }
                    catch (Exception)
                    {
                        ErrorMessage = IoC.LanguageIsEnglish ? "Cannot solve the set of equations" : "Невозможно решить систему уравнений";
                        return false;
                    }

                    // Only the first element is checked; a NaN there means the solve failed
                    // numerically.
                    if (Double.IsNaN(vectorDeltaQc[0, 0]))
                    {
                        ErrorMessage = IoC.LanguageIsEnglish ? "Cannot solve the set of equations" : "Невозможно решить систему уравнений";
                        return false;
                    }

                    // The counter and the event follow the line search, so they report an
                    // iteration whose flows are already saved.
                    FindAndSaveVectorQ(net, vectorDeltaQc, pressureCorrector);
                    ActualIterationCount++;
                    RaiseIterationIsOver();
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException thrown anywhere during the iterations ends the run
                // with its own message.
                ErrorMessage = ex.Message;
                return false;
            }


            // Reached after the loop broke at the limit with no further iterations granted.
            if (ActualIterationCount > MaxIterationCount)
            {
                ErrorMessage = IoC.LanguageIsEnglish ? "The max iteration count was exceeded" : "Превышено максимальное число итераций";
                return false;
            }

            if (Double.IsNaN(ResultError) || Double.IsInfinity(ResultError))
            {
                ErrorMessage = IoC.LanguageIsEnglish ? "The current error is infinite" : "Текущая невязка ушла в бесконечность";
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
