namespace BRASAREX.IndustrialControlSystem
{
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Содержит методы для получения и установки свойств, специфичных для сетевых элементов, используемых в ПСПУ.
    /// </summary>
    internal static class RibItemProperties
    {
        /// <summary>
        /// Коэффициент сопротивления главного вентилятора (безразмерный).
        /// </summary>
        public const string MainFanAlpha1Field = "ICS.ChiefVentilatorAlpha1";

        /// <summary>
        /// Угол перекоса рабочего колеса главного вентилятора (градусы).
        /// </summary>
        public const string MainFanAlpha2Field = "ICS.ChiefVentilatorAlpha2";

        /// <summary>
        /// Уголочастоты вращения рабочего колеса главного вентилятора в исходном состоянии (градусы).
        /// </summary>
        public const string MainFanAlpha3Field = "ICS.ChiefVentilatorAlpha3";

        /// <summary>
        /// Параметр автоматической двери.
        /// </summary>
        public const string VentDoorAlphaField = "ICS.AutomaticVentDoorAlpha";

        /// <summary>
        /// Минимально возможная средняя скорость воздуха на двери (м/с).
        /// </summary>
        public const string VentDoorMinVField = "ICS.AutomaticVentDoorMinV";

        /// <summary>
        /// Связи для автоматической двери.
        /// </summary>
        public const string VentDoorConnectionsField = "ICS.AutomaticVentDoorConnections";

        /// <summary>
        /// Сопротивление дополнительного вентилятора.
        /// </summary>
        public const string BoosterFanField = "ICS.DrawThroughInstallationAlpha";

        /// <summary>
        /// Коэффициент K дополнительного вентилятора.
        /// </summary>
        public const string BoosterFanFactorKField = "ICS.DrawThroughInstallationFactorK";

        /// <summary>
        /// Воздействие главного вентилятора на выбранную автоматическую дверь.
        /// </summary>
        public const string MainFanImpactField = "ICS.ChiefVentilatorImpact";

        /// <summary>
        /// Флаг изменения угла частоты вращения рабочего колеса.
        /// </summary>
        public const string MainFanCorrectAlpha3Field = "ICS.ChiedVentilatorCorrectAlpha3";

        /// <summary>
        /// Способ изменения скорости вращения главного вентилятора.
        /// </summary>
        public const string MainFanSpeedChangeRateField = "ICS.ChiedVentilatorSpeedChangeRate";

        /// <summary>
        /// Ключ свойства положения потока воздуха на выработке.
        /// </summary>
        public const string AirFlowPosition = "BoolFlowPositionOnRib"; 

        /// <summary>
        /// Получить коэффициент сопротивления главного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double MainFanAlpha1Factor(this IRibItem ribItem)
        {
            // Every getter in this class treats a missing or empty custom field as unset and
            // returns a fixed default; a present value must be an invariant-culture number, or
            // double.Parse throws.
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            // Values are stored as invariant-culture strings, so a model saved under any locale
            // reads back the same; 1.5 is always stored as "1.5", never "1,5".
            string str = ribItem.CustomFields[MainFanAlpha1Field];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Default when nothing is stored, so a branch never marked as a main fan still reads
            // 125 here.
            return 125;
        }

        /// <summary>
        /// Устанавливает коэффициент сопротивления главного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="alpha1">Коэффициент сопротивления главного вентилятора.</param>
        public static void SetMainFanAlpha1Factor(this IRibItem ribItem, double alpha1)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // A negative value is dropped without error and the stored value stays as it was; zero
            // is accepted.
            if (alpha1 < 0)
                return;

            ribItem.CustomFields[MainFanAlpha1Field] = alpha1.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить угол перекоса рабочего колеса главного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double MainFanAlpha2Factor(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[MainFanAlpha2Field];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Same default as alpha1, 125, even though this field holds an angle.
            return 125;
        }

        /// <summary>
        /// Устанавливает угол перекоса рабочего колеса главного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="alpha2">Угол перекоса рабочего колеса главного вентилятора.</param>
        public static void SetMainFanAlpha2Factor(this IRibItem ribItem, double alpha2)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (alpha2 < 0)
                return;

            ribItem.CustomFields[MainFanAlpha2Field] = alpha2.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить угол частоты вращения рабочего колеса в исходном состоянии.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double MainFanAlpha3Factor(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[MainFanAlpha3Field];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Default for the initial speed-setting angle when unset.
            return 0.125;
        }

        /// <summary>
        /// Устанавливает угол частоты вращения рабочего колеса в исходном состоянии.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="alpha3">Угол частоты вращения рабочего колеса в исходном состоянии.</param>
        public static void SetMainFanAlpha3Factor(this IRibItem ribItem, double alpha3)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (alpha3 < 0)
                return;

            ribItem.CustomFields[MainFanAlpha3Field] = alpha3.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить сопротивление автоматической двери.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double VentDoorAlphaFactor(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[VentDoorAlphaField];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Default door resistance when unset.
            return 12.5;
        }

        /// <summary>
        /// Устанавливает сопротивление автоматической двери.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="alpha">Коэффициент сопротивления автоматической двери.</param>
        public static void SetVentDoorAlphaFactor(this IRibItem ribItem, double alpha)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Unlike the fan setters, zero is also rejected here, so a stored door resistance is
            // always strictly positive.
            if (alpha <= 0)
                return;

            ribItem.CustomFields[VentDoorAlphaField] = alpha.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить минимально возможную среднюю скорость воздуха на двери.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double VentDoorMinAirVelocity(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[VentDoorMinVField];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Default minimum average air velocity on the door, in m/s.
            return 1.2;
        }

        /// <summary>
        /// Устанавливает минимально возможную среднюю скорость воздуха на двери.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="minAirVelocity">Минимально возможная средняя скорость воздуха на двери.</param>
        public static void SetVentDoorAirVelocity(this IRibItem ribItem, double minAirVelocity)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            // Negative velocities are ignored; zero is stored.
            if (minAirVelocity < 0)
                return;

            ribItem.CustomFields[VentDoorMinVField] = minAirVelocity.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить сопротивление дополнительного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double BoosterFanAlphaFactor(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[BoosterFanField];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            return 125;
        }

        /// <summary>
        /// Устанавливает сопротивление дополнительного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="alpha">Сопротивление дополнительного вентилятора.</param>
        public static void SetBoosterFanAlpha(this IRibItem ribItem, double alpha)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            // No range check here: negative and zero resistances are stored as given.
            ribItem.CustomFields[BoosterFanField] = alpha.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить коэффициент K дополнительного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        public static double BoosterFanFactorK(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            string str = ribItem.CustomFields[BoosterFanFactorKField];
            if (!string.IsNullOrEmpty(str))
                return double.Parse(str, CultureInfo.InvariantCulture);

            // Default factor K when unset.
            return 0.7;
        }

        /// <summary>
        /// Устанавливает коэффициент K дополнительного вентилятора.
        /// </summary>
        /// <param name="ribItem">Элемент сетевой модели системы.</param>
        /// <param name="factorK">Коэффициент K дополнительного вентилятора.</param>
        public static void SetBoosterFanFactorK(this IRibItem ribItem, double factorK)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");

            // Stored without any range check.
            ribItem.CustomFields[BoosterFanFactorKField] = factorK.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить воздействие главного вентилятора на выбранную автоматическую дверь.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="doorId">Идентификатор автоматической двери.</param>
        public static double MainFanImpact(this IRibItem mainFan, Guid doorId)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            var fanImpact = mainFan.MainFanImpact();
            // A door with no stored entry counts as fully affected by the fan, with weight 1.
            return fanImpact.ContainsKey(doorId) ? fanImpact[doorId] : 1;
        }

        /// <summary>
        /// Получить воздействия главного вентилятора на все автоматические двери.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        private static Dictionary<Guid, double> MainFanImpact(this IRibItem mainFan)
        {
            // The parsed dictionary is cached in the item's indexer under the same key as the
            // custom field. Later reads return that same instance, so callers that change it also
            // change the cache.
            if (mainFan[MainFanImpactField] != null)
                return (Dictionary<Guid, double>)mainFan[MainFanImpactField];

            var result = new Dictionary<Guid, double>();
            string str = mainFan.CustomFields[MainFanImpactField];
            if (!string.IsNullOrEmpty(str))
            {
                // Stored format: entries separated by '#', each being "guid;weight", for example
                // "id1;0.5#id2;1". Tokens with fewer than two parts are skipped, and a malformed
                // guid or number throws.
                var tokens = str.Split('#');
                foreach (string token in tokens)
                {
                    string[] parts = token.Split(';');
                    if (parts.Length >= 2)
                    {
                        var id = Guid.Parse(parts[0]);
                        double weight = double.Parse(parts[1], CultureInfo.InvariantCulture);
                        // For a duplicated door id the first entry wins and later ones are
                        // ignored.
                        if (!result.ContainsKey(id))
                            result.Add(id, weight);
                    }
                }
            }
            mainFan[MainFanImpactField] = result;
            return result;
        }

        /// <summary>
        /// Устанавливает воздействие главного вентилятора на выбранную автоматическую дверь.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="doorId">Идентификатор автоматической двери.</param>
        /// <param name="weight">Воздействие главного вентилятора на выбранную автоматическую дверь.</param>
        public static void SetMainFanImpact(this IRibItem mainFan, Guid doorId, double weight)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");
            // A negative weight is ignored and leaves the current entry as it is.
            if (weight < 0)
                return;

            var fanImpact = mainFan.MainFanImpact();
            if (fanImpact.ContainsKey(doorId))
                fanImpact[doorId] = weight;
            else
                fanImpact.Add(doorId, weight);
            // Writes back both the serialized string and the cache so the two stay in step.
            mainFan.SetMainFanImpact(fanImpact);
        }

        /// <summary>
        /// Удаляет воздействие главного вентилятора на выбранную автоматическую дверь.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="doorId">Идентификатор автоматической двери.</param>
        public static void RemoveMainFanImpact(this IRibItem mainFan, Guid doorId)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            var fanImpact = mainFan.MainFanImpact();
            if (fanImpact.ContainsKey(doorId))
            {
                fanImpact.Remove(doorId);
                mainFan.SetMainFanImpact(fanImpact);
            }
        }

        /// <summary>
        /// Устанавливает воздействия главного вентилятора на все автоматические двери.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="fanImpact">Воздействия главного вентилятора на все автоматические двери.</param>
        private static void SetMainFanImpact(this IRibItem mainFan, Dictionary<Guid, double> fanImpact)
        {
            var sb = new StringBuilder();
            foreach (var pair in fanImpact)
            {
                // The '#' separator goes only between entries; an empty dictionary serializes to
                // an empty string, which reads back as "no impacts".
                if (sb.Length > 0)
                    sb.Append('#');
                sb.Append(pair.Key);
                sb.Append(';');
                sb.Append(pair.Value.ToString(CultureInfo.InvariantCulture));
            }
            mainFan.CustomFields[MainFanImpactField] = sb.ToString();

            // Keeps the cache pointing at the dictionary just serialized, so the next read skips
            // parsing.
            mainFan[MainFanImpactField] = fanImpact;
        }

        /// <summary>
        /// Получить флаг изменения угла частоты вращения рабочего колеса.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        public static bool MainFanCorrectAlpha3(this IRibItem mainFan)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            if (mainFan[MainFanCorrectAlpha3Field] != null)
                return (bool)mainFan[MainFanCorrectAlpha3Field];

            // An unset flag defaults to true. Any stored text other than bool.TrueString,
            // including "true" in lower case, reads as false.
            bool res = true;
            var str = mainFan.CustomFields[MainFanCorrectAlpha3Field];
            if (!string.IsNullOrEmpty(str))
                res = str == bool.TrueString;
            mainFan[MainFanCorrectAlpha3Field] = res;
            return res;
        }

        /// <summary>
        /// Устанавливает флаг изменения угла частоты вращения рабочего колеса.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="correntAlpha3">Флаг изменения угла частоты вращения рабочего колеса.</param>
        public static void SetMainFanCorrectAlpha3(this IRibItem mainFan, bool correntAlpha3)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            mainFan.CustomFields[MainFanCorrectAlpha3Field] = correntAlpha3 ? bool.TrueString : bool.FalseString;
            mainFan[MainFanCorrectAlpha3Field] = correntAlpha3;
        }

        /// <summary>
        /// Получить способ изменения скорости вращения главного вентилятора.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        public static FanSpeedChangeRates MainFanSpeedChangeRate(this IRibItem mainFan)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            if (mainFan[MainFanSpeedChangeRateField] != null)
                return (FanSpeedChangeRates)mainFan[MainFanSpeedChangeRateField];

            // An unset value defaults to Even. A stored integer is cast without validation, so an
            // unknown number becomes an undefined enum value.
            var res = FanSpeedChangeRates.Even;
            var str = mainFan.CustomFields[MainFanSpeedChangeRateField];
            if (!string.IsNullOrEmpty(str))
                res = (FanSpeedChangeRates)int.Parse(str, CultureInfo.InvariantCulture);
            mainFan[MainFanSpeedChangeRateField] = res;
            return res;
        }

        /// <summary>
        /// Устанавливает способ изменения скорости вращения главного вентилятора.
        /// </summary>
        /// <param name="mainFan">Элемент сетевой модели системы.</param>
        /// <param name="changeRate">Способ изменения скорости.</param>
        public static void SetMainFanSpeedChangeRate(this IRibItem mainFan, FanSpeedChangeRates changeRate)
        {
            if (mainFan == null)
                throw new ArgumentNullException("mainFan");

            mainFan.CustomFields[MainFanSpeedChangeRateField] = ((int)changeRate).ToString(CultureInfo.InvariantCulture);
            mainFan[MainFanSpeedChangeRateField] = changeRate;
        }

        /// <summary>
        /// Получить связи для автоматической двери.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        public static IEnumerable<Tuple<Guid, DoorConnections>> VentDoorConnections(this IRibItem door)
        {
            if (door == null)
                throw new ArgumentNullException("door");

            // The cache holds a List, and that same list is returned. Callers that edit must copy
            // it first, as AddVentDoorConnection does with ToList.
            if (door[VentDoorConnectionsField] != null)
                return (List<Tuple<Guid, DoorConnections>>)door[VentDoorConnectionsField];

            var result = new List<Tuple<Guid, DoorConnections>>();
            string str = door.CustomFields[VentDoorConnectionsField];
            if (!string.IsNullOrEmpty(str))
            {
                var tokens = str.Split('#');
                foreach (string token in tokens)
                {
                    string[] parts = token.Split(';');
                    // Format is "guid;connectionType" joined by '#'. Unlike fan impacts, duplicate
                    // ids are not merged when read.
                    if (parts.Length >= 2)
                    {
                        Guid id = Guid.Parse(parts[0]);
                        DoorConnections connectionType = (DoorConnections)int.Parse(parts[1], CultureInfo.InvariantCulture);
                        result.Add(Tuple.Create(id, connectionType));
                    }
                }
            }

            door[VentDoorConnectionsField] = result;
            return result;
        }

        /// <summary>
        /// Устанавливает связи для автоматической двери.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        /// <param name="connections">Связи для автоматической двери.</param>
		private static void SetVentDoorConnections(this IRibItem door, List<Tuple<Guid, DoorConnections>> connections)
        {
            var sb = new StringBuilder();
            // The separator goes before every entry except the first, giving for example
            // "id1;0#id2;2".
            for (int i = 0 ; i < connections.Count ; i++)
            {
                if (i > 0)
                    sb.Append('#');
                var connection = connections[i];
                sb.Append(connection.Item1.ToString());
                sb.Append(';');
                sb.Append(((int)connection.Item2).ToString(CultureInfo.InvariantCulture));
            }
            door.CustomFields[VentDoorConnectionsField] = sb.ToString();

            door[VentDoorConnectionsField] = connections;
        }

        /// <summary>
        /// Добавляет связь для автоматической двери.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        /// <param name="anotherDoorId">Идентификатор автоматической двери, с которой создаёт связь.</param>
        /// <param name="connectionType">Тип связи.</param>
        public static void AddVentDoorConnection(this IRibItem door, Guid anotherDoorId, DoorConnections connectionType)
        {
            if (door == null)
                throw new ArgumentNullException("door");

            // A door is never linked to itself.
            if (door.Id == anotherDoorId)
                return;

            var connections = door.VentDoorConnections().ToList();

            // Replaces any existing link to the same door, so each door appears at most once after
            // a write through this method.
            var existsConnection = connections.FirstOrDefault(c => c.Item1 == anotherDoorId);
            if (existsConnection != null)
                connections.Remove(existsConnection);

            connections.Add(Tuple.Create(anotherDoorId, connectionType));
            // The new list replaces the cached one, so earlier references to the old cached list
            // no longer reflect the stored state.
            door.SetVentDoorConnections(connections);
        }

        /// <summary>
        /// Возвращает тип связи для заданной двери.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        /// <param name="anotherDoorId">Идентификатор автоматической двери, связь с которой необходимо получить.</param>
        public static DoorConnections? VentDoorConnection(this IRibItem door, Guid anotherDoorId)
        {
            if (door == null)
                throw new ArgumentNullException("door");

            var connection = door.VentDoorConnections().FirstOrDefault(c => c.Item1 == anotherDoorId);
            return connection?.Item2;
        }

        /// <summary>
        /// Удаляет связь для автоматической двери.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        /// <param name="anotherDoorId">Идентификатор автоматической двери, с которой разрывает связь.</param>
        public static void RemoveVentDoorConnection(this IRibItem door, Guid anotherDoorId)
        {
            if (door == null)
                throw new ArgumentNullException("door");

            var connections = door.VentDoorConnections().ToList();

            var existsConnection = connections.FirstOrDefault(c => c.Item1 == anotherDoorId);
            if (existsConnection != null)
            {
                connections.Remove(existsConnection);
                door.SetVentDoorConnections(connections);
            }
        }

        /// <summary>
        /// Вычисляет угол открытия автоматической двери по её сопротивлению.
        /// </summary>
        /// <param name="door">Автоматическая дверь.</param>
        public static double CalculateDoorAngle(this IRibItem door)
        {
            if (door == null)
                throw new ArgumentNullException("door");

            // Сопротивление автоматической двери
            var resistance = door.CalculateBulkheadR();
            // The largest sample resistance corresponds to the limit of the search range; anything
            // above it cannot be matched by an angle.
            var max = IcsModelingTask.AutomaticDoorSampleResistances.Max();

            // Сопротивление больше максимального из образцовых значений.
            if (resistance > max)
                return 90;

            // Используем метод дихотомии
            var solver = new DichotomySolver();
            // Finds the angle in [0, 90] at which the modelled door resistance equals the current
            // one. This assumes CalculateDoorR crosses the target once over that range.
            bool solved = solver.Solve(angle => IcsModelingTask.CalculateDoorR(angle) - resistance,
                                       0,
                                       90);

            // If the solver fails, the result falls back to 0 degrees.
            return solved ? solver.Root : 0;
        }

    }
}
