/*
 * Traces lines of constant fan efficiency, spaced 0.05 apart, across the fan template's curves
 * whose reversal flag matches ReversedCurves, taken in blade-angle order. Run first finds the
 * lowest efficiency at the curves' maximum flow, then scans each curve from its minimum to its
 * maximum flow, and may continue past the maximum while efficiency stays at or above that lowest
 * value. Each crossing of a 0.05 level is stored as an ascending or descending point. The
 * FanEfficiencyLine objects are shared by all curves, so each level gathers points from every
 * blade angle.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Поиск точек для отображения на графике КПД вентилятора
    /// </summary>
    class FanEfficiencyLinesFinder
    {
        /// <summary>
        /// Efficiency levels are multiples of this step, for example 0.55, 0.60 and 0.65.
        /// </summary>
        public const double EfficiencyStep = 0.05;
        public const double DefaultMinQ = 1;
        public const double DefaultMaxQ = 100;
        /// <summary>
        /// Serves both as the cap on |q| during the scan and as a divisor in FanEfficiency.
        /// </summary>
        public const double MaxAllowedQ = 1000;
        /// <summary>
        /// Number of flow steps between minQ and maxQ. For minQ = 1 and maxQ = 100 the step is 99 /
        /// 500 = 0.198.
        /// </summary>
        public const double QStepCount = 500;

        /// <summary>
        /// Lower bound that lets the scan run past maxQ. It stays 1 unless the installation type is
        /// WithoutBulkhead.
        /// </summary>
        double _minDescendingEfficiency;

        /// <summary>
        /// Passed unchanged to every FanProperties call.
        /// </summary>
        private readonly Guid? _currentVentModeId;
        /// <summary>
        /// Rebuilt on each Run, and shared by all curves.
        /// </summary>
        List<FanEfficiencyLine> _lines = new List<FanEfficiencyLine>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fan">Вентилятор</param>
        /// <param name="reversedCurves">Использовать обратные кривые</param>
        public FanEfficiencyLinesFinder(IRibItem fan, bool reversedCurves, Guid? currentVentModeId = null)
        {
            Fan = fan ?? throw new ArgumentNullException(nameof(fan));
            ReversedCurves = reversedCurves;
            _currentVentModeId = currentVentModeId;
        }

        /// <summary>
        /// Описание вентилятора
        /// </summary>
        public IRibItem Fan { get; private set; }

        /// <summary>
        /// Обратные кривые
        /// </summary>
        public bool ReversedCurves { get; private set; }

        /// <summary>
        /// Найденные участки
        /// </summary>
        public IEnumerable<FanEfficiencyLine> Lines { get => _lines.AsReadOnly(); }

        /// <summary>
        /// Поиск точек для каждого участка
        /// </summary>
        public void Run()
        {
            // This order is required, because the scan loop in FindEfficiencyLinePoints reads
            // MinDescendingEfficiency.
            FindMinDescendingEfficiency();
            FindEfficiencyLinePoints();
        }

        /// <summary>
        /// Минимальный КПД убывающего типа
        /// </summary>
        public double MinDescendingEfficiency
        {
            get => _minDescendingEfficiency;
            set
            {
                // Out-of-range values are silently ignored, so the previous value is kept.
                if (value < 0 || value > 1) return;
                _minDescendingEfficiency = value;
            }
        }

        /// <summary>
        /// Движение по точкам минимума КПД для поиска минимального КПД убывающего типа
        /// </summary>
        private void FindMinDescendingEfficiency()
        {
            // Resets the result so that a repeated Run does not keep an older, lower minimum.
            MinDescendingEfficiency = 1;
            if (FanProperties.FanInstallationType(Fan, _currentVentModeId) != FanInstallationTypes.WithoutBulkhead)
                return;

            // Keeps the smallest efficiency found at each curve's MaxQ, with the sign of Q flipped
            // for a reversed fan.
            foreach (var curve in FanProperties.FanTemplate(Fan, _currentVentModeId).Curves.Where(c => c.IsReversed == ReversedCurves).OrderBy(c => c.BladeAngle))
            {
                var fanPressure = FanProperties.FanPressure(Fan, curve, _currentVentModeId);
                var fanPower = FanProperties.FanPower(Fan, curve, _currentVentModeId);

                double Q = Fan.IsReversed ? -100 : DefaultMaxQ;
                if (FanProperties.FanInstallationType(Fan, _currentVentModeId) == FanInstallationTypes.WithoutBulkhead)
                    Q = Fan.IsReversed ? -fanPressure.MaxQ : fanPressure.MaxQ;

                double efficiency = FanEfficiency(fanPressure, fanPower, Q);
                if (MinDescendingEfficiency > efficiency)
                    MinDescendingEfficiency = efficiency;
            }
        }

        /// <summary>
        /// Движение по вентиляционной характеристике для поиска точек вариации КПД
        /// </summary>
        private void FindEfficiencyLinePoints()
        {
            // Lines are cleared once per Run, not once per curve, so points from all curves
            // collect in the same lines.
            _lines.Clear();

            foreach (var curve in FanProperties.FanTemplate(Fan, _currentVentModeId).Curves.Where(c => c.IsReversed == ReversedCurves).OrderBy(c => c.BladeAngle))
            {
                var fanPressure = FanProperties.FanPressure(Fan, curve, _currentVentModeId);
                var fanPower = FanProperties.FanPower(Fan, curve, _currentVentModeId);

                // For a reversed fan the flow range is negative and qStep is negative too. The
                // loop therefore compares Math.Abs values.
                double minQ = Fan.IsReversed ? -1 : 1;
                double maxQ = Fan.IsReversed ? -100 : DefaultMaxQ;
                if (FanProperties.FanInstallationType(Fan, _currentVentModeId) == FanInstallationTypes.WithoutBulkhead)
                {
                    minQ = fanPressure.MinQ * (Fan.IsReversed ? -1 : 1);
                    maxQ = fanPressure.MaxQ * (Fan.IsReversed ? -1 : 1);
                }

                // Перехват точек от мин Q до макс Q вентилятора
                double qStep = (maxQ - minQ) / QStepCount;
                double q = minQ;

                var efficeincy = FanEfficiency(fanPressure, fanPower, q);
                // Rounds down to the level just below the current efficiency. For example, 0.63 /
                // 0.05 = 12.6, which truncates to 12, giving 0.60. The level just above is 0.65.
                var nextAbsEffeciency = (int)(efficeincy / EfficiencyStep) * EfficiencyStep;
                var prevAbsEfficeincy = (int)(efficeincy / EfficiencyStep) * EfficiencyStep + EfficiencyStep;

                // Флаг, нужен, чтобы не регистрировать в одной точке сначала возрастающая КПД, затем убывающий
                // регистрирует только один тип
                bool doNotSkipAdjacentRegistration = false;

                // The scan goes past maxQ while efficiency is still at or above
                // MinDescendingEfficiency, but it never goes past |q| = MaxAllowedQ.
                while ((Math.Abs(q) <= Math.Abs(maxQ) || efficeincy >= MinDescendingEfficiency) &&
                    Math.Abs(q) < MaxAllowedQ)
                {
                    efficeincy = FanEfficiency(fanPressure, fanPower, q);

                    // FanEfficiency returns 0 when power is near zero, and that ends the scan of
                    // this curve.
                    if (efficeincy == 0)
                        break;

                    // Вниз по возрастающему КПД
                    if (efficeincy < nextAbsEffeciency)
                    {
                        // The crossing is placed halfway back to the previous step. Its Y value is
                        // the pressure at that flow.
                        var q2 = q - qStep / 2;
                        RegisterEfficiencyPoint(nextAbsEffeciency, new Point(q2, fanPressure.Pressure(q2, 0)), false);
                        prevAbsEfficeincy = nextAbsEffeciency;
                        // This moves the bracket down. For example, with the bracket [0.60, 0.65]
                        // and an efficiency of 0.59, the point is recorded at 0.60, and the
                        // bracket becomes [0.55, 0.60].
                        nextAbsEffeciency = (int)(efficeincy / EfficiencyStep) * EfficiencyStep;
                        doNotSkipAdjacentRegistration = true;
                    }

                    // Вверх по убывающему КПД
                    if ((efficeincy > prevAbsEfficeincy) && (!doNotSkipAdjacentRegistration))
                    {
                        var q2 = q - qStep / 2;
                        RegisterEfficiencyPoint(prevAbsEfficeincy, new Point(q2, fanPressure.Pressure(q2, 0)), true);
                        nextAbsEffeciency = prevAbsEfficeincy;
                        // This moves the bracket up. For example, with the bracket [0.60, 0.65]
                        // and an efficiency of 0.66, the point is recorded at 0.65, and the
                        // bracket becomes [0.65, 0.70].
                        prevAbsEfficeincy = (int)(efficeincy / EfficiencyStep) * EfficiencyStep + EfficiencyStep;
                    }

                    q += qStep;
                }
            }
        }

        /// <summary>
        /// КПД вентилятора при данной его производительности
        /// </summary>
        /// <param name="fanPressure">Напор вентилятора</param>
        /// <param name="fanPower">Мощность вентилятора</param>
        /// <param name="q">производительность</param>
        /// <returns>КПД</returns>
        private double FanEfficiency(FanPressure fanPressure, FanPower fanPower, double q)
        {
            double pressure = fanPressure.Pressure(q, 0);
            double power = fanPower.Power(q);
            // The absolute value keeps the result non-negative for negative flows, so the integer
            // truncation above rounds down.
            return (Math.Abs(power) > 0.001 ? Math.Abs(q * pressure * Conversions.G / (power * MaxAllowedQ)) : 0);
        }

        /// <summary>
        /// Регистрация точки, где КПД вентилятора попадает в определенный участок
        /// </summary>
        /// <param name="efficiency">КПД участка</param>
        /// <param name="point">Координаты точки</param>
        /// <param name="efficiencyIsRising">Истина, если КПД идет вверх. Ложь, если вниз</param>
        private void RegisterEfficiencyPoint(double efficiency, Point point, bool efficiencyIsRising)
        {
            if (efficiency < 0 || efficiency > 1) return;

            // Level values such as 12 * 0.05 may not be exact doubles. A tolerance well below the
            // 0.05 spacing merges these variants without joining neighbouring levels.
            double epsilon = 0.005;
            if (!_lines.Any(l => Math.Abs(l.Efficiency - efficiency) < epsilon))
                _lines.Add(new FanEfficiencyLine() { Efficiency = efficiency });

            FanEfficiencyLine line = _lines.First(l => Math.Abs(l.Efficiency - efficiency) < epsilon);
            if (efficiencyIsRising)
                line.AddAscendingPoint(point);
            else
                line.AddDescendingPoint(point);
        }
    }
}
