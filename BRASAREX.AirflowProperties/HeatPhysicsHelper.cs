using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Moist-air and heat-exchange formulas for mine ventilation. Temperatures are in degrees
    /// Celsius, humidity is in kg/m^3 or percent, and pressure is in Pa.
    /// </summary>
    public static class HeatPhysicsHelper
    {
        /// <summary>
        /// Cache of condensation results, keyed by temperature rounded to 0.1 and absolute humidity
        /// rounded to 0.0004 precision. Reads and writes take a lock.
        /// </summary>
        static Dictionary<float, Dictionary<float, Tuple<float, float>>> _correctedValues = new Dictionary<float, Dictionary<float, Tuple<float, float>>>();

        /// <summary>
        /// Ускорение свободного падения [м/c^2]
        /// </summary>
        public const double G = 9.81;
        /// <summary>
        /// Газовая постоянная сухого воздуха [Дж/(кг*К)]
        /// </summary>
        public const double AirR = 287;
        /// <summary>
        /// Плотность воздуха [кг/м^3]
        /// </summary>
        public const double AirDensity = 1.225;
        /// <summary>
        /// Удельная теплоемкость воздуха при постоянном давлении [Дж/(кг*К)]
        /// </summary>
        public const double AirC = 1005;
        /// <summary>
        /// Удельная теплота парообразования воды  [Дж/кг]
        /// </summary>
        public const double WaterL = 2256000;
        /// <summary>
        /// Газовая постоянная водяного пара [Дж/(кг*K)]
        /// </summary>
        public const double Rv = 461.5;

        /// <summary>
        /// Максимальный коэффициент нестационарного теплообмена (при переходе воздуха через температуру породы)
        /// </summary>
        public const double MaxNonStationaryHeatFactor = 10000000.0;

        /// <summary>
        /// Расчёт давления насыщенного пара в воздухе методом Magnus-Tetens
        /// </summary>
        /// <param name="tCelsius">температура, градусы Цельсия</param>
        /// <returns>давление пара, Па</returns>
        public static double SaturationSteamAirP(double tCelsius)
        {
            // The Magnus coefficients give hPa, and the factor 100 converts to Pa. Example: at 20
            // °C this gives about 2339 Pa.
            return 6.1094 * Math.Exp(17.625 * tCelsius / (tCelsius + 243.04)) * 100;
        }

        /// <summary>
        /// Расчет абсолютной влажности влажного воздуха через относительную влажность и температуру [кг/м^3]
        /// </summary>
        /// <param name="relativeHumidity">относительная влажность [%]</param>
        /// <param name="tCelsius">температура воздуха [градусы Цельсия]</param>
        /// <returns></returns>
        public static float AbsoluteHumidity(double relativeHumidity, double tCelsius)
        {
            if (relativeHumidity < 0) throw new ArgumentOutOfRangeException("relativeHumidity");
            if (relativeHumidity > 100) throw new ArgumentOutOfRangeException("relativeHumidity");
            // Ideal-gas vapour density is rho = e / (Rv * T) with T in kelvin. Example: 100% at 20
            // °C gives 2339 / (461.5 * 293.15), about 0.0173 kg/m^3.
            return (float)(SaturationSteamAirP(tCelsius) * relativeHumidity / 100 / (Rv * (273.15 + tCelsius)));
        }

        /// <summary>
        /// Расчет относительной влажности влажного воздуха через абсолютную влажность и температуру [%]
        /// </summary>
        /// <param name="absoluteHumidity">абсолютная влажность [кг/м^3]</param>
        /// <param name="tCelsius">температура [градусы Цельсия]</param>
        /// <returns></returns>
        public static double RelativeHumidity(double absoluteHumidity, double tCelsius)
        {
            if (absoluteHumidity < 0) throw new ArgumentOutOfRangeException("absoluteHumidity");
            var e = SaturationSteamAirP(tCelsius);
            // This is the inverse of AbsoluteHumidity. The result is not capped, so oversaturated
            // air comes back above 100, and callers use that to detect condensation.
            return absoluteHumidity * (Rv * (273.15 + tCelsius)) / e * 100;
        }

        /// <summary>
        /// Рассчет конечной температуры воздуха при конденсации влаги 
        /// </summary>
        /// <param name="tCelsius"></param>
        /// <param name="condensatedWaterDensity"></param>
        /// <returns></returns>
        public static double AirTemperatureAfterSteamCondensation(double tCelsius, double condensatedWaterDensity)
        {
            // Latent heat released per m^3 of air warms the air. Example: 0.001 kg/m^3 condensed
            // adds 2256 / (1.225 * 1005), about 1.83 °C.
            return tCelsius + condensatedWaterDensity * WaterL / (AirDensity * AirC);
        }

        /// <summary>
        /// Both outputs stay null unless the exact rounded pair was saved earlier. The inputs are
        /// rounded here with the same rule used when saving.
        /// </summary>
        static void CorrectedTemperatureAndHumidity(
            float tCelsius,
            float absoluteHumidity,
            out float? newTCelsius,
            out float? newAbsoluteHumidity)
        {
            newTCelsius = null;
            newAbsoluteHumidity = null;
            tCelsius = (float)System.Math.Round(tCelsius, 1);
            absoluteHumidity = (float)System.Math.Round(absoluteHumidity, 4);
            lock (_correctedValues)
            {
                if (!_correctedValues.ContainsKey(tCelsius)) return;
                var byHumidity = _correctedValues[tCelsius];
                if (!byHumidity.ContainsKey(absoluteHumidity)) return;
                var props = byHumidity[absoluteHumidity];
                newTCelsius = props.Item1;
                newAbsoluteHumidity = props.Item2;
            }
        }

        static void SaveCorrectedTemperatureAndHumidity(
            float tCelsius,
            float absoluteHumidity,
            float newTCelsius,
            float newAbsoluteHumidity)
        {
            // Rounding must match the lookup exactly, or saved entries would never be found.
            tCelsius = (float)System.Math.Round(tCelsius, 1);
            absoluteHumidity = (float)System.Math.Round(absoluteHumidity, 4);
            lock(_correctedValues)
            {
                if(!_correctedValues.ContainsKey(tCelsius))
                {
                    _correctedValues.Add(tCelsius, new Dictionary<float, Tuple<float, float>>());
                }
                var byHumidity = _correctedValues[tCelsius];
                // The first result stored for a rounded key is kept. Later results for the same
                // key are ignored.
                if(!byHumidity.ContainsKey(absoluteHumidity))
                {
                    byHumidity.Add(absoluteHumidity, Tuple.Create(newTCelsius, newAbsoluteHumidity));
                }
            }
        }

        /// <summary>
        /// Скорректировать температуру воздуха вычитанием конденсата, чтобы получить реальную относительную влажность, которая равна 100% по указанным параметрам воздуха
        /// </summary>
        /// <param name="tCelsius">температура воздуха [градусы Цельсия]</param>
        /// <param name="absoluteHumidity">абсолютная влажность [кг/м^3]</param>
        /// <param name="newTCelsius">конечная температура воздуха [градусы Цельсия]</param>
        /// <param name="newAbsoluteHumidity">конечная абсолютная влажность [кг/м^3]</param>
        public static void CorrectAirTemperatureRegardingHumidityExactly(float tCelsius, float absoluteHumidity, out float newTCelsius, out float newAbsoluteHumidity)
        {
            // Air at or below saturation is returned unchanged.
            newTCelsius = tCelsius;
            newAbsoluteHumidity = absoluteHumidity;

            if (RelativeHumidity(absoluteHumidity, tCelsius) <= 100) return;
            float? cached = null;
            CorrectedTemperatureAndHumidity(tCelsius, absoluteHumidity, out cached, out float? newAbsoluteHumidity2);
            if(cached.HasValue && newAbsoluteHumidity2.HasValue)
            {
                newTCelsius = cached.Value;
                newAbsoluteHumidity = newAbsoluteHumidity2.Value;
                return;
            }
            var solver = new DichotomySolver() { MaxError = 0.1 };

            
            // The search finds the condensed amount dAH between 0 and the whole absolute humidity
            // at which the warmed, drier air sits at exactly 100%. Condensing releases heat, which
            // raises the saturation limit, so less water condenses than a plain drop to 100% at
            // the original temperature would suggest.
            if (solver.Solve((dAH) =>
            {
                double newAH = absoluteHumidity - dAH;
                double newT = AirTemperatureAfterSteamCondensation(tCelsius, dAH);
                return RelativeHumidity(newAH, newT) - 100;
            }
            , 0, absoluteHumidity))
            {
                // If the solver fails, the outputs keep the input values and nothing is cached.
                newAbsoluteHumidity = absoluteHumidity - (float)solver.Root;
                newTCelsius = (float)AirTemperatureAfterSteamCondensation(tCelsius, solver.Root);
                SaveCorrectedTemperatureAndHumidity(tCelsius, absoluteHumidity, newTCelsius, newAbsoluteHumidity);
            }
        }

        /// <summary>
        /// Cools stepwise from previousTCelsius down to tCelsius. At each step, vapour above
        /// saturation condenses and its latent heat warms the air. Nothing changes when the air is
        /// not oversaturated or is not cooling.
        /// </summary>
        public static void CorrectAirTemperatureRegardingHumidityRoughly(
            float tCelsius,
            float previousTCelsius,
            float absoluteHumidity,
            out float newTCelsius,
            out float newAbsoluteHumidity)
        {
            newTCelsius = tCelsius;
            newAbsoluteHumidity = absoluteHumidity;
            if (RelativeHumidity(absoluteHumidity, tCelsius) <= 100) return;
            if (tCelsius >= previousTCelsius) return;
            var delta = previousTCelsius - tCelsius;
            // The step is at most 0.2 °C and at most half the drop. Example: a drop of 1 °C gives
            // five steps of 0.2.
            var maxStep = (float)Math.Min(0.2, delta / 2);
            newTCelsius = previousTCelsius;
            while (delta > 0)
            {
                var step = Math.Min(maxStep, delta);
                newTCelsius = newTCelsius - step;
                delta -= step;
                // After a step the air is treated as saturated at the new temperature. When
                // dAbsoluteHumidity is not positive, the humidity output keeps the air's actual
                // moisture.
                newAbsoluteHumidity = AbsoluteHumidity(100, newTCelsius);
                var dAbsoluteHumidity = (absoluteHumidity - newAbsoluteHumidity);
                if (dAbsoluteHumidity > 0)
                {
                    absoluteHumidity -= dAbsoluteHumidity;
                    newTCelsius = (float)AirTemperatureAfterSteamCondensation(newTCelsius, dAbsoluteHumidity);
                }
                else newAbsoluteHumidity = absoluteHumidity;
            }
        }

        public static double DewpointTemperature(double tCelsius, double relativeHumidity)
        {
            var aH = AbsoluteHumidity(relativeHumidity, tCelsius);

            // The dew point is searched between -100 and 100 °C. If the solver fails, 0 is
            // returned.
            var solver = new DichotomySolver();
            if(solver.Solve((t) =>
            {
                return RelativeHumidity(aH, t) - 100;
            }, -100, 100))
            {
                return solver.Root;
            }
            return 0.0;
        }

        public static double ApparentTemperature(double tCelcius, double relativeHumidity, double airVelocity)
        {
            // The humidity term uses vapour pressure in hPa. The wind term takes 0.7 per m/s, and
            // there is a constant offset of -4.
            return  tCelcius + 0.33 * (relativeHumidity / 100) * SaturationSteamAirP(tCelcius) / 100 - 0.7 * airVelocity - 4;
        }

        public static double FrostbiteIndex(double tCelcius, double airVelocity)
        {
            // Higher wind and lower temperature raise the index. Example: -20 °C and 5 m/s gives
            // about 47.2, which falls in the "Critical" band.
            return 34.654 - 0.4664 * tCelcius + 0.6337 * airVelocity;
        }

        /// <summary>
        /// Bands are half-open, with Min inclusive and Max exclusive, and must stay contiguous.
        /// Descriptions are chosen once, when the class is initialised, so a language switch
        /// afterwards is not reflected.
        /// </summary>
        public static IEnumerable<ColorIndication> FrostbiteRisks { get; } = new List<ColorIndication>()
        {
            new ColorIndication()
            {
                Color = Colors.Black,
                MinBoundaryValue = 57,
                Description = 
                    IoC.LanguageIsEnglish ? "Catastrophic frostbite" : "Катастрофическое в течение 30 секунд"
            },
            new ColorIndication()
            {
                Color = Colors.Red,
                MaxBoundaryValue = 57,
                MinBoundaryValue = 47,
                Description =
                    IoC.LanguageIsEnglish ? "Critical frostbite" : "Критическое в течение 1 минуты"
            },
            new ColorIndication()
            {
                Color = Colors.Gold,
                MaxBoundaryValue = 47,
                MinBoundaryValue = 34,
                Description =
                    IoC.LanguageIsEnglish ? "Medium frostbite" : "Умеренное в течение 1 часа"
            },
            new ColorIndication()
            {
                Color = Colors.LimeGreen,
                MaxBoundaryValue = 34,
                Description =
                    IoC.LanguageIsEnglish ? "No frostbite" : "Отсутствие обморожения"
            }
        };

        /// <summary>
        /// Returns the first band containing the index, or an empty string when none matches, for
        /// example for NaN.
        /// </summary>
        public static string FrostbiteRiskDescription(double index)
        {
            foreach(var risk in FrostbiteRisks)
            {
                if (risk.MinBoundaryValue.HasValue && index.CompareTo(risk.MinBoundaryValue.Value) < 0)
                    continue;
                if (risk.MaxBoundaryValue.HasValue && index.CompareTo(risk.MaxBoundaryValue.Value) >= 0)
                    continue;
                return risk.Description;
            }
            return string.Empty;
        }

        /// <summary>
        /// Определить скорость испарения жидкости
        /// </summary>
        /// <param name="factorE">коэффициент испарения [кг/(Па*м^2)]</param>
        /// <param name="surfaceArea">площадь поверхности массы жидкости [м^2]</param>
        /// <param name="airTCelsius">температура воздуха</param>
        /// <param name="relativeHumidity">относительная влажность [%]</param>
        /// <returns>скорость испарения жидкости [кг/с]</returns>
        public static double EvaporationSpeedUsingFactorE(double factorE, double surfaceArea, double airTCelsius, double relativeHumidity)
        {
            // Humidity is clamped so the evaporation rate never goes negative. At 100% the rate is
            // zero.
            if (relativeHumidity > 100) relativeHumidity = 100;
            if (relativeHumidity < 0) relativeHumidity = 0;
            return factorE * surfaceArea * (1 - relativeHumidity / 100) * SaturationSteamAirP(airTCelsius);
        }

        public static double EvaporationSpeed(double airQ, double airTCelsius, double initialRelativeHumidity, double resultRelativeHumidity)
        {
            var initialAbsHumidity = AbsoluteHumidity(initialRelativeHumidity, airTCelsius);
            var resultAbsHumidity = AbsoluteHumidity(resultRelativeHumidity, airTCelsius);
            var dAbsHumidity = resultAbsHumidity - initialAbsHumidity;
            // A humidity drop gives zero instead of a negative rate.
            if (dAbsHumidity <= 0)
                return 0;
            return airQ * dAbsHumidity;
        }


        /// <summary>
        /// Определить коэффициент испарения из какой-либо жидкой поверхности
        /// </summary>
        /// <param name="evaporationSpeed">скорость испарения жидкости [кг/с]</param>
        /// <param name="surfaceArea">площадь поверхности массы жидкости [м^2]</param>
        /// <param name="airTCelsius">температура воздуха [градусы Цельсия]</param>
        /// <param name="relativeHumidity">относительная влажность [%]</param>
        /// <returns>коэффициент испарения [кг/(Па*м^2)]</returns>
        public static double EvaporationFactorE(double evaporationSpeed, double surfaceArea, double airTCelsius, double relativeHumidity)
        {
            // Saturated air would divide by zero, so a fixed large factor is returned instead. A
            // tiny area returns 0.
            if (relativeHumidity > 99.99) return 1e5;
            if (surfaceArea < 0.001) return 0;
            return evaporationSpeed / (surfaceArea * (1 - relativeHumidity / 100) * SaturationSteamAirP(airTCelsius));
        }

        /// <summary>
        /// Определить конечную температуру воздуха после испарения жидкости
        /// </summary>
        /// <param name="previousAirTemperature">первоначальная температура воздуха [градусы Цельсия]</param>
        /// <param name="evaporatedWaterDensity">плотность испарившейся воды [кг/м^3]</param>
        /// <returns>конечная температура воздуха [градусы Цельсия]</returns>
        public static float AirTemperatureAfterEvaporation(double previousAirTemperature, double evaporatedWaterDensity)
        {
            // Evaporation cools the air by the same latent-heat balance as condensation, with the
            // opposite sign.
            return (float)(previousAirTemperature - WaterL * evaporatedWaterDensity / (AirDensity * AirC));
        }

        /// <summary>
        /// Определить коэффициент нестационарного теплообмена
        /// </summary>
        /// <param name="initialAirT">температура воздуха в начале линии</param>
        /// <param name="resultAirT">температура воздуха в конце линии</param>
        /// <param name="untouchedRockT">температура нетронутой породы</param>
        /// <param name="ribPerimeter">периметр горной выработки</param>
        /// <param name="ribLength">длина линии</param>
        /// <param name="ribQ">расход воздуха по линии</param>
        /// <returns>Коэффициент нестационарного теплообмена</returns>
        public static double NonStationaryHeatFactor(double initialAirT, double resultAirT, double untouchedRockT, double ribPerimeter, double ribLength, double ribQ)
        {
            // Geometry that is not positive gives no heat exchange.
            if (ribPerimeter <= 0) return 0;
            if (ribLength <= 0) return 0;
            ribQ = Math.Abs(ribQ);

            var dT = resultAirT - untouchedRockT;
            // When the air reaches rock temperature, or moves away from it or crosses it, the
            // logarithmic model does not apply, and the maximum factor is returned.
            if (Math.Abs(dT) < double.Epsilon) return MaxNonStationaryHeatFactor;
            if (initialAirT < untouchedRockT)
            {
                if (resultAirT < initialAirT) return MaxNonStationaryHeatFactor;
            }
            else if (initialAirT > untouchedRockT)
            {
                if (resultAirT > initialAirT) return MaxNonStationaryHeatFactor;
            }
            if ((initialAirT < untouchedRockT && untouchedRockT < resultAirT) ||
                (initialAirT > untouchedRockT && untouchedRockT > resultAirT))
                return MaxNonStationaryHeatFactor;

            var rq = AirDensity * AirC * ribQ / (ribPerimeter * ribLength);
            // Example: with air at 10 °C, rock at 30 °C and an outflow of 20 °C, dT = -10, so ln(1
            // + 10/10) = ln 2.
            var lnQ = Math.Log(1 + Math.Abs((resultAirT - initialAirT) / dT));
            return rq * lnQ;
        }

        /// <summary>
        /// Определить изменение температуры воздуха за счёт адиабатического сжатия 
        /// </summary>
        /// <param name="deltaH">разница высот начала и конца линии</param>
        /// <returns>Потепление воздуха в линии относительно атмосферной температуры в шахте (с учётом геометрической высоты), градусы Цельсия</returns>
        public static double AirTDeltaFromAutoCompression(double deltaH)
        {
            // Auto-compression warming is g*dH divided by a constant 1292 (compare AirC). Example:
            // 1000 m gives about 7.6 °C.
            return G * deltaH / 1292;
        }
    }

}
