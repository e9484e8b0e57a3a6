using System;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Предоставляет методы расширения для работы со специальными свойствами сущности "Горная выработка".
    /// </summary>
    public static class RibProperties
    {
        /// <summary>
        /// Имя свойства горной выработки, указывающее необходимо ли всегда отображать запасные выходы из этой выработки.
        /// </summary>
        public const string ReserveEscapewayAlwaysShownProperty = "HasEmergencyEscapeEnabled";

        /// <summary>
        /// Имя свойства состояния горной выработки, указывающее непроходимость по ней после наступления аварии.
        /// </summary>
        public const string IsNotPassableProperty = "Position.RibIsNotPassable";

        /// <summary>
        /// Имя свойства дополнительного поля выработки, указывающего, завалена или нет выработка.
        /// </summary>
        public const string IsDestroyedProperty = "IsDestroyed";

        /// <summary>
        /// Имя свойства, которое задаёт нижний предел области видимости очага пожара.
        /// </summary>
        public const string SmokeStartProperty = "SmokeStart";

        /// <summary>
        /// Имя свойства, которое задаёт верхний предел области видимости очага пожара.
        /// </summary>
        public const string SmokeEndProperty = "SmokeEnd";

        /// <summary>
        /// Имя свойства выработки, указывающего на область задымления по ней при аварии.
        /// </summary>
        public const string AccidentSmokeStartProperty = "Accident.SmokeStart";

        /// <summary>
        /// Имя свойства выработки, указывающего на область задымления по ней при аварии.
        /// </summary>
        public const string AccidentSmokeEndProperty = "Accident.SmokeEnd";

        /// <summary>
        /// Имя свойства выработки, указывающего на то, есть ли в выработке запасные выходы.
        /// </summary>
        public const string HasReservedEscapewaysProperty = "HasReservedEscapeways";

        /// <summary>
        /// Имя свойства выработки, указывающее start значение для отображения в выработках и заездах, в которых произошел взрыв.
        /// </summary>
        public const string ExplosionZoneStartProperty = "ExplosionZoneStart";

        /// <summary>
        /// Имя свойства выработки, указывающее end значение для отображения в выработках и заездах, в которых произошел взрыв.
        /// </summary>
        public const string ExplosionZoneEndProperty = "ExplosionZoneEnd";

        /// <summary>
        /// Имя свойства, которое задает нижний предел области видимости очага открытого горения.
        /// </summary>
        public const string FireStartProperty = "FireStartProperty";

        /// <summary>
        /// Имя свойства, которое задает верхний предел области видимости очага открытого горения.
        /// </summary>
        public const string FireEndProperty = "FireEndProperty";

        /// <summary>
        /// Имя поля для концентрации угольной пыли.
        /// </summary>
        public const string CoalDustConcentrationField = "CoalDustConcentration";

        /// <summary>
        /// Имя поля для флага, указывающего была ли установлена концентрация угольной пыли.
        /// </summary>
        public const string CoalDustConcentrationIsSetField = "CoalDustConcentrationIsSet";

        /// <summary>
        /// Метод расширения, возвращающий значение, указывающее необходимо ли всегда отображать запасные выходы для указанной горной выработки.
        /// </summary>
        /// <param name="rib">Горная выработка.</param>
        /// <returns>Необходимо ли всегда отображать запасные выходы для указанной горной выработки.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static bool ReserveEscapewayAlwaysShown(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Only the exact string "True" counts; a bool stored under this name, or a missing
            // value, reads as false.
            object value = rib[ReserveEscapewayAlwaysShownProperty];
            return value is string && (string)value == "True";
        }

        /// <summary>
        /// Метод расширения, устанавливающий значение, указывающее необходимо ли всегда отображать запасные выходы для указанной горной выработки.
        /// </summary>
        /// <param name="rib">Горная выработка.</param>
        /// <param name="value"><c>true</c>, если необходимо всегда отображать запасные выходы для указанной горной выработки; иначе – <c>false</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetReserveEscapewayAlwaysShown(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Written as a string so that it matches the string comparison in
            // ReserveEscapewayAlwaysShown.
            rib[ReserveEscapewayAlwaysShownProperty] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Метод расширения, возвращающий позицию, по которой отображается указанная горная выработка и по которой указанная горная выработка ищентся. Если горная выработка не зарегистрирована ни в одной позиции - возвращает null.
        /// </summary>
        /// <param name="rib">Горная выработка, для которой требуется определить позицию.</param>
        /// <returns>Позиция, на которой отображается указанная горная выработка. Может возвращать null, если горная выработка не зарегистрирована ни в одной позиции.</returns>
        public static INode PaintingPosition(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // The indexer rib[...] holds in-memory values (often a cache), while CustomFields
            // holds the persisted strings; the two stores are kept separately throughout this
            // class.
            var scene = IoC.Scene;

            // Once the lookup has run, the link is cached under "MainPositionLink" even when
            // nothing was found, so a null value here means the tunnel was already searched for
            // and is not drawn anywhere; the scene is not scanned again until the cached entry is
            // changed.
            if (rib.HasAttachedProperty("MainPositionLink"))
            {
                return (rib["MainPositionLink"] as PositionRib)?.Position;
            }

            // Only nodes of kind 1001 are searched, and the first one that holds a link to this
            // tunnel wins; the order of Nodes(1001) therefore decides which position is returned
            // when a tunnel is drawn in several places.
            var list = scene.Nodes(Position.CodeValue).ToList();

            for (int i = 0; i < list.Count; i++)
            {
                var ribLink = list[i].Rib(rib.Id);

                if (ribLink == null) { continue; }

                rib["MainPositionLink"] = ribLink;

                return ribLink.Position;
            }

            // Caches the negative result so that later calls, including IsNotUsed, return null
            // through the attached-property branch instead of scanning every node again.
            rib["MainPositionLink"] = null;

            return null;
        }

        /// <summary>
        /// Метод расширения, определяющий отображается ли указанная горная выработка хотя бы на одной позиции. Очень затратный метод
        /// </summary>
        /// <param name="rib">Горная выработка, для которой требуется определить, отображается ли она</param>
        public static bool IsNotUsed(this IRib rib)
        {
            // Costly only on the first call for a tunnel; after that PaintingPosition answers from
            // the cached link.
            return (rib.PaintingPosition() == null);
        }

        /// <summary>
        /// Метод расширения, возвращающий нижний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости очага пожара в которой требуется определить.</param>
        /// <returns>Нижний предел области видимости очага пожара.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double SmokeStart(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Only a boxed double is read; a missing value, or one stored with another type, reads
            // as 0.
            return (rib[SmokeStartProperty] as double?) ?? 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий нижний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости очага пожара в которой требуется задать.</param>
        /// <param name="value">Нижний предел области видимости очага пожара.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetSmokeStart(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Values outside 0..1 are ignored and the old value is kept. The zone limits are
            // fractions of the tunnel, so 0.25 to 0.75 marks its middle half.
            if (value < 0.0 || value > 1.0) { return; }

            rib[SmokeStartProperty] = value;
        }

        /// <summary>
        /// Метод расширения, возвращающий верхний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости очага пожара в которой требуется определить.</param>
        /// <returns>Верхний предел области видимости очага пожара.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double SmokeEnd(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            return (rib[SmokeEndProperty] as double?) ?? 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий верхний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости очага пожара в которой требуется задать.</param>
        /// <param name="value">Верхний предел области видимости очага пожара.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetSmokeEnd(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (value < 0.0 || value > 1.0) { return; }

            rib[SmokeEndProperty] = value;
        }

        /// <summary>
        /// Метод расширения, возвращающий нижний предел области видимости задымления в случае аварии.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости задымления в которой требуется определить.</param>
        /// <returns>Нижний предел области видимости задымления в случае аварии.</returns>
        public static double AccidentSmokeStart(this IRib rib)
        {
            // Parsed with the invariant culture to match the format the setter writes; the first
            // read caches the value through PropertyValue.
            return rib.PropertyValue(AccidentSmokeStartProperty, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Метод расширения, устанавливающий нижний предел области видимости задымления в случае аварии.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости задымления в которой требуется установить.</param>
        /// <param name="value">Нижний предел области видимости задымления в случае аварии.</param>
        public static void SetAccidentSmokeStart(this IRib rib, double value)
        {
            // Values outside 0..1 are ignored. CompareTo treats NaN as smaller than any number, so
            // NaN is ignored as well.
            if (value.CompareTo(0.0) < 0 || value.CompareTo(1.0) > 0) { return; }
            rib.SetPropertyValue(AccidentSmokeStartProperty, val => val.ToString(CultureInfo.InvariantCulture), value);
        }

        /// <summary>
        /// Метод расширения, возвращающий верхний предел области видимости задымления в случае аварии.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости задымления в которой требуется определить.</param>
        /// <returns>Верхний предел области видимости задымления в случае аварии.</returns>
        public static double AccidentSmokeEnd(this IRib rib)
        {
            return rib.PropertyValue(AccidentSmokeEndProperty, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Метод расширения, устанавливающий верхний предел области видимости задымления в случае аварии.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости задымления в которой требуется установить.</param>
        /// <param name="value">Верхний предел области видимости задымления в случае аварии.</param>
        public static void SetAccidentSmokeEnd(this IRib rib, double value)
        {
            if (value.CompareTo(0.0) < 0 || value.CompareTo(1.0) > 0) { return; }
            rib.SetPropertyValue(AccidentSmokeEndProperty, val => val.ToString(CultureInfo.InvariantCulture), value);
        }

        /// <summary>
        /// Метод расширения, возвращающий значение, указывающее есть ли запасные выходы в данной горной выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, запасные выходы из которой требуется определить.</param>
        /// <returns>Запасные выходы из данной горной выработки.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static bool HasReservedEscapeways(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Get property value.
            if (rib[HasReservedEscapewaysProperty] != null)
            {
                // A non-null value that is not a bool reads as false and is never recomputed.
                return rib[HasReservedEscapewaysProperty] is bool && (bool)rib[HasReservedEscapewaysProperty];
            }

            // Set property value.
            bool result = IoC.Scene.Nodes(Position.CodeValue)
                .Select(p => p.Escapeway(rib.Id)).Any(l => l != null && l.IsReserve);
            rib[HasReservedEscapewaysProperty] = result;
            return result;
        }

        /// <summary>
        /// Метод расширения, указывающий есть ли запасные выходы в данной горной выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, запасные выходы из которой требуется указать.</param>
        /// <param name="value">Наличие запасных выходов из данной горной выработки.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetHasReservedEscapeways(this IRib rib, bool? value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib[HasReservedEscapewaysProperty] = value;
        }

        /// <summary>
        /// Метод расширения, возвращающий значение, указывающее есть ли в данной горной выработки очаг пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, очаг пожара которой требуется определить.</param>
        /// <returns>Наличие очага пожара в данной горной выработки.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static bool HasSmoke(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // A zone is shown only when its start is strictly below its end, so equal limits such
            // as 0 and 0 mean no smoke.
            return rib.SmokeStart().CompareTo(rib.SmokeEnd()) < 0;
        }

        /// <summary>
        /// Метод расширения, возвращающий значение, указывающее задымляется ли данная горная выработки в случае осложнения
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, которой требуется определить отображается ли в нем зона задымления в случае аварии.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static bool HasAccidentSmoke(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            return rib.AccidentSmokeStart().CompareTo(rib.AccidentSmokeEnd()) < 0;
        }

        /// <summary>
        /// Метод расширения, указывающий есть ли в данной горной выработки очаг пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, очаг пожара которой требуется указать.</param>
        /// <param name="hasSmoke">Наличие очага пожара в данной горной выработки.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetHasSmoke(this IRib rib, bool hasSmoke)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (hasSmoke)
            {
                // Start is set before end; with start 0, an existing end is never below the new
                // start, so the zone stays valid between the two calls.
                rib.SetSmokeStart(0.0);
                rib.SetSmokeEnd(1.0);
                // Highlighting is only turned on here; clearing the smoke leaves IsHighlightedOver
                // unchanged.
                rib.IsHighlightedOver = true;
            }
            else
            {
                // Clearing sets both limits to 0, which HasSmoke reads as no zone because start is
                // not below end.
                rib.SetSmokeStart(0.0);
                rib.SetSmokeEnd(0.0);
            }
        }

        /// <summary>
        /// Метод расширения, указывает на наличие задымления в выработке при осложнении.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, которой требуется указать для нее наличие задымленности в случае осложнения.</param>
        /// <param name="hasSmoke">Наличие задымления в заданной горной выработке в случае осложнения.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetHasAccidentSmoke(this IRib rib, bool hasSmoke)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (hasSmoke)
            {
                // Sets the full-length accident smoke zone, 0 to 1, the same way SetHasSmoke does
                // for the fire smoke zone.
                rib.SetAccidentSmokeStart(0.0);
                rib.SetAccidentSmokeEnd(1.0);
                rib.IsHighlightedOver = true;
            }
            else
            {
                rib.SetAccidentSmokeStart(0.0);
                rib.SetAccidentSmokeEnd(0.0);
            }
        }

        /// <summary>
        /// Метод расширения, указывающий непроходима ли данная горная выработка.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, которая может быть проходимой или нет.</param>
        /// <returns>Указывает непроходимая ли данная горная выработка (<c>true</c>), или нет (<c>false</c>).</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static bool IsNotPassable(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Reading this value migrates the older IsDestroyed flag: a destroyed tunnel is marked
            // not passable and the old field is cleared, so the migration happens only once per
            // tunnel and this getter changes the tunnel.
            if (rib.CustomFields.HasField(IsDestroyedProperty) && rib.CustomFields[IsDestroyedProperty] == "True")
            {
                rib.SetIsNotPassable(true);
                rib.CustomFields[IsDestroyedProperty] = string.Empty;
            }

            // Only the exact string "True" counts; a missing field or any other text means the
            // tunnel is passable.
            return rib.CustomFields.HasField(IsNotPassableProperty) && rib.CustomFields[IsNotPassableProperty] == "True";
        }

        /// <summary>
        /// Метод расширения, указывающий непроходима ли данная горная выработка.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, которую требуется указать проходимой или непроходимой.</param>
        /// <param name="isNotPassable">Указывает непроходимая ли данная горная выработка (<c>true</c>), или нет (<c>false</c>).</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetIsNotPassable(this IRib rib, bool isNotPassable)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // bool.ToString() gives "True" or "False" in every culture, which matches the
            // comparison in IsNotPassable.
            rib.CustomFields[IsNotPassableProperty] = isNotPassable.ToString();
        }

        /// <summary>
        /// Метод расширения, возвращающий нижний предел области видимости очага горения.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости очага горения в которой требуется определить.</param>
        /// <returns>Нижний предел области видимости очага горения.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double ExplosionZoneStart(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // A field that is present but empty makes double.Parse throw; only a missing field or
            // a null value reads as 0.
            return rib.CustomFields.HasField(ExplosionZoneStartProperty)
              ? double.Parse(rib.CustomFields[ExplosionZoneStartProperty] ?? "0", CultureInfo.InvariantCulture)
              : 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий нижний предел области видимости очага горения.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости очага горения в которой требуется задать.</param>
        /// <param name="value">Нижний предел области видимости очага горения.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetExplosionZoneStart(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Values outside 0..1 are ignored; accepted values are saved as invariant strings so
            // they parse back in any culture.
            if (value < 0.0 || value > 1.0) { return; }

            rib.CustomFields[ExplosionZoneStartProperty] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Метод расширения, возвращающий верхний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости очага пожара в которой требуется определить.</param>
        /// <returns>Верхний предел области видимости очага пожара.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double ExplosionZoneEnd(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            return rib.CustomFields.HasField(ExplosionZoneEndProperty)
              ? double.Parse(rib.CustomFields[ExplosionZoneEndProperty] ?? "0", CultureInfo.InvariantCulture)
              : 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий верхний предел области видимости очага пожара.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости очага пожара в которой требуется задать.</param>
        /// <param name="value">Верхний предел области видимости очага пожара.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetExplosionZoneEnd(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (value < 0.0 || value > 1.0) { return; }

            rib.CustomFields[ExplosionZoneEndProperty] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Метод расширения, возвращающий нижний предел области видимости зоны горния в выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости зоны горния в которой требуется определить.</param>
        /// <returns>Нижний предел области видимости зоны горния выработки.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double FireStart(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // Fire limits live only in the in-memory indexer and are not written to CustomFields.
            return (rib[FireStartProperty] as double?) ?? 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий нижний предел области видимости зоны горния выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, нижний предел области видимости зоны горния в которой требуется задать.</param>
        /// <param name="value">Нижний предел области видимости зоны горния выработки.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetFireStart(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (value < 0.0 || value > 1.0) { return; }

            rib[FireStartProperty] = value;
        }

        /// <summary>
        /// Метод расширения, возвращающий верхний предел области видимости зоны горения выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости зоны горения в которой требуется определить.</param>
        /// <returns>Верхний предел области видимости зоны горения выработки.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static double FireEnd(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            return (rib[FireEndProperty] as double?) ?? 0.0;
        }

        /// <summary>
        /// Метод расширения, устанавливающий верхний предел области видимости зоны горения выработки.
        /// </summary>
        /// <param name="rib">Объект, описывающий горную выработку, верхний предел области видимости зоны горения в которой требуется задать.</param>
        /// <param name="value">Верхний предел области видимости зоны горения выработки.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        public static void SetFireEnd(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (value < 0.0 || value > 1.0) { return; }

            rib[FireEndProperty] = value;
        }

        /// <summary>
        /// Метод расширения, возвращающий значение, указывающее есть ли в данной горной выработке зона горения.
        /// </summary>
        public static bool HasFire(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // A strictly positive length is required, so start and end both 0 mean no fire.
            return rib.FireStart() < rib.FireEnd();
        }

        /// <summary>
        /// Метод расширения, указывающий есть ли в данной горной выработке зона горения.
        /// </summary>
        public static void SetHasFire(this IRib rib, bool hasFire)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            if (hasFire)
            {
                // Marks the whole length of the tunnel, 0 to 1, as burning and highlights the
                // tunnel.
                rib.SetFireStart(0.0);
                rib.SetFireEnd(1.0);
                rib.IsHighlightedOver = true;
            }
            else
            {
                // Integer literals convert to 0.0, so this clears the zone the same way
                // SetHasSmoke does.
                rib.SetFireStart(0);
                rib.SetFireEnd(0);
            }
        }

        /// <summary>
        /// Устанавливает, была ли указана концентрация вручную.
        /// </summary>
        public static void SetCoalDustConcentrationIsSet(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Stored through bool.ToString(), which gives "True" or "False".
            rib.CustomFields[CoalDustConcentrationIsSetField] = value.ToString();
        }


        /// <summary>
        /// Была ли указана концентрация вручную..
        /// </summary>
        public static bool? CoalDustConcentrationIsSet(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The result is always false, whatever was stored through
            // SetCoalDustConcentrationIsSet.
            return false;
        }

        /// <summary>
        /// Установить концентрацию угольной пыли и пометить, что она была указана вручную.
        /// </summary>
        /// <param name="rib">Горная выработка, концентрацию которой мы хотим указать.</param>
        /// <param name="value">Концентрацию, которую требуется установить.</param>
        public static void SetCoalDustConcentration(this IRib rib, double? value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Values outside 0..100 are ignored and leave the stored concentration unchanged; a
            // null value passes this check, because comparisons with null are false.
            if (value < 0 || value > 100)
            {
                return;
            }

            if (value != null)
            {
                rib.CustomFields[CoalDustConcentrationField] = value.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // A null concentration is persisted as "0", but the cached value is set to null on
                // the next line, so reads in this session see the default 30 while a reload from
                // CustomFields reads 0.
                rib.CustomFields[CoalDustConcentrationField] = "0";
            }

            rib[CoalDustConcentrationField] = value;
        }

        /// <summary>
        /// Получить концентрацию угольной пыли, которая была указана вручную.
        /// </summary>
        public static double? CoalDustConcentration(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // A tunnel that has no stored concentration reads as 30; an empty string also gives
            // 30, because the converter is only called for non-empty strings.
            return rib.PropertyValue(CoalDustConcentrationField,
              str => string.IsNullOrEmpty(str) ? null : (double?)double.Parse(str, CultureInfo.InvariantCulture), (double?)30); 
        }

        /// <summary>
        /// Метод расширения, возвращающий значение дополнительной информации о выработке по заданному имени свойства.
        /// </summary>
        /// <typeparam name="T">Тип значения, которое надо вернуть.</typeparam>
        /// <param name="rib">Объект, описывающий горную выработку, значение у которой надо вернуть.</param>
        /// <param name="propertyName">Имя свойства, значение которого надо получить для данной горной выработки.</param>
        /// <param name="converter">Преобразователь, способный преобразовать строку - значение дополнительных данных о выработке - в необходимый тип.</param>
        /// <param name="defaultValue">Значение по умолчанию, которое требуется использовать при отсутствии значения, если преобразование было неудачно.</param>
        /// <returns>Значение дополнительной информации о выработке: <paramref name="defaultValue"/> если значения не существует, или значение, которое удалось получить/преобразовать; иначе – полученное готовое значение.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        private static T PropertyValue<T>(this IRib rib, string propertyName, Func<string, T> converter, T defaultValue)
        {
            if (rib == null)
            {
                // Never returns the default for a value that is already cached: a non-null indexer
                // entry is cast straight to T, so it must have been stored with that exact type,
                // or the cast throws InvalidCastException.
                throw new ArgumentNullException("rib");
            }

            if (rib[propertyName] != null)
            {
                return (T)rib[propertyName];
            }

            // The default is used both when the stored string is missing and when it is empty; a
            // string that is present but not in invariant number format makes the converter throw
            // instead of falling back.
            var result = defaultValue;
            string propertyValueString = rib.CustomFields[propertyName];

            if (!string.IsNullOrEmpty(propertyValueString))
            {
                result = converter(propertyValueString);
            }

            // Caches the result, default included, so the string in CustomFields is parsed at most
            // once while the cached entry stays non-null.
            rib[propertyName] = result;
            return result;
        }

        /// <summary>
        /// Метод расширения, устанавливающий значение дополнительной информации о выработке по заданному имени свойства.
        /// </summary>
        /// <typeparam name="T">Тип значения, которое надо установить.</typeparam>
        /// <param name="rib">Объект, описывающий горную выработку, значение у которой надо установить.</param>
        /// <param name="propertyName">Имя свойства, значение которого надо установить для данной горной выработки.</param>
        /// <param name="converter">Преобразователь, способный преобразовать значение данных о выработке в строку для записи в дополнительные данные о выработке.</param>
        /// <param name="value">Значение, которое требуется установить.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="rib"/> - <c>null</c>.
        /// </exception>
        private static void SetPropertyValue<T>(this IRib rib, string propertyName, Func<T, string> converter, T value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // The persisted string is written before the cached value, so both stores hold the
            // same value after this call and a later read does not need to parse the string.
            rib.CustomFields[propertyName] = converter(value);
            rib[propertyName] = value;
        }
    }
}
