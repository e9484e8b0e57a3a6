/*
 * Models one segment of a mine working along which an explosion shock wave travels, and computes
 * how its overpressure decays along the segment, through bulkheads and across the junction at the
 * segment's end. The constructor reads perimeter, length, cross-section area, resistance and coal
 * dust concentration from the underlying rib. The caller then fills in StartPressure, EndPressure,
 * Bulkheads, StartSegmentInfo and EndOutRibs. Assigning EndOutRibs picks a parameter-A calculation
 * from the junction geometry and passes it EndPressure, so EndPressure should be set first.
 * CalculatePressureOverRibSegmentAndGetPressureAfterLinking attenuates the start pressure
 * exponentially, writes the result into EndPressure.Pressure and returns the pressure carried past
 * the junction; ResultPressures, ResultCoalDustConcentration, SafePressureBreak and ToString turn
 * that state into sampled tables and a text report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution {
    /// <summary>
    /// Instances write into objects they receive rather than create. EndPressure.Pressure is
    /// overwritten by the pressure calculation, and every BulkheadInfo gets its PressureBefore,
    /// PressureAfter, NextPressure and Debug filled in. Those objects therefore hold whatever the
    /// last segment that processed them wrote.
    /// </summary>
    public class ExplodedNetRib {
        #region Constants

        /// <summary>
        /// Tolerance of 0.1 that is used beyond cross areas. It also snaps small bulkhead distance
        /// gaps to zero, decides when a Table_1 angle counts as zero in DeltaPAfterLinking, and
        /// serves as a sigma breakpoint of the bulkhead table.
        /// </summary>
        private const double CrossAreaTolerance = 0.1;

        /// <summary>
        /// Tolerance for matching angles such as 0, 90 and 180 degrees. ResultPressures also uses
        /// it as the small distance step that separates the point just before a bulkhead from the
        /// point just after it.
        /// </summary>
        private const double AngleTolerance = 0.01;

        #endregion

        #region Properties

        /// <summary>
        /// CalculateBulkheadsPressure walks this array in its current order and throws if the
        /// SegmentLength values go backwards. Reading ResultPressures replaces the array with a
        /// copy sorted by Length.
        /// </summary>
        public BulkheadInfo[] Bulkheads { get; set; } = Array.Empty<BulkheadInfo>();

        public IRibSegment OriginalRibSegment { get; }

        public double BeforeExplosionSegmentsLength { get; set; }

        public double ExplodedRibOffset { get; set; }

        public double StartExplosionPressure { get; set; }

        public double Perimeter { get; private set; }

        public double Length { get; private set; }

        public double CrossArea { get; private set; }

        /// <summary>
        /// Приведённое аэродинамическое сопротивление выработки
        /// </summary>
        public double Resistance { get; private set; }

        /// <summary>
        /// Концентрация угольной пыли в выработке в 100% угольной пыли. Значения кг/м3
        /// </summary>
        public double CoalDustConcentration { get; private set; }

        public string Name => OriginalRibSegment.Rib.DisplayName;

        /// <summary>
        /// Length is the distance from the explosion. Pressure must be non-zero before the pressure
        /// calculation runs, and ResultPressures, ResultCoalDustConcentration and ToString
        /// dereference this without a null check.
        /// </summary>
        public TwoValue<double, double> StartPressure { get; set; }

        /// <summary>
        /// Давление в конечной точке сегмента
        /// </summary>
        public TwoValue<double, double> EndPressure { get; set; }

        /// <summary>
        /// Был ли сегмент уже рассчитан
        /// </summary>
        public bool IsProcessed { get; set; }

        /// <summary>
        /// When set, DeltaPAfterLinking yields 0 and ToString prints only the segment header and
        /// the note that the segment lies before the explosion point.
        /// </summary>
        public bool IsSkipped { get; set; }

        /// <summary>
        /// Направление сегмента не совпадает с направлением от начального узла выработки к конечному
        /// </summary>
        public bool IsReversedDirection { get; set; }

        /// <summary>
        /// Normally assigned by the EndOutRibs setter; its concrete type decides which branch of
        /// DeltaPAfterLinking computes the pressure after the junction.
        /// </summary>
        public ParameterATypeCalculation ACalculation { get; set; }

        public bool IsContinueACalculation => ACalculation is Table_0_ParameterATypeCalculation;

        public bool IsDefaultACalculation => ACalculation is Table_Universal_ParameterATypeCalculation;

        /// <summary>
        /// Расстояние до границы взрыва метановоздушной смеси.
        /// </summary>
        public double CombustibleMixtureAirDistance { get; set; }

        /// <summary>
        /// Returns (fraction of the segment span, distance from explosion, pressure) for the first
        /// point whose pressure is at most 0.006. Points are checked in this order: start, then
        /// each bulkhead in array order (the before side first), then end. (0, 0, 0) means missing
        /// pressures or no such point, and ToString reports that as not safe.
        /// </summary>
        public (double,double,double) SafePressureBreak {
            get {
                if (StartPressure == null || EndPressure == null) {
                    return (0, 0, 0);
                }
                // Already safe at the start, so the fraction is 0.
                if (StartPressure.Pressure <= 0.006) {
                    return (0, StartPressure.Length, StartPressure.Pressure);
                }
                if (Bulkheads != null) {
                    foreach (BulkheadInfo bulkhead in Bulkheads) {
                        var isSafePressureBefore = bulkhead.PressureBefore <= 0.006;
                        var isSafePressureAfter = bulkhead.PressureAfter <= 0.006;
                        if (isSafePressureBefore || isSafePressureAfter) {
                            // The fraction places the bulkhead between the start and end
                            // distances: start 100, end 200 and a bulkhead at 150 give 0.5. The
                            // before-bulkhead pressure is reported when it is safe, otherwise the
                            // after-bulkhead one.
                            return ((bulkhead.Length - StartPressure.Length) / (EndPressure.Length - StartPressure.Length), bulkhead.Length, isSafePressureBefore ? bulkhead.PressureBefore : bulkhead.PressureAfter);
                        }
                    }
                }
                if (EndPressure.Pressure <= 0.006) {
                    return (1, EndPressure.Length, EndPressure.Pressure);
                }
                return (0, 0, 0);
            }
        }

        /// <summary>
        /// Out ribs that FindAnyDeadEnd judged to be dead ends, refreshed on each non-empty
        /// EndOutRibs assignment. DeltaPAfterLinking drops them from its area sum and lists them in
        /// ActiveDeadEndInfo.
        /// </summary>
        private ExplodedNetRib[] _anyDeadEndRibs = Array.Empty<ExplodedNetRib>();

        /// <summary>
        /// Информация о тупиках в сопряжении для вывода
        /// </summary>
        private StringBuilder ActiveDeadEndInfo { get; } = new StringBuilder();

        /// <summary>
        /// Распределение давления ударной волны по длине сегмента (расстояние от взрыва - давление)
        /// </summary>
        public IDictionary<double, double> ResultPressures {
            // Builds an ascending distance-to-pressure table for plotting; whenever two points
            // share a distance, the larger pressure is kept. Reading it reorders Bulkheads by
            // Length as a side effect.
            get {
                var result = new Dictionary<double, double>
                {
                    //Первая строчка таблицы (точка перед взрывной волной) должно быть всегда
                    { StartPressure.Length, double.IsNaN(StartPressure.Pressure) ? 0 : StartPressure.Pressure }
                };
                // A segment whose length rounds to 0 at three decimals yields only the start
                // point.
                if (Math.Round(Length, 3) == 0) {
                    return result.ToDictionary(pair => pair.Key, pair => pair.Value);
                }
                //point computation algorithm
                switch (CombustibleMixtureAirDistance.CompareTo(EndPressure.Length)) {
                    // If the combustible mixture boundary lies at or beyond the segment end, only
                    // the start and end points are reported, with no attenuation sampling.
                    case 0:
                    case > 0: {
                        if (!result.ContainsKey(EndPressure.Length)) {
                            result.Add(EndPressure.Length, EndPressure.Pressure);
                        } else {
                            result[EndPressure.Length] = Math.Max(result[EndPressure.Length], EndPressure.Pressure);
                        }
                        return result.ToDictionary(pair => pair.Key, pair => pair.Value);
                    }
                    default:
                        if (Bulkheads != null) {
                            foreach (BulkheadInfo bulkhead in Bulkheads) {
                                //Перемычки (точка сразу перед перемычкой (перед окном, если есть) и сразу после перемычки должны быть всегда)
                                var length = bulkhead.Length;
                                //Точка сразу перед перемычкой
                                if (!result.ContainsKey(length)) {
                                    // The point just before the bulkhead carries the pressure
                                    // computed in front of it by CalculateBulkheadsPressure.
                                    result.Add(length, bulkhead.PressureBefore);
                                } else {
                                    result[length] = Math.Max(result[length], bulkhead.PressureBefore);
                                }
                                // The after point sits 0.01 further on, so a bulkhead at 150 gives
                                // keys 150 and 150.01, and the drop shows as a near-vertical step.
                                length += AngleTolerance;
                                //Точка сразу после перемычки
                                if (!result.ContainsKey(length)) {
                                    result.Add(length, bulkhead.PressureAfter);
                                } else {
                                    result[length] = Math.Max(result[length], bulkhead.PressureAfter);
                                }
                            }
                        }
                        //Формируем точки для заполнения в выработку при расчете по выбранной границе взрыва
                        var previousLength = StartPressure.Length;
                        var previousPressure = StartPressure.Pressure;
                        // A StartSegmentInfo other than (0, 0) marks where the explosion zone ends
                        // inside the segment. Sampling then starts from that point and its
                        // pressure instead of the segment start.
                        if ((StartSegmentInfo.Item1 != 0) || (StartSegmentInfo.Item2 != 0)) {
                            //добавляем в массив эту точку
                            if (!result.ContainsKey(StartSegmentInfo.Item1)) {
                                result.Add(StartSegmentInfo.Item1, StartSegmentInfo.Item2);
                            } else {
                                result[StartSegmentInfo.Item1] = Math.Max(result[StartSegmentInfo.Item1], StartSegmentInfo.Item2);
                            }
                            previousLength = StartSegmentInfo.Item1;
                            previousPressure = StartSegmentInfo.Item2;
                        }
                        result = result.OrderBy(d => d.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                        int numberOfPoints = 20; //Количество точек выбора, должно быть кратно 2 обязательно
                        var offset = (EndPressure.Length - previousLength) / numberOfPoints; //точки для участка идет после взрыва
                        var previousStartExplosionPressure = StartExplosionPressure;
                        if (Bulkheads != null) {
                            // Integer division shares the 20 samples among the bulkhead sub-spans.
                            // Three bulkheads give 6 per span; twenty bulkheads give 1, so the
                            // before-bulkhead loops add nothing. An empty, non-null array keeps
                            // 20.
                            numberOfPoints /= (Bulkheads.Length == 0 ? 1 : Bulkheads.Length);
                            Bulkheads = Bulkheads.OrderBy(d => d.Length).ToArray();
                            foreach (BulkheadInfo bulkhead in Bulkheads) {
                                var internalPreviousPressure = previousPressure;
                                offset = (bulkhead.Length - previousLength) / numberOfPoints;
                                // Samples run from the previous anchor toward the bulkhead and
                                // stop one step short, because the bulkhead's own before point is
                                // already in the table. Each sample attenuates the previous one by
                                // one offset step, so pressure compounds as p_i = p_(i-1) * exp(-k
                                // * P/S * offset).
                                for (var i = 1; i < numberOfPoints; ++i) {
                                    var lengthDelta = i * offset;
                                    var lastPressure = CalculateDeltaP(previousStartExplosionPressure, internalPreviousPressure, offset);
                                    var position = previousLength + lengthDelta;
                                    if (!result.ContainsKey(position)) {
                                        result.Add(position, lastPressure);
                                    } else {
                                        result[position] = Math.Max(result[position], lastPressure);
                                    }
                                    internalPreviousPressure = lastPressure;
                                }
                                // The next sub-span starts just past the bulkhead, from its after
                                // pressure. From there on K is based on the bulkhead's
                                // NextPressure.
                                previousLength = bulkhead.Length + AngleTolerance;
                                previousPressure = bulkhead.PressureAfter;
                                previousStartExplosionPressure = bulkhead.NextPressure;
                            }
                            //Внутренний цикл
                            var internalDeltaPressure = previousPressure;
                            offset = (EndPressure.Length - previousLength) / numberOfPoints;
                            // The last span runs up to and including the end distance. For
                            // example, anchor 100, end 200 and 20 points give offset 5 and keys
                            // 105, 110, ..., 200.
                            for (var i = 1; i <= numberOfPoints; ++i) {
                                var lengthDelta = i * offset;
                                var lastPressure = CalculateDeltaP(previousStartExplosionPressure, internalDeltaPressure, offset);
                                var position = previousLength + lengthDelta;
                                if (!result.ContainsKey(position)) {
                                    result.Add(position, lastPressure);
                                } else {
                                    result[position] = Math.Max(result[position], lastPressure);
                                }
                                internalDeltaPressure = lastPressure;
                            }
                            //Окончание перемычек
                        } else {
                            //Внутренний цикл
                            var internalDeltaPressure = previousPressure;
                            // Reached only when Bulkheads is null. This loop stops at i < 20, so
                            // the end distance itself is not added.
                            for (var i = 1; i < numberOfPoints; ++i) {
                                var lengthDelta = i * offset;
                                var lastPressure = CalculateDeltaP(previousStartExplosionPressure, internalDeltaPressure, offset);
                                var position = previousLength + lengthDelta;
                                if (!result.ContainsKey(position)) {
                                    result.Add(position, lastPressure);
                                } else {
                                    result[position] = Math.Max(result[position], lastPressure);
                                }
                                internalDeltaPressure = lastPressure;
                            }
                            //Окончание внутреннего цикла
                        }
                        // The result is rebuilt in ascending distance order so that callers
                        // enumerate points along the working.
                        return result.OrderBy(d => d.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                }
            }
        }

        /// <summary>
        /// Концентрация угольной пыли в выработке в 100 % угольной пыли. Значения кг/м3.
        /// </summary>
        public IDictionary<double, double> ResultCoalDustConcentration {
            // The same CoalDustConcentration value is placed at the start distance and at 19
            // evenly spaced interior points; the end distance is not included. For example, start
            // 0 and end 100 give keys 0, 5, ..., 95.
            get {
                var result = new Dictionary<double, double>
                {
                    //Первая строчка таблицы (точка перед взрывной волной) должно быть всегда
                    { StartPressure.Length, double.IsNaN(CoalDustConcentration) ? 0 : CoalDustConcentration }
                };

                if (Math.Round(Length, 3) == 0) {
                    return result.ToDictionary(pair => pair.Key, pair => pair.Value);
                }

                //point computation algorithm
                var previousLength = StartPressure.Length;

                //добавляем ещё n-1 точку для дальнейшего отображения
                const int numberOfPoints = 20; //Количество точек выбора, должно быть кратно 2 обязательно
                var offset = (EndPressure.Length - previousLength)/numberOfPoints;
                for (var i = 1; i < numberOfPoints;++i) {
                    var lengthDelta = i * offset;
                    var lastCoalDustConcentration = CoalDustConcentration;
                    var position = previousLength + lengthDelta;
                    if (!result.ContainsKey(position)) {
                        result.Add(position, lastCoalDustConcentration);
                    } else {
                        result[position] = Math.Max(result[position], lastCoalDustConcentration);
                    }
                }
                return result.OrderBy(d => d.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
        }

        /// <summary>
        /// Pressure carried past the junction at the segment end, derived from the parameter A of
        /// the selected calculation. Each read with dead ends present and the universal calculation
        /// appends a header line to ActiveDeadEndInfo, and the universal branch adds one line per
        /// dead end, so that text grows with every read.
        /// </summary>
        private double DeltaPAfterLinking {
            get {
                if (_anyDeadEndRibs.Any() && IsDefaultACalculation) {
                    ActiveDeadEndInfo.AppendLine("        Информация по тупикам в сопряжении: ");
                }
                // Yields 0 when there is no junction, no calculation, a skipped segment or one
                // already marked processed.
                if ((EndOutRibs == null) || (EndOutRibs.Length == 0) || (ACalculation == null) || IsSkipped || IsProcessed) {
                    return 0d;
                }
                var paramA = ACalculation.CalculateA();//1
                if (IsDefaultACalculation) {
                    // Sums the cross areas of all out ribs except dead ends, the track-continuing
                    // rib included.
                    var sumCrosssAreas = _endOutRibs.Where(data => {
                        var (rib, turnAngles, _) = data;
                        var exists = _anyDeadEndRibs.Contains(rib);
                        if (exists) {
                            ActiveDeadEndInfo.AppendLine("        Тупик: угол в сопряжении " + Math.Round(turnAngles.Item2, 3) + ", сегмент: " + (string.IsNullOrWhiteSpace(rib.Name) ? "(имя не задано)" : rib.Name));
                        }
                        return !exists;
                    }).Sum(r => r.Item1.CrossArea);
                    // Universal formula, worked through: with A = 1, this segment's area 10 and
                    // other areas 10, the bracket is 0.275 + sqrt(0.0756 + 17.5) ≈ 4.467.
                    // Multiplied by 1.656 * 0.5, that gives ≈ 3.70.
                    return 1.656 * (CrossArea / (CrossArea + sumCrosssAreas)) * ((paramA - 0.725) + Math.Sqrt(Math.Pow(paramA - 0.725, 2) + 17.5 * paramA));//3
                } else if (IsContinueACalculation) {
                    // The Table_0 case passes the end pressure through unchanged.
                    return EndPressure.Pressure;
                } else {
                    // A Table_1 junction whose angle is within 0.1 of zero returns that
                    // calculation's DeltaPInitial instead of applying the formula below.
                    if (ACalculation is Table_1_ParameterATypeCalculation table1 && Math.Abs(table1.GetAngle()) < CrossAreaTolerance) {
                        return table1.DeltaPInitial;
                    }
                    var param1 = 0.4 * paramA - 0.29;//2
                    // All other table cases share this formula. For example, A = 1 gives param1 =
                    // 0.11 and (0.11 + sqrt(0.0121 + 2.8)) / 4.8 ≈ 0.372.
                    return (param1 + Math.Sqrt(Math.Pow(param1, 2) + 2.8 * paramA)) / 4.8;//1
                }
            }
        }

        /// <summary>
        /// (0, 0) means not set. Otherwise it holds the distance and pressure where the explosion
        /// zone ends inside this segment, and the pressure calculation, ResultPressures and
        /// ToString start from there.
        /// </summary>
        public (double length, double pressure) StartSegmentInfo { get; set; }

        /// <summary>
        /// Each entry holds the neighbouring segment, a pair of angles and a flag. ToString labels
        /// the angles as the actual and the corrected turn angle, and only the second one drives
        /// table selection; it labels the flag as marking the rib that continues along the track.
        /// Assigning a non-empty array recomputes dead ends and ACalculation, while an empty array
        /// leaves the previous ACalculation in place.
        /// </summary>
        public (ExplodedNetRib, (double, double), bool)[] EndOutRibs {
            get => _endOutRibs;
            set {
                _endOutRibs = value;
                if (_endOutRibs.Length == 0) {
                    return;
                }
                ACalculation = DefineDeltaPCalculationMethod(_endOutRibs);
                if (ACalculation == null) {
                    throw new Exception("ACalculation == null");
                }
            }
        }

        /// <summary>
        /// Данный метод выбирает алгоритм, по которому рассчитывается давление на сопряжении сегментов в зависимости от конфигурации сети. Тупики не учитываются (см. <see cref="FindAnyDeadEnd"/>).
        /// </summary>
        /// <param name="endOutRibs"></param>
        /// <exception cref="Exception"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        private ParameterATypeCalculation DefineDeltaPCalculationMethod([NotNull] (ExplodedNetRib, (double, double), bool)[] endOutRibs) {
            if (endOutRibs == null) {
                throw new ArgumentNullException(nameof(endOutRibs));
            }
            // If any out rib is a dead end, every table-specific case below is skipped and the
            // universal calculation is used, which then leaves the dead ends out of its area sum.
            _anyDeadEndRibs = FindAnyDeadEnd(endOutRibs);//поиск тупиков, чтобы их не учитывать во всей дальнейшия математики
            if (_anyDeadEndRibs.Length <= 0) {
                // With a single neighbour, that neighbour must carry the track flag, otherwise an
                // exception is thrown.
                if (endOutRibs.Length == 1) {//четвертина развилки
                    var (endRib, (angleData1, angleData2), _) = endOutRibs.Single();
                    if (!endOutRibs[0].Item3) {
                        throw new Exception("endOutRib not is main");
                    }
                    var outAngle = angleData2;
                    var isReversed = false;
                    // Angles above 180 are folded into 0..180 and remembered as reversed; for
                    // example, 300 becomes 60 with isReversed true.
                    if (outAngle > 180) {
                        outAngle = 360 - outAngle;
                        isReversed = true;
                    }
                    // An acute turn into a working whose area differs by more than 0.1 selects
                    // Table_12 when narrowing and Table_11 when widening; k_s is always the
                    // smaller-over-larger area ratio, e.g. 12 into 8 gives about 0.667.
                    if (outAngle >= 0 && outAngle < 90 && Math.Abs(endRib.CrossArea - CrossArea) > CrossAreaTolerance) {
                        //Отрезанный прямоугольник(Таблица 1.11)
                        if (CrossArea > endRib.CrossArea) {
                            var k_s = endRib.CrossArea / CrossArea;
                            // Worked k_phi: outAngle 30 gives 120 and then 180 - 120 = 60 when not
                            // reversed, and 90 - 30 = 60 when reversed.
                            var k_phi = isReversed ? 90 - outAngle : 90 + outAngle;
                            if (k_phi > 180) {
                                return UniversalCalculation();
                            }
                            if (k_phi > 90) {
                                k_phi = 180 - k_phi;
                            }
                            return new Table_12_ParameterATypeCalculation(EndPressure, k_s, k_phi);
                        } else {
                            var k_s = CrossArea / endRib.CrossArea;
                            return new Table_11_ParameterATypeCalculation(EndPressure, k_s, outAngle);
                        }
                    } else if (outAngle >= 10 && outAngle < 90) {//Зигзаг(Таблица 1.1)
                        return new Table_1_ParameterATypeCalculation(EndPressure, outAngle);
                    } else if (outAngle >= 0 && outAngle < 10) {//Зигзаг(Таблица 1.0)
                        return new Table_0_ParameterATypeCalculation(EndPressure, outAngle);
                    } else if (Math.Abs(outAngle - 90) < AngleTolerance) {
                        // A right-angle turn (within 0.01 of 90) picks Table_4 when narrowing and
                        // Table_5 when widening if the areas differ, otherwise Table_2.
                        if (Math.Abs(endRib.CrossArea - CrossArea) > CrossAreaTolerance) {//Круглая сечения(Таблица 1.4, Table 1.5)
                            double k_s;
                            if (CrossArea > endRib.CrossArea) {
                                k_s = endRib.CrossArea / CrossArea;
                                return new Table_4_ParameterATypeCalculation(EndPressure, k_s);
                            } else {
                                k_s = CrossArea / endRib.CrossArea;
                                return new Table_5_ParameterATypeCalculation(EndPressure, k_s);
                            }
                        }
                        return new Table_2_ParameterATypeCalculation(EndPressure);//(Таблица 1.2)

                    } else if (outAngle <= 180 && outAngle > 90) {
                        //зигзаг обратный случай
                        if (Math.Abs(endRib.CrossArea - CrossArea) > CrossAreaTolerance) {
                            double k_s;
                            if (CrossArea > endRib.CrossArea) {
                                k_s = endRib.CrossArea / CrossArea;
                                // Obtuse turn with narrowing, worked through: outAngle 120 not
                                // reversed gives k_phi 210, and reversed gives 360 - 30 = 330.
                                // Both exceed 180 and select the universal calculation.
                                var k_phi = isReversed ? 360 - (outAngle - 90) : 90 + outAngle;
                                if (k_phi > 180) {
                                    return UniversalCalculation();
                                }
                                if (k_phi > 90) {
                                    k_phi = 180 - k_phi;
                                }
                                return new Table_12_ParameterATypeCalculation(EndPressure, k_s, k_phi);
                            } else {
                                k_s = CrossArea / endRib.CrossArea;
                                return new Table_11_ParameterATypeCalculation(EndPressure, k_s, outAngle);

                            }
                        }
                        // An obtuse turn with near-equal areas uses Table_3. An angle outside
                        // every range above, such as a negative one, falls through to the
                        // universal calculation.
                        return new Table_3_ParameterATypeCalculation(EndPressure, outAngle);
                    }
                }
                // With two neighbours, exactly one must carry the track flag, or Single throws.
                if (endOutRibs.Length == 2) {
                    var lastRibData = endOutRibs.Single(d => d.Item3);
                    var outRibData = endOutRibs.Single(d => !d.Item3);
                    var outAngle1 = lastRibData.Item2.Item2;
                    var outAngle2 = outRibData.Item2.Item2;
                    if (outAngle1 > 180) {
                        outAngle1 = 360 - outAngle1;
                    }
                    if (outAngle2 > 180) {
                        outAngle2 = 360 - outAngle2;
                    }
                    // When both neighbours turn at 90 degrees, Table_6 applies only if they have
                    // near-equal areas; differing neighbour areas fall through to the universal
                    // calculation. The flag records whether this segment is at least as large as
                    // the continuing rib, and k_s is the smaller-over-larger area ratio.
                    if ((Math.Abs(outAngle1 - 90) < AngleTolerance) && (Math.Abs(outAngle2 - 90) < AngleTolerance)) {//сопряжение буквой П(Таблица 1.6)
                        if ((CrossArea.CompareTo(lastRibData.Item1.CrossArea) >= 0) && (Math.Abs(outRibData.Item1.CrossArea - lastRibData.Item1.CrossArea) < CrossAreaTolerance)) {
                            var k_s = lastRibData.Item1.CrossArea / CrossArea;
                            return new Table_6_ParameterATypeCalculation(EndPressure, k_s, true);

                        } else if ((CrossArea.CompareTo(lastRibData.Item1.CrossArea) < 0) && (Math.Abs(outRibData.Item1.CrossArea - lastRibData.Item1.CrossArea) < CrossAreaTolerance)) {
                            var k_s = CrossArea / lastRibData.Item1.CrossArea;
                            return new Table_6_ParameterATypeCalculation(EndPressure, k_s, false);
                        }
                    } else if ((((Math.Abs(outAngle1) < AngleTolerance) || (Math.Abs(outAngle1 - 180) < AngleTolerance)) && (Math.Abs(lastRibData.Item1.CrossArea - CrossArea) < CrossAreaTolerance)) ||
                               (((Math.Abs(outAngle2) < AngleTolerance) || (Math.Abs(outAngle2 - 180) < AngleTolerance)) && (Math.Abs(outRibData.Item1.CrossArea - CrossArea) < CrossAreaTolerance))) { //Катушка (Таблица 1.8, Таблица 1.9, Таблица 1.10)
                        // One neighbour runs straight on (near 0 or 180 degrees) with this
                        // segment's area. k_s is then the smaller-over-larger area ratio between
                        // this segment and the other neighbour; for example, areas 10 and 6 give
                        // 0.6.
                        var k_s = (Math.Abs(outAngle1) < AngleTolerance || Math.Abs(outAngle1 - 180) < AngleTolerance)
                            ? Math.Min(outRibData.Item1.CrossArea, CrossArea) / Math.Max(outRibData.Item1.CrossArea, CrossArea)
                            : Math.Min(lastRibData.Item1.CrossArea, CrossArea) / Math.Max(lastRibData.Item1.CrossArea, CrossArea);
                        // If the continuing rib is the straight one, the branch angle selects
                        // among Table_8, Table_9 and Table_10 with flag true; otherwise the
                        // continuing rib's angle selects with flag false. A branch angle of
                        // exactly 180 matches none of the first three and falls through to the
                        // universal calculation.
                        if (Math.Abs(outAngle1) < AngleTolerance || Math.Abs(outAngle1 - 180) < AngleTolerance) {//катушка со сменой ориентации входа/выхода
                            if ((outAngle2 >= 0) && (outAngle2 < 90)) {
                                return new Table_8_ParameterATypeCalculation(EndPressure, k_s, outAngle2, true);
                            } else if (Math.Abs(outAngle2 - 90) < AngleTolerance) {
                                return new Table_9_ParameterATypeCalculation(EndPressure, k_s, true);
                            } else if ((outAngle2 < 180) && (outAngle2 > 90)) {
                                return new Table_10_ParameterATypeCalculation(EndPressure, k_s, outAngle2, true);
                            }
                        } else {
                            if ((outAngle1 >= 0) && (outAngle1 < 90)) {
                                return new Table_8_ParameterATypeCalculation(EndPressure, k_s, outAngle1, false);
                            } else if (Math.Abs(outAngle1 - 90) < AngleTolerance) {
                                return new Table_9_ParameterATypeCalculation(EndPressure, k_s, false);
                            } else if ((outAngle1 <= 180) && (outAngle1 > 90)) {
                                return new Table_10_ParameterATypeCalculation(EndPressure, k_s, outAngle1, false);
                            }
                        }
                    }
                }
                // Three neighbours need one straight rib (its unfolded angle near 0 or 180) with
                // this segment's area, and two others that share an area and both turn at 90
                // degrees. The flag passed on is the straight rib's track flag.
                if (endOutRibs.Length == 3) {//Таблица 1.7 
                    var outRibData1 = endOutRibs.FirstOrDefault(d => (Math.Abs(d.Item2.Item2) < AngleTolerance) || (Math.Abs(d.Item2.Item2 - 180) < AngleTolerance));
                    // When no straight neighbour exists, FirstOrDefault yields a default tuple
                    // whose rib is null.
                    if ((outRibData1.Item1 != null) && (Math.Abs(CrossArea - outRibData1.Item1.CrossArea) < CrossAreaTolerance)) {
                        var sortData = endOutRibs.Where(d => Math.Abs(d.Item2.Item2) >= AngleTolerance && Math.Abs(d.Item2.Item2 - 180) >= AngleTolerance).ToList();
                        var firstData = sortData.First();
                        var lastData = sortData.Last();
                        var firstOutAngle = firstData.Item2.Item2;
                        var lastOutAngle = lastData.Item2.Item2;
                        if (firstOutAngle > 180) {
                            firstOutAngle = 360 - firstOutAngle;
                        }
                        if (lastOutAngle > 180) {
                            lastOutAngle = 360 - lastOutAngle;
                        }
                        if ((Math.Abs(firstData.Item1.CrossArea - lastData.Item1.CrossArea) < CrossAreaTolerance) && (Math.Abs(firstOutAngle - 90) < AngleTolerance) && (Math.Abs(lastOutAngle - 90) < AngleTolerance)) {
                            var k_s = Math.Min(CrossArea, firstData.Item1.CrossArea) / Math.Max(CrossArea, firstData.Item1.CrossArea);
                            return new Table_7_ParameterATypeCalculation(EndPressure, k_s, outRibData1.Item3);
                        }
                    }
                }
            }
            return UniversalCalculation();

            // The universal fallback uses the folded angle of the single track-continuing rib;
            // with none or several flagged, Single throws.
            ParameterATypeCalculation UniversalCalculation() {
                var angle = endOutRibs.Single(d => d.Item3).Item2.Item2;
                if (angle > 180) {
                    angle = 360 - angle;
                }
                return new Table_Universal_ParameterATypeCalculation(EndPressure, angle);
            }
        }

        /// <summary>
        /// Поиск тупиков среди сопряженных выработок: выработка считается тупиковой, если один из её узлов не имеет других выработок, а её длина не больше 12 гидравлических диаметров.
        /// </summary>
        /// <param name="endOutRibs">Проверяемый массив сопряженных выработок, который сформирован на начало проверки</param>
        /// <returns>Массив сопряженных выработок, который содержит те выработки, которые связаны с тупиками</returns>
        private static ExplodedNetRib[] FindAnyDeadEnd((ExplodedNetRib, (double, double), bool)[] endOutRibs) {
            var deadEndRibs = Enumerable.Empty<ExplodedNetRib>().ToList();//1. список тупиков
            foreach (var (outRib, _, _) in endOutRibs) {
                var rib = outRib.OriginalRibSegment.Rib;
                // A node with at most one adjacent rib is an open end. Both ends of the whole
                // underlying rib are checked, not just this segment's ends.
                var isDirectFromEnd = rib.ToNode.AdjacentRibs.Count <= 1;
                var isDirectFromStart = rib.FromNode.AdjacentRibs.Count <= 1;
                if (isDirectFromEnd || isDirectFromStart) {//1.1 Может быть либо тупик с одной из сторона, либо без тупиков
                    var sectionLength = rib.RealLength();//1.2 Длина тупиковой горной выработки lm не больше 12 - кратной величины гидравлического диаметра(dr)
                    // Hydraulic diameter is 4S/P. Area 10 and perimeter 12.65 give about 3.16, so
                    // a 30 m rib (ratio about 9.5) counts as a dead end and a 50 m rib (about
                    // 15.8) does not.
                    var hydraulicDiameter = 4 * BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib) / BRASAREX.AirflowProperties.RibProperties.CalculatePerimeter(rib);
                    if (sectionLength / hydraulicDiameter <= 12) {
                        deadEndRibs.Add(outRib);
                    }
                }
            }
            return deadEndRibs.ToArray();
        }

        private (ExplodedNetRib, (double, double), bool)[] _endOutRibs;

        /// <summary>
        /// Set once in SetupProperties and read by CalculateK for the attenuation coefficient.
        /// </summary>
        private IRib _rib;

        /// <summary>
        /// Used only for solid bulkheads, to look up the destruction energy subtracted from the
        /// pressure.
        /// </summary>
        private readonly BulkheadEnergyOfDestructionService _bulkheadEnergyOfDestructionService = BulkheadEnergyOfDestructionService.Default;

        #endregion

        #region Constructors

        /// <summary>
        /// Geometry is fixed at construction. StartExplosionPressure gets its default here through
        /// SetupProperties and can be overwritten afterwards.
        /// </summary>
        public ExplodedNetRib([NotNull] IRibSegment originalRibSegment, double combustibleMixtureAirDistance) {
            OriginalRibSegment = originalRibSegment ?? throw new ArgumentNullException(nameof(originalRibSegment));
            CombustibleMixtureAirDistance = combustibleMixtureAirDistance;

            SetupProperties(originalRibSegment);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Expects a StartPressure with non-zero pressure, a non-null EndPressure (its Pressure is
        /// overwritten) and non-null Bulkheads. The method never sets IsProcessed itself; once a
        /// caller sets it, a repeat call returns the stored EndPressure.Pressure rather than the
        /// post-junction value.
        /// </summary>
        public double CalculatePressureOverRibSegmentAndGetPressureAfterLinking() {
            if (StartPressure.Pressure.CompareTo(0) == 0) {
                throw new Exception("StartPressure not initialized");
            }//1 (обязательно)
            if (IsProcessed) {
                return EndPressure.Pressure;
            }//2 (необязательно):
            // Distance to attenuate is the whole segment length, or, when the explosion zone ends
            // inside the segment, the distance from that point to the end. For example, end at 200
            // and zone end at 160 give 40.
            var lengthDelta = StartSegmentInfo.Item1 == 0 && StartSegmentInfo.Item2 == 0
                ? Length
                : EndPressure.Length - StartSegmentInfo.Item1; //3 (обязательно)
            // Carries the pressure through each bulkhead and returns the distance covered up to
            // the last one, together with the pressure just after it. With no bulkheads the result
            // is (0, starting pressure).
            var bulkheadsPressure = CalculateBulkheadsPressure();

            //4 (требуется после взрыва, чтобы после рассчитать значение давление после полного участка)
            var before = Bulkheads.LastOrDefault()?.NextPressure ?? StartExplosionPressure;

            // Attenuates the remaining distance after the last bulkhead, with K based on that
            // bulkhead's NextPressure, or on StartExplosionPressure when there are no bulkheads.
            var summaryPressure = CalculateDeltaP(before, bulkheadsPressure.Pressure, lengthDelta - bulkheadsPressure.Length);
            EndPressure.Pressure = summaryPressure;
            // In the Table_0 case the value just written is what comes back.
            return DeltaPAfterLinking; //5 (обязательно)
        }

        //рассчитывается по формуле: К=[0.42-0.31exp(-0.3Рфонв)]*а (1.3)
        public double CalculateK(double startPressure) {
            // K = (0.42 - 0.31 e^(-0.3 p)) * alpha, where alpha comes from the rib's properties
            // and resistance. For example, p = 0 gives 0.11 alpha, and K approaches 0.42 alpha as
            // p grows.
            return (0.42 - 0.31 * Math.Exp(-0.3 * startPressure)) * BRASAREX.AirflowProperties.RibProperties.CalculateRibAlpha(_rib, BRASAREX.AirflowProperties.RibProperties.CalculateR(_rib));
        }

        //рассчитывается по формуле: Сп=340(105+0,86 Рфон106)1/2/105 (1.4)
        public double CalculatePercussionWaveVelocity(double pressure) {
            // Simplifies to 340 * sqrt(1 + 8.6 p); for example, p = 0.1 gives 340 * sqrt(1.86) ≈
            // 464.
            var quotient = (Math.Pow(10, 5) + 0.86 * pressure * Math.Pow(10, 6)) / Math.Pow(10, 5);
            return 340 * Math.Sqrt(quotient);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Расчёт падения давления на участке без учёта сопряжения
        /// </summary>
        /// <param name="startPressure">Давление, по которому вычисляется коэффициент K (если оно больше 0)</param>
        /// <param name="lastPressure">Давление ударной волны в начале участка</param>
        /// <param name="position">Расстояние, пройденное ударной волной по выработке</param>
        /// <returns></returns>
        private double CalculateDeltaP(double startPressure, double lastPressure, double position) {
            // A distance that rounds to zero leaves the pressure unchanged, which also covers
            // sub-spans of length 0.
            if (Math.Round(position, 3) == 0) {
                return lastPressure;
            }
            // K is based on startPressure when it is positive, otherwise on the current pressure.
            var pressure = startPressure.CompareTo(0) > 0 ? startPressure : lastPressure;
            var k = CalculateK(pressure);
            // Exponential decay scaled by the perimeter-to-area ratio: if k * P/S * distance
            // equals 0.5, the pressure drops to e^-0.5 ≈ 0.61 of its value.
            return lastPressure * Math.Exp(-1 * k * (Perimeter / CrossArea) * position);
        }

        /// <summary>
        /// Метод расчета давлений перед воздействием ударной волны на перемычку и после воздействия ударной волны на перемычку
        /// </summary>
        /// <returns>Полученные значения давлений ударной волны</returns>
        private TwoValue<double, double> CalculateBulkheadsPressure() {
            // Holds the SegmentLength of the last processed bulkhead, so each step attenuates only
            // the gap since the previous one.
            var totalLength = 0d;
            var explosionPressure = StartExplosionPressure;
            double lastPressure;
            // When the explosion zone ends inside the segment, the walk starts from that point's
            // pressure rather than StartPressure.
            if (StartSegmentInfo.Item1 != 0 || StartSegmentInfo.Item2 != 0) {
                lastPressure = StartSegmentInfo.Item2;
            } else {
                lastPressure = StartPressure.Pressure;
            }
            if (Bulkheads.Length == 0) {
                return new TwoValue<double, double>(totalLength, lastPressure);
            }
            foreach (var bulkhead in Bulkheads) {
                var debugBulkhead = new StringBuilder();
                var lengthDiff = bulkhead.SegmentLength - totalLength;
                // Gaps under 0.1 count as zero. A clearly negative gap means the bulkheads are out
                // of SegmentLength order, and the method throws.
                if (Math.Abs(lengthDiff) < CrossAreaTolerance) {
                    lengthDiff = 0;
                }
                if (lengthDiff < 0) {
                    throw new Exception("lengthDiff < 0");
                }
                // Window-to-working area ratio capped at 1; it only matters for bulkheads with a
                // window.
                var sigma = Math.Min(1, bulkhead.Square / CrossArea);
                var lastPressureNew = CalculateDeltaP(explosionPressure, lastPressure, lengthDiff);
                debugBulkhead.AppendLine($"        Давление прямо перед перемычкой: {lastPressureNew} Па");
                // For a solid bulkhead, the destruction energy looked up by item code is
                // subtracted, floored at 0. The result also becomes the K-pressure for the rest of
                // the segment, and the debug text shows eod multiplied by 10^6.
                if (bulkhead.IsSeal) {//перемычка сплошная, давление на выходе из нее уменьшается на энергию разрушения
                    var eod = _bulkheadEnergyOfDestructionService.EnergyOfDestruction(bulkhead.RibItemCode).EnergyOfDestruction;
                    debugBulkhead.AppendLine($"        Энергия разрушения сплошной перемычки: {eod * Math.Pow(10, 6)} Па");
                    lastPressure = Math.Max(lastPressureNew - eod, 0);
                    explosionPressure = lastPressure;
                } else {//Перемычка с окном
                    var k = GetBulkheadPressureTerm(sigma);//таблица 1.3
                    debugBulkhead.AppendLine($"        Площадь вент окна: { Math.Round(bulkhead.Square, 3) } м2");
                    debugBulkhead.AppendLine($"        Sigma(отношение площади п.с. вент окна к площади п.с. выработки) перемычки: {sigma}");
                    debugBulkhead.AppendLine($"        Коэффициент перемычки (по сигме из таблицы 1.3): {k}");
                    // For a window bulkhead, the pressure after is the table coefficient times the
                    // pressure before; sigma 0.3 gives 1.44 * 0.485 ≈ 0.698. When sigma is exactly
                    // 1, the K-pressure stays as it was.
                    lastPressure = k * lastPressureNew;
                    if (sigma.CompareTo(1) != 0) {
                        explosionPressure = lastPressure;
                    }
                }
                debugBulkhead.AppendLine($"        Давление сразу после перемычки: {lastPressure} Па");
                // Results are stored on the bulkhead objects themselves, where ResultPressures,
                // SafePressureBreak and ToString read them.
                bulkhead.PressureBefore = lastPressureNew;
                bulkhead.PressureAfter = lastPressure;
                bulkhead.NextPressure = explosionPressure;
                bulkhead.Debug = debugBulkhead.ToString();
                totalLength = bulkhead.SegmentLength;
            }
            return new TwoValue<double, double>(totalLength, lastPressure);
        }

        /// <summary>
        /// Coefficient by sigma, computed as the product of two linear interpolations between table
        /// points at 0.05, 0.1, 0.2, 0.4, 0.6, 0.8 and 1. At or below 0.05 it is the constant 0.172
        /// (2.15 * 0.08), at 0.1 it is 1.75 * 0.15 = 0.2625, and at 1 it is 1, which leaves the
        /// pressure unchanged. A sigma above 1 or NaN throws.
        /// </summary>
        private static double GetBulkheadPressureTerm(double sigma) {
            if (sigma <= 0.4) {
                if (sigma <= CrossAreaTolerance) {
                    return sigma <= 0.05
                        ? 0.172
                        : InterpolateResistanceCoeff(0.05, CrossAreaTolerance, 2.15, 1.75, sigma) * InterpolateResistanceCoeff(0.05, CrossAreaTolerance, 0.08, 0.15, sigma);
                }
                if (sigma <= 0.2) {
                    return InterpolateResistanceCoeff(CrossAreaTolerance, 0.2, 1.75, 1.51, sigma) * InterpolateResistanceCoeff(CrossAreaTolerance, 0.2, 0.15, 0.37, sigma);
                }
                return InterpolateResistanceCoeff(0.2, 0.4, 1.51, 1.37, sigma) * InterpolateResistanceCoeff(0.2, 0.4, 0.37, 0.6, sigma);
            }
            if (sigma <= 0.8) {
                return sigma <= 0.6
                    ? InterpolateResistanceCoeff(0.4, 0.6, 1.37, 1.22, sigma) * InterpolateResistanceCoeff(0.4, 0.6, 0.6, 0.79, sigma)
                    : InterpolateResistanceCoeff(0.6, 0.8, 1.22, 1.1, sigma) * InterpolateResistanceCoeff(0.6, 0.8, 0.79, 0.9, sigma);
            }
            if (!(sigma <= 1)) {
                throw new InvalidOperationException("Strange sigma values in GetBulkheadPressureTerm!");
            }
            return InterpolateResistanceCoeff(0.8, 1, 1.1, 1, sigma) * InterpolateResistanceCoeff(0.8, 1, 0.9, 1, sigma);
        }

        /// <summary>
        /// Straight line from coeff1 at sigma1 to coeff2 at sigma2, evaluated at value; values
        /// outside the interval are extrapolated.
        /// </summary>
        private static double InterpolateResistanceCoeff(double sigma1, double sigma2, double coeff1, double coeff2, double value) {
            return coeff1 - (coeff1 - coeff2) / (sigma2 - sigma1) * (value - sigma1);
        }

        private void SetupProperties([NotNull] IRibSegment ribSegment) {
            var rib = ribSegment.Rib;
            // A segment without a rib throws, since every derived property needs it.
            _rib = rib ?? throw new ArgumentNullException(nameof(rib));

            Perimeter = BRASAREX.AirflowProperties.RibProperties.CalculatePerimeter(rib);
            Length = ribSegment.RealLength();
            CrossArea = BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib);
            // The whole rib's resistance is scaled by this segment's share of the rib length. For
            // example, R 0.02 on a 200 m rib with a 50 m segment gives 0.005, which is then
            // multiplied by Conversions.G.
            var resistance = BRASAREX.AirflowProperties.RibProperties.CalculateR(rib) * Length / rib.RealLength();
            Resistance = resistance * Conversions.G;
            // The concentration counts only when a value exists and its set flag is true;
            // otherwise it is 0.
            CoalDustConcentration = RibProperties.CoalDustConcentration(rib).HasValue && RibProperties.CoalDustConcentrationIsSet(rib).Value
                ? RibProperties.CoalDustConcentration(rib).Value
                : 0;
            // Default K-pressure for the first stretch, which the caller may replace before
            // calculating.
            StartExplosionPressure = ErPlan.ExplosionPressure;//нижняя граница эксплозии
        }

        /// <summary>
        /// Builds the human-readable report; skipped segments get only the header and a note.
        /// SafePressureBreak is evaluated up to three times here.
        /// </summary>
        public override string ToString() {
            var builder = new StringBuilder();

            builder.AppendLine($"    Сегмент: {(string.IsNullOrWhiteSpace(Name) ? "Имя не задано" : Name)} (длина сегмента: {OriginalRibSegment.RealLength()} м.)");
            // Prints "нет" when IsReversedDirection is true.
            builder.AppendLine($"    Направление от начального узла к конечному: {(IsReversedDirection ? "нет" : "да")}");

            if (IsSkipped) {
                builder.AppendLine("    Сегмент выработки до точки взрыва.");
            } else {
                builder.AppendLine("    Давление в стартовой точке сегмента: ");
                builder.AppendLine($"        Расстояние от взрыва: {Math.Round(StartPressure.Length, 3)} м. Давление: {StartPressure.Pressure.ToString(CultureInfo.InvariantCulture)} Па");

                builder.AppendLine("    Давление в конечной точке сегмента: ");
                builder.AppendLine($"        Расстояние от взрыва: {Math.Round(EndPressure.Length, 3)} м. Давление: {EndPressure.Pressure.ToString(CultureInfo.InvariantCulture)} Па");

                if (StartSegmentInfo.Item1 != 0 || StartSegmentInfo.Item2 != 0) {
                    builder.AppendLine("    Окончание зоны взрыва: ");
                    builder.AppendLine($"        Расстояние до взрыва: {Math.Round(StartSegmentInfo.Item1, 3)} м. Давление в конечной точке зоны взрыва: { (StartSegmentInfo.Item2 != 0 ? StartSegmentInfo.Item2.ToString(CultureInfo.InvariantCulture) : "неизвестно") } Па");
                }

                if ((Bulkheads != null) && Bulkheads.Any()) {
                    builder.AppendLine("    Информация по давлениям в перемычках: ");

                    foreach (BulkheadInfo bulkheadInfo in Bulkheads) {
                        builder.AppendLine($"        Расстояние от взрыва: { Math.Round(bulkheadInfo.Length, 3) } м.");

                        builder.AppendLine($"        Отладочная информация по расчету давления после перемычки: ");
                        if (bulkheadInfo.Debug != null) {
                            builder.AppendLine($"        {bulkheadInfo.Debug.Trim()}");
                        }
                    }
                }

                if (EndOutRibs != null) {
                    builder.AppendLine($"    Сопряженные участки ({EndOutRibs.Length}):");

                    foreach (var (rib, (angleData1,angleData2), item3) in EndOutRibs) {
                        var outCorrectTurnAngle = angleData1;
                        var convertedCorrectTurnAngle = angleData2;

                        builder.AppendLine($"        Сегмент: {(string.IsNullOrWhiteSpace(rib.Name) ? "Имя не задано" : rib.Name + " ")}(следующий по треку: {(item3 ? "да" : "нет")})");
                        builder.AppendLine($"            Угол поворота фактический: {outCorrectTurnAngle}");
                        builder.AppendLine($"            Угол поворота скорректированный: {convertedCorrectTurnAngle}");
                        builder.AppendLine($"            Площадь поперечного сечения: {rib.CrossArea} м2");
                    }
                }

                // Dead-end lines appear only after DeltaPAfterLinking has been read, since that
                // getter is what fills ActiveDeadEndInfo.
                if (_anyDeadEndRibs.Any() && !string.IsNullOrWhiteSpace(ActiveDeadEndInfo.ToString())) {
                    builder.AppendLine($"    {ActiveDeadEndInfo.ToString().Trim()}");
                }

                if (ACalculation != null) {
                    // An empty CalculationDebug is reported as parameter A not being computed
                    // because the incoming pressure was 0. A Table_1 angle within 0.01 of zero
                    // adds a note before that line.
                    if (string.IsNullOrWhiteSpace(ACalculation.CalculationDebug)) {
                        builder.AppendLine("    Вычисление параметра A (при расчёте давления после сопряжения): ");
                        if ((ACalculation is Table_1_ParameterATypeCalculation table1) && (Math.Abs(table1.GetAngle()) < AngleTolerance)) {
                            builder.AppendLine("    Скорректированный угол равен 0, поэтому давление на сопряжении не изменится");
                        }
                        builder.AppendLine("    Параметр A не вычислялся, т.к. входящее давление равно 0");
                    } else {
                        builder.AppendLine("    Вычисление параметра A (при расчёте давления после сопряжения): ");
                        builder.AppendLine(ACalculation.CalculationDebug.TrimEnd());
                    }
                }

                // All three values being zero is the no-safe-point result of SafePressureBreak.
                if (SafePressureBreak.Item1 == 0 && SafePressureBreak.Item2 == 0 && SafePressureBreak.Item3 == 0) {
                    builder.AppendLine("    Безопасные условия в данной выработке (давление меньше или равно 6 * 1000 Па): нет");
                } else {
                    builder.AppendLine("    Безопасные условия в данной выработке (давление меньше или равно 6 *1000 Па): да");
                    builder.AppendLine($"        Минимальное определённое значение: длина {SafePressureBreak.Item2} м.; давление {SafePressureBreak.Item3} Па");
                }
            }

            return builder.ToString();
        }

        #endregion
    }
}
