using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Класс, описывающий давление вентилятора с конфузором
    /// </summary>
    public class FanWithConfusorPressure : FanPressure
    {
        /// <summary>
        /// One solver instance is kept per fan; its Root is overwritten by every FanQ solve.
        /// </summary>
        private readonly DichotomySolver _solver = new DichotomySolver();

        /// <summary>
        /// Необходимый для корректной работы алгоритма расчета вентиляционная сопротивление конфузора
        /// </summary>
        public const double MinConfusorResistance = 0.001;

        /// <summary>
        /// Максимальное сопротивление перемычки, при превышении которого задача о суммарном сопротивлении конфузора и перемычки считается имеющей только одно решение
        /// </summary>
        public const double DefaultBulkheadResistance = 1000;

        /// <summary>
        /// Ускорение свободного падения - для того, чтобы не тянуть всю библиотеку физических констант
        /// </summary>
        public const double G = 9.80665;

        /// <summary>
        /// _F is the rib cross-section, _S the mixing chamber, _fk the narrow end of the confuser;
        /// the constructor enforces _fk &lt;= _fanArea, _fk &lt;= _S &lt;= _F.
        /// </summary>
        private readonly double _F;
        private readonly double _S;
        private readonly double _fanArea;
        private readonly double _fk;
        private readonly double _confuserContractionAngle;
        /// <summary>
        /// Null until first read, when it is filled from AirOptions.Default; after that the stored
        /// value is used even if the default changes.
        /// </summary>
        private Double? _airDensity;
        /// <summary>
        /// Cached by CalculateConfusorResistance and never cleared, so later changes to AirDensity
        /// do not alter it.
        /// </summary>
        private Double? _confusorResistance;
        private double _bulkheadResistance = DefaultBulkheadResistance;

        /// <summary>
        /// Давление вентилятора, установленного в конфузоре
        /// </summary>
        public FanPressure FanPressure
        {
            get;
            private set;
        }

        /// <summary>
        /// Создает новый экземпляр класса FanWithConfusoPressure.
        /// </summary>
        /// <param name="fanPressure">завихритель</param>
        /// <param name="ribArea">Площадь сечения ветви, в которой расположен вентилятор с конфузором</param>
        /// <param name="mixingChamberArea">Площадь сечения камеры смешения</param>
        /// <param name="fanArea">Площадь сечения вентилятора</param>
        /// <param name="confuserArea">Площадь сечения узкой части конфузора</param>
        /// <param name="confuserContractionAngle">Угол сжатия потока в конфузоре, град, <value>(0 .. 180)</value></param>
        public FanWithConfusorPressure(FanPressure fanPressure, double ribArea, double mixingChamberArea, double fanArea,
            double confuserArea, double confuserContractionAngle)
            : base(fanPressure.RibId)
        {
            // fanPressure.RibId is already read by the base constructor call, so a null argument
            // fails there before this check is reached.
            if (fanPressure == null)
            {
                throw new ArgumentNullException("fanPressure");
            }
            if (ribArea <= 0)
            {
                throw new ArgumentOutOfRangeException("ribArea");
            }
            if (mixingChamberArea <= 0)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            if (fanArea <= 0)
            {
                throw new ArgumentOutOfRangeException("fanArea");
            }
            if (confuserArea <= 0)
            {
                throw new ArgumentOutOfRangeException("confuserArea");
            }
            // Geometry must nest: the rib is the widest section and the confuser throat the
            // narrowest, otherwise the area differences used in CalculatePressure change sign.
            if (mixingChamberArea > ribArea)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            if (fanArea > ribArea)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            if (confuserArea > ribArea)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            if (confuserArea > fanArea)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            if (confuserArea > mixingChamberArea)
            {
                throw new ArgumentOutOfRangeException("mixingChamberArea");
            }
            // The angle is in degrees, bounded to [0, 180].
            if (confuserContractionAngle < 0.0)
            {
                throw new ArgumentOutOfRangeException("confuserContractionAngle");
            }
            if (confuserContractionAngle > 180.0)
            {
                throw new ArgumentOutOfRangeException("confuserContractionAngle");
            }
            FanPressure = fanPressure;
            _F = ribArea;
            _S = mixingChamberArea;
            _fanArea = fanArea;
            _fk = confuserArea;
            _confuserContractionAngle = confuserContractionAngle;
        }

        /// <summary>
        /// Идентификатор описываемого им вентилятора
        /// </summary>
        public override Guid FanId()
        {
            return FanPressure.FanId();
        }

        /// <see cref="FanPressure.MinQ"/>
        public override double MinQ
        {
            get
            {
                return FanPressure.MinQ;
            }
        }

        /// <see cref="FanPressure.MaxQ"/>
        public override double MaxQ
        {
            get
            {
                return FanPressure.MaxQ;
            }
        }

        /// <summary>
        /// Плотность рудничного воздуха - имеет значение по умолчанию, однако может быть изменено, если указанный завихритель описывает режим с учетом сжимаемости среды
        /// </summary>
        public double AirDensity
        {
            get
            {
                // Lazily takes the default density on first read and keeps it.
                return (_airDensity ?? (_airDensity = AirOptions.Default.AirDensity)).Value;
            }
            set
            {
                _airDensity = value;
            }
        }

        /// <summary>
        /// Свойство, устанавливаемое при расчете математической модели. True - к данной ветви применим алгоритм расчета присосов к перемычкам
        /// </summary>
        public bool BulkheadIsAirPermitable
        {
            get;
            set;
        }

        /// <summary>
        /// Вентиляционное сопротивление перемычки. Номинальное значение - 1000
        /// </summary>
        public double BulkheadResistance
        {
            get
            {
                return _bulkheadResistance;
            }
            set
            {
                // Negative values are ignored silently and the previous resistance and flag stay
                // as they were.
                if (value < 0) return;
                _bulkheadResistance = value;
                // Below the default resistance the bulkhead is treated as leaking, which switches
                // PressureInternal to the leakage solve; exactly 1000 or more means no leakage.
                if (_bulkheadResistance < DefaultBulkheadResistance)
                {
                    BulkheadIsAirPermitable = true;
                }
                else
                {
                    BulkheadIsAirPermitable = false;
                }
            }
        }

        /// <summary>
        /// Вычисляет вентиляционное сопротивление конфузора. Данная проблема может быть корректно решена только если известен расход воздуха
        /// </summary>
        /// <returns></returns>
        public double CalculateConfusorResistance()
        {
            // The result depends only on geometry and AirDensity, so it is computed once; setting
            // AirDensity afterwards has no effect on it.
            if (_confusorResistance.HasValue)
            {
                return _confusorResistance.Value;
            }

            // m is the area ratio throat/fan, in (0, 1] by the constructor checks.
            var m = _fk / _fanArea;
            // 0.01745 approximates pi/180, converting degrees to radians; for 30 degrees fi is
            // about 0.5235.
            var fi = 0.01745 * _confuserContractionAngle; //угол сужения рад

            var coef = (- 0.0125 * Math.Pow(m, 4) + 0.0224 * Math.Pow(m, 3) - 0.00723 * Math.Pow(m, 2) + 0.00444 * m - 0.00745); //выражение зависит только от геометрических параметров
            // The cubic factor is fi^3 - 2*pi*fi^2 - 10*fi; the sign of ksi therefore comes from
            // coef and this factor, and a non-positive result falls below MinConfusorResistance in
            // FanQ.
            var ksi = coef * (Math.Pow(fi, 3) - 6.283185307179586 * Math.Pow(fi, 2) - 10 * fi);

            // Resistance = ksi * rho / (2 * g * fk^2); a throat of 0.5 m2 gives a divisor of about
            // 4.9.
            _confusorResistance = ksi * AirDensity / (2 * G * Math.Pow(_fk, 2));
            return _confusorResistance.Value;
        }

        /// <see cref="FanPressure.FanQ"/>
        public override double FanQ(double ribQ)
        {
            // The calculated fan flow is cached after the first call and never reset, so ribQ is
            // ignored on every later call; a user-defined flow is always read directly.
            if (FanQIsUserDefined)
            {
                return UserDefinedFanQ;
            }
            if (_calculatedFanQ.HasValue)
            {
                return _calculatedFanQ.Value;
            }
            var confuserR = CalculateConfusorResistance();
            // With a negligible confuser resistance the balance equation has no useful root;
            // the fan is taken at its maximum flow if it produces any pressure at zero flow,
            // else zero.
            if (confuserR < MinConfusorResistance)
            {
                return Math.Abs(FanPressure.Pressure(0, 0)) > 0 ? FanPressure.MaxQ : 0;
            }

            // Finds the flow where fan pressure equals the confuser loss r*q^2 on [0, MaxQ].
            bool solveIsCompleted = _solver.Solve(q => { return FanPressure.Pressure(q, 0) - confuserR * q * q; }, 0.0, FanPressure.MaxQ);
            // If bisection finds no sign change, the fan is assumed to run at MaxQ.
            double calculatedQ = FanPressure.MaxQ;
            if (solveIsCompleted)
            {
                calculatedQ = Math.Min(_solver.Root, FanPressure.MaxQ);
            }
            _calculatedFanQ = calculatedQ;
            return _calculatedFanQ.Value;
        }

        /// <summary>
        /// Задаваемый расход воздуха через вентилятор завихрителя
        /// </summary>
        public double UserDefinedFanQ
        {
            get
            {
                return _userDefinedFanQ;
            }
            set
            {
                // Negative values are ignored and the previous value kept.
                if (value < 0)
                {
                    return;
                }
                _userDefinedFanQ = value;
            }
        }

        /// <summary>
        /// Показывает, задается ли расход воздуха той струи, которая идет через вентилятор, или определяется расчетом по параметрам конфузора и сети.
        /// </summary>
        public bool FanQIsUserDefined
        {
            get;
            set;
        }

        private Double? _calculatedFanQ;
        private double _userDefinedFanQ;

        /// <summary>
        /// Вычисление давления вентилятора завихрителя
        /// </summary>
        /// <param name="Q">Расход воздуха в основной струе, т.е. та, которая пройдет сквозь вентилятор (мин. выработка)</param>
        public double CalculatePressure(double Q)
        {
            var fanQ = FanQ(Q); //расход воздуха струи, проходящей через вентилятор
            // Area differences are clamped to MinConfusorResistance so the reciprocals below stay
            // finite when the mixing chamber or rib equals the throat.
            var S2 = Math.Abs(_S - _fk) > MinConfusorResistance ? _S - _fk : MinConfusorResistance;
            var F2 = Math.Abs(_F - _fk) > MinConfusorResistance ? _F - _fk : MinConfusorResistance;
            // K1 and K2 pick the inflow section by flow sign: forward flow uses the wider section,
            // reverse flow the narrower one.
            var K1 = Q >= 0 ? 1.0 / _F : 1.0 / _S;
            var K2 = Q - fanQ >= 0 ? 1.0 / S2 : 1.0 / F2;
            var rh = AirDensity / G;
            var A = Math.Pow(Q, 2) * (1.0 / _S - 1.0 / _F) * K1;
            var B = Math.Pow(Q - fanQ, 2) * (1.0 / S2 - 1.0 / F2) * K2;
            // C is the momentum balance in the mixing chamber: bypass stream through S2 plus fan
            // stream through the throat minus the total stream through S.
            var C = 1.0 / _S * (Math.Pow(Q - fanQ, 2) / S2 + Math.Pow(fanQ, 2) / _fk - Math.Pow(Q, 2) / _S);
            // All terms are scaled by rho/g, so the result is in the same units as the other
            // pressures in the network.
            return rh * (A - B + C);
        }
        
        /// <summary>
        /// Вычисляет сопротивление связки "перемычка + потери вентиляционного давления". Должен вызываться только для сопротивлений вида r > MinConfusorResistance
        /// </summary>
        /// <returns></returns>
        public double CalculateFullBulkheadResistance()
        {
            // The rib-minus-chamber area is clamped away from zero so 1/s stays finite.
            var s = Math.Abs(_F - _S) > MinConfusorResistance ? _F - _S : MinConfusorResistance;
            var result = _bulkheadResistance + AirDensity / (2 * G) * Math.Pow(1.0 / s - 1.0 / _S, 2);
            // The returned resistance is never below MinConfusorResistance, which keeps the
            // division in PressureInternal finite.
            if (result < MinConfusorResistance)
            {
                result = MinConfusorResistance;
            }
            return result;
        }

        /// <summary>
        /// Вычисление давления в конфузоре с учетом возможного присоса через перемычку
        /// </summary>
        /// <param name="Q">Полный расход воздуха через вентилятор завихритель</param>
        /// <returns></returns>
        protected override double PressureInternal(double Q, double deltaP = 0.0)
        {
            double p = 0.0;

            // Leakage is modelled only when the bulkhead leaks and the rib is at least 0.01 wider
            // than the mixing chamber; otherwise the full flow Q passes the confuser.
            if (BulkheadIsAirPermitable && Math.Abs(_F - _S) >= 0.01)
            {
                //если предполагаются присосы через перемычку - вычислим сопротивление вент лиза + перемычка и переделим решение задачи для конфузора
                var r = CalculateFullBulkheadResistance();

                var solver = new DichotomySolver();
                // Root q is the leakage flow through the bulkhead: q equals the signed flow
                // sqrt(|p|/r) driven by the pressure the confuser gives for the remaining flow Q -
                // q, with the sign of that pressure.
                var recalculateAction = new Func<double, double>((q) =>
                    {
                        var actualPressure = CalculatePressure(Q - q);
                        return q + Math.Sign(actualPressure) * Math.Sqrt(Math.Abs(actualPressure) / r);
                    });
                // The leakage flow is searched only in [-500, 500]; with no sign change there the
                // pressure is reported as zero.
                if (!solver.Solve(recalculateAction, -500.0, 500.0))
                {
                    return 0;
                }
                var pq = solver.Root;
                p = CalculatePressure(Q - pq);
            }
            else
            {
                p = CalculatePressure(Q);
            }
            return p;
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            // Forward difference with step MinConfusorResistance (0.001), since the pressure has
            // no closed-form derivative.
            return (PressureInternal(airQ + MinConfusorResistance) - PressureInternal(airQ)) / MinConfusorResistance;
        }

        /// <summary>
        /// Метод вычисления угла сжатия потока в конфузоре
        /// </summary>
        /// <param name="fanDiameter">Диаметр вентилятора, м</param>
        /// <param name="confusorDiameter">Диаметр узкой части конфузора, м</param>
        /// <param name="confusorLength">Длина конфузора, м</param>
        /// <returns></returns>
        public static double CalculateContractionAngle(double fanDiameter, double confusorDiameter, double confusorLength)
        {
            // Full cone angle in degrees from the half-angle atan((D - d) / 2L); D=2, d=1, L=1
            // gives about 53.13.
            return 2.0 * 180.0 / Math.PI * Math.Atan((fanDiameter - confusorDiameter) / (2.0 * confusorLength));
        }

        /// <summary>
        /// Свойство, показывающее имеется ли остановка
        /// </summary>
        public override bool IsStopped
        {
            get
            {
                return FanPressure.IsStopped;
            }
        }
    }
}
