/*
 * Holds the input data for modelling heat flow from rock into one working: its geometry, rock
 * thermal properties, untouched rock temperatures and elevations at both ends, and the counts of
 * length and radius parts used to split the model. It also owns a list of ventilation schemes and
 * a dictionary of heat distributions keyed by Id. Property setters silently ignore values outside
 * their allowed range and keep the previous value. ReadXml and WriteXml store every property as an
 * attribute of one element, with the two collections as optional child list elements. Reading
 * assigns values through the same setters, so RibRadius must be read before
 * HeatLevelingJacketRadius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Модель горных теплопоступлений.
    /// </summary>
    public class RockHeatModel : IXmlSerializable
    {
        #region Build-in XML tags
        /// <summary>
        /// Attribute and tag names shared by ReadXml and WriteXml, so renaming one changes the
        /// stored format in both directions.
        /// </summary>
        public const string XmlTag = "rockHeatModel";
        public const string IdAttribute = "id";
        public const string DisplayNameAttribute = "name";
        public const string RibRadiusAttribute = "ribR";
        public const string RibLengthAttribute = "ribL";
        public const string FromNodeUntouchedRockTemperatureAttribute = "fromNodeRockT";
        public const string ToNodeUntouchedRockTemperatureAttribute = "toNodeRockT";
        public const string HeatLevelingJacketRadiusAttribute = "jacketR";
        public const string RockHeatCapacityAttribute = "rockC";
        public const string RockDensityAttribute = "rockD";
        public const string RockHeatConductivityAttribute = "rockAlpha";
        public const string RibLengthPartCountAttribute = "lengthPartN";
        public const string RibRadiusPartCountAttribute = "radiusPartN";
        public const string HasAirAutoCompressionAttribute = "airCompression";
        public const string FromNodeElevationAttribute = "fromNodeD";
        public const string ToNodeElevationAttribute = "toNodeD";
        /// <summary>
        /// The item element names inside these lists, "ventScheme" and "heatDistribution", are
        /// literals in ReadXml rather than constants here.
        /// </summary>
        public const string VentSchemeListXmlTag = "ventSchemeList";
        public const string HeatDistributionListXmlTag = "heatDistributionList";
        #endregion

        #region Build-in defaults
        /// <summary>
        /// Initial field values for a new model; the untouched rock temperature setters also use
        /// the Max and Min values below as their accepted range.
        /// </summary>
        public const double DefaultRibLength = 100.0;
        public const double DefaultRibRadius = 1.5;
        public const double DefaultUntouchedRockTemperature = 15.0;
        /// <summary>
        /// Both bounds are inclusive: 500 is accepted, while 500.1 or -100.1 is ignored and the old
        /// temperature kept.
        /// </summary>
        public const double MaxUntouchedRockTemperature = 500.0;
        public const double MinUntouchedRockTemperature = -100.0;
        /// <summary>
        /// At 20 m, the default is larger than the default rib radius of 1.5 m, so a new model
        /// already satisfies the rule that the jacket radius exceeds the rib radius.
        /// </summary>
        public const double DefaultHeatLevelingJacketRadius = 20.0;
        public const double DefaultAirHeatCapacity = 1005.0;
        public const double DefaultRockHeatCapacity = 650.0;
        public const double DefaultRockDensity = 2600.0;
        public const double DefaultRockHeatConductivity = 2.4;
        public const int DefaultRibLengthPartCount = 20;
        public const int DefaultRibRadiusPartCount = 15;
        #endregion

        #region Constructor
        public RockHeatModel()
        {
            // Each new instance gets a fresh identifier; ReadXml overwrites it with the stored
            // one.
            Id = Guid.NewGuid();
        }
        #endregion

        #region Fields
        /// <summary>
        /// May hold null; the DisplayName getter turns that into an empty string.
        /// </summary>
        private string _displayName;
        /// <summary>
        /// Elevations start at 0 and have no range check.
        /// </summary>
        private double _fromNodeElevation;
        private double _toNodeElevation;

        /// <summary>
        /// Starting at the defaults means a setter that rejects its value still leaves a usable
        /// value.
        /// </summary>
        private double _ribLength = DefaultRibLength;
        private double _ribRadius = DefaultRibRadius;
        private double _fromNodeUntouchedRockTemperature = DefaultUntouchedRockTemperature;
        private double _toNodeUntouchedRockTemperature = DefaultUntouchedRockTemperature;
        private double _heatLevelingJacketRadius = DefaultHeatLevelingJacketRadius;
        private double _rockHeatCapacity = DefaultRockHeatCapacity;
        private double _rockDensity = DefaultRockDensity;
        private double _rockHeatConductivity = DefaultRockHeatConductivity;
        private int _ribLengthPartCount = DefaultRibLengthPartCount;
        private int _ribRadiusPartCount = DefaultRibRadiusPartCount;
        /// <summary>
        /// Kept in insertion order; VentSchemes sorts on each read, while WriteXml writes in this
        /// list's order.
        /// </summary>
        private readonly List<RockVentilationScheme> _ventSchemes = new List<RockVentilationScheme>();
        /// <summary>
        /// Keyed by distribution Id, so at most one distribution per Id can be held.
        /// </summary>
        private readonly Dictionary<Guid, RockHeatDistribution> _heatDistributions = new Dictionary<Guid, RockHeatDistribution>();
        #endregion

        #region Properties
        /// <summary>
        /// Получает уникальный идентификатор модели.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Получает или устанавливает наименование модели.
        /// </summary>
        public string DisplayName
        {
            // Never returns null, so WriteXml always has a string to write for the name attribute.
            get { return _displayName ?? ""; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Получает или устанавливает длину выработки, м. Должно быть положительным.
        /// </summary>
        public double RibLength
        {
            get { return _ribLength; }
            set
            {
                // Zero and negative lengths are ignored without an exception, and the previous
                // length stays.
                if (value <= 0)
                {
                    return;
                }
                _ribLength = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает радиус выработки, м. Должен быть положительным.
        /// </summary>
        public double RibRadius
        {
            get { return _ribRadius; }
            set
            {
                // Rejected values keep the old radius. HeatLevelingJacketRadius is validated
                // against this value when it is set.
                if (value <= 0)
                {
                    return;
                }
                _ribRadius = value;
            }
        }

        /// <summary>
        /// Получает площадь поперечного сечения выработки, кв.м.
        /// </summary>
        public double RibCrossSectionArea
        {
            // Circle area from the radius; with the default 1.5 m this is π × 2.25 ≈ 7.07 sq.m.
            get { return Math.PI * RibRadius * RibRadius; }
        }

        /// <summary>
        /// Получает или устанавливает температуру горных пород на не затронутой выработкой глубине
        /// у входной части выработки, градусы Цельсия.
        /// </summary>
        public double FromNodeUntouchedRockTemperature
        {
            get { return _fromNodeUntouchedRockTemperature; }
            set
            {
                // Out-of-range values are dropped silently, so callers cannot tell from the setter
                // that nothing changed.
                if (value > MaxUntouchedRockTemperature)
                {
                    return;
                }
                if (value < MinUntouchedRockTemperature)
                {
                    return;
                }
                _fromNodeUntouchedRockTemperature = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает температуру горных пород на не затронутой выработкой глубине
        /// у выходной части выработки, градусы Цельсия.
        /// </summary>
        public double ToNodeUntouchedRockTemperature
        {
            get { return _toNodeUntouchedRockTemperature; }
            set
            {
                // Same inclusive range check as the temperature at the other end.
                if (value > MaxUntouchedRockTemperature)
                {
                    return;
                }
                if (value < MinUntouchedRockTemperature)
                {
                    return;
                }
                _toNodeUntouchedRockTemperature = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает радиус выравнивания породного теплового фронта, м.
        /// Должен быть больше радиуса выработки.
        /// </summary>
        public double HeatLevelingJacketRadius
        {
            get { return _heatLevelingJacketRadius; }
            set
            {
                // The jacket must be strictly wider than the current rib radius: with RibRadius
                // 1.5, a value of 1.5 is ignored and 1.6 is accepted.
                if (value <= RibRadius)
                {
                    return;
                }
                _heatLevelingJacketRadius = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает удельную теплоемкость пород, Дж/(кг*градусы Цельсия).
        /// </summary>
        public double RockHeatCapacity
        {
            get { return _rockHeatCapacity; }
            set
            {
                // Rock heat capacity, density and conductivity must each be positive; zero or a
                // negative value keeps the old value.
                if (value <= 0)
                {
                    return;
                }
                _rockHeatCapacity = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает плотность пород, кг/куб.м.
        /// </summary>
        public double RockDensity
        {
            get { return _rockDensity; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _rockDensity = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает коэффициент теплопроводности пород, Вт/(м*градусы Цельсия).
        /// </summary>
        public double RockHeatConductivity
        {
            get { return _rockHeatConductivity; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _rockHeatConductivity = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает признак того, что в моделируемой подготовительной выработке
        /// воздух сжимается, что приводит к его нагреванию.
        /// </summary>
        public bool HasAirAutoCompression { get; set; }

        /// <summary>
        /// Получает или устанавливает абсолютную высотную отметку протяженного объекта сети
        /// в начале выработки, м.
        /// </summary>
        public double FromNodeElevation
        {
            get { return _fromNodeElevation; }
            set { _fromNodeElevation = value; }
        }

        /// <summary>
        /// Получает или устанавливает абсолютную высотную отметку протяженного объекта сети
        /// в конце выработки, м.
        /// </summary>
        public double ToNodeElevation
        {
            get { return _toNodeElevation; }
            set { _toNodeElevation = value; }
        }

        /// <summary>
        /// Получает или устанавливает количество участков по длине выработки, число больше нуля.
        /// </summary>
        public int RibLengthPartCount
        {
            get { return _ribLengthPartCount; }
            set
            {
                // A count of zero or less is ignored, so the model always keeps at least one part
                // along the length.
                if (value <= 0)
                {
                    return;
                }
                _ribLengthPartCount = value;
            }
        }

        /// <summary>
        /// Получает или устанавливает количество слоёв горных пород, число больше нуля.
        /// </summary>
        public int RibRadiusPartCount
        {
            get { return _ribRadiusPartCount; }
            set
            {
                // Same rule for the number of rock layers: only positive counts are stored.
                if (value <= 0)
                {
                    return;
                }
                _ribRadiusPartCount = value;
            }
        }

        /// <summary>
        /// Получает коллекцию схем проветривания, отсортированную по порядковому номеру.
        /// </summary>
        public IEnumerable<RockVentilationScheme> VentSchemes
        {
            // OrderBy runs on each enumeration and reflects later additions. It is a stable sort,
            // so schemes with equal OrderIndex keep their insertion order.
            get { return _ventSchemes.OrderBy(s => s.OrderIndex); }
        }

        /// <summary>
        /// Добавляет указанную схему проветривания в коллекцию.
        /// </summary>
        /// <param name="scheme">Добавляемая схема.</param>
        public void AddVentScheme(RockVentilationScheme scheme)
        {
            if (scheme == null)
            {
                throw new ArgumentNullException("scheme");
            }
            // The same scheme is never added twice; a repeat call has no effect.
            if (!_ventSchemes.Contains(scheme))
            {
                // Если дубликат в схеме по этому параметру, произвольно изменим номер
                if (_ventSchemes.Any(s => s.OrderIndex == scheme.OrderIndex))
                {
                    // This changes the caller's scheme to the next free index after the largest.
                    // For example, with existing indices 0, 1 and 3, an incoming scheme with index
                    // 1 becomes 4. Max is safe here because Any has just found at least one
                    // element.
                    scheme.OrderIndex = _ventSchemes.Max(s => s.OrderIndex) + 1;
                }
                _ventSchemes.Add(scheme);
            }
        }

        /// <summary>
        /// Удаляет указанную схему проветривания из коллекции.
        /// </summary>
        /// <param name="scheme">Удаляемая схема.</param>
        public void RemoveVentScheme(RockVentilationScheme scheme)
        {
            if (scheme == null)
            {
                throw new ArgumentNullException("scheme");
            }
            // Removing a scheme that is not in the list does nothing.
            if (_ventSchemes.Contains(scheme))
            {
                _ventSchemes.Remove(scheme);
            }
        }

        /// <summary>
        /// Получает коллекцию схем тепловыделения.
        /// </summary>
        public IEnumerable<RockHeatDistribution> HeatDistributions
        {
            // A live view of the dictionary's values; it has no guaranteed order and changes as
            // distributions are added or removed.
            get { return _heatDistributions.Values; }
        }

        /// <summary>
        /// Добавляет указанную схему тепловыделения в коллекцию.
        /// </summary>
        /// <param name="distribution">Добавляемая схема.</param>
        public void AddHeatDistribution(RockHeatDistribution distribution)
        {
            if (distribution == null)
            {
                throw new ArgumentNullException("distribution");
            }
            // A second distribution with an Id already present is ignored, and the stored instance
            // is kept.
            if (!_heatDistributions.ContainsKey(distribution.Id))
            {
                _heatDistributions.Add(distribution.Id, distribution);
            }
        }

        /// <summary>
        /// Удаляет указанную схему тепловыделения из коллекции.
        /// </summary>
        /// <param name="distribution">Удаляемая схема.</param>
        public void RemoveHeatDistribution(RockHeatDistribution distribution)
        {
            if (distribution == null)
            {
                throw new ArgumentNullException("distribution");
            }
            // Removal goes by Id, so a different instance with the same Id removes the stored one.
            if (_heatDistributions.ContainsKey(distribution.Id))
            {
                _heatDistributions.Remove(distribution.Id);
            }
        }

        /// <summary>
        /// Ищет и получает схему тепловыделения по уникальному идентификатору.
        /// </summary>
        /// <param name="distributionId">Уникальный идентификатор искомой схемы.</param>
        /// <returns>Найденный экземпляр <see cref="RockHeatDistribution" />.</returns>
        public RockHeatDistribution FindHeatDistribution(Guid distributionId)
        {
            // Returns null when the Id is unknown, so callers must check the result.
            if (_heatDistributions.ContainsKey(distributionId))
            {
                return _heatDistributions[distributionId];
            }
            return null;
        }
        #endregion

        #region IXmlSerializable realization
        /// <summary>
        /// Читает и настраивает свойства объекта из файла в формате XML.
        /// </summary>
        /// <param name="reader">XML-документ, из которого происходит чтение.</param>
        public void ReadXml(XmlReader reader)
        {
            // A null reader is rejected before any property is changed.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The first callback here assigns properties from the element's attributes, and the
            // second examines child elements.
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // Each value passes through GetValueOrDefault. If the helper yields no value,
                // numeric properties get 0 and the flag gets false, and then the property setters
                // decide whether to keep that value.
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).GetValueOrDefault();
                DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, false);
                // A missing length becomes 0, which the setter rejects, so RibLength stays at the
                // 100 m default. The same applies to the other positive-only values below.
                RibLength = XmlHelper.ReadDoubleAttribute(reader, RibLengthAttribute, true).GetValueOrDefault();
                // This must stay before the jacket radius assignment. Otherwise the jacket check
                // would compare against the default rib radius rather than the stored one.
                RibRadius = XmlHelper.ReadDoubleAttribute(reader, RibRadiusAttribute, true).GetValueOrDefault();
                // Zero lies inside the accepted temperature range, so a missing temperature
                // becomes 0 rather than the 15-degree default.
                FromNodeUntouchedRockTemperature =
                    XmlHelper.ReadDoubleAttribute(reader, FromNodeUntouchedRockTemperatureAttribute, true).GetValueOrDefault();
                ToNodeUntouchedRockTemperature =
                    XmlHelper.ReadDoubleAttribute(reader, ToNodeUntouchedRockTemperatureAttribute, true).GetValueOrDefault();
                HeatLevelingJacketRadius =
                    XmlHelper.ReadDoubleAttribute(reader, HeatLevelingJacketRadiusAttribute, true).GetValueOrDefault();
                RockHeatCapacity = XmlHelper.ReadDoubleAttribute(reader, RockHeatCapacityAttribute, true).GetValueOrDefault();
                RockDensity = XmlHelper.ReadDoubleAttribute(reader, RockDensityAttribute, true).GetValueOrDefault();
                RockHeatConductivity = XmlHelper.ReadDoubleAttribute(reader, RockHeatConductivityAttribute, true).GetValueOrDefault();
                // A missing flag reads as false.
                HasAirAutoCompression =
                    XmlHelper.ReadBoolAttribute(reader, HasAirAutoCompressionAttribute, true).GetValueOrDefault();
                // Elevations have no checks, so a missing value becomes 0.
                FromNodeElevation = XmlHelper.ReadDoubleAttribute(reader, FromNodeElevationAttribute, true).GetValueOrDefault();
                ToNodeElevation = XmlHelper.ReadDoubleAttribute(reader, ToNodeElevationAttribute, true).GetValueOrDefault();
                // A missing count becomes 0 and is rejected, which keeps the default part counts.
                RibLengthPartCount = XmlHelper.ReadIntAttribute(reader, RibLengthPartCountAttribute, true).GetValueOrDefault();
                RibRadiusPartCount = XmlHelper.ReadIntAttribute(reader, RibRadiusPartCountAttribute, true).GetValueOrDefault();
            },
                () =>
                {
                    // Дочерние теги
                    if (reader.LocalName == VentSchemeListXmlTag)
                    {
                        // No attribute callback is passed for the list element. The loop relies on
                        // each scheme's ReadXml moving the reader past its own element; otherwise
                        // the name would never change and the loop would not end.
                        XmlHelper.ReadXmlTag(reader, null, () =>
                        {
                            while (reader.LocalName == "ventScheme")
                            {
                                var scheme = new RockVentilationScheme();
                                scheme.ReadXml(reader);
                                // Schemes go through AddVentScheme, so duplicate order indices in
                                // a file are renumbered while reading.
                                AddVentScheme(scheme);
                            }
                        });
                    }
                    // This is not an else branch, so after the scheme list is consumed, the
                    // reader's current name is tested again for the distribution list.
                    if (reader.LocalName == HeatDistributionListXmlTag)
                    {
                        XmlHelper.ReadXmlTag(reader, null, () =>
                        {
                            while (reader.LocalName == "heatDistribution")
                            {
                                var distribution = new RockHeatDistribution();
                                distribution.ReadXml(reader);
                                // If a file holds two distributions with the same Id, only the
                                // first is kept.
                                AddHeatDistribution(distribution);
                            }
                        });
                    }
                });
        }

        /// <summary>
        /// Метод является заглушкой и возвращает null.
        /// </summary>
        /// <returns>null.</returns>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null from this method.
            return null;
        }

        /// <summary>
        /// Сохраняет свойства объекта в файл формата XML.
        /// </summary>
        /// <param name="writer">XML-документ, в который происходит запись.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // Writes one element named by XmlTag; all attributes must be written before the child
            // list elements below.
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // The default Guid format is used; ReadXml reads this attribute back as a Guid.
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
                // InvariantCulture fixes the decimal separator as a point, whatever the current
                // culture.
                writer.WriteAttributeString(RibLengthAttribute,
                    RibLength.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RibRadiusAttribute,
                    RibRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(FromNodeUntouchedRockTemperatureAttribute,
                    FromNodeUntouchedRockTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ToNodeUntouchedRockTemperatureAttribute,
                    ToNodeUntouchedRockTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(HeatLevelingJacketRadiusAttribute,
                    HeatLevelingJacketRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RockHeatCapacityAttribute,
                    RockHeatCapacity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RockDensityAttribute,
                    RockDensity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RockHeatConductivityAttribute,
                    RockHeatConductivity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Boolean values are written as "True" or "False".
                writer.WriteAttributeString(HasAirAutoCompressionAttribute,
                    HasAirAutoCompression.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(FromNodeElevationAttribute,
                    FromNodeElevation.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ToNodeElevationAttribute,
                    ToNodeElevation.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RibLengthPartCountAttribute,
                    RibLengthPartCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RibRadiusPartCountAttribute,
                    RibRadiusPartCount.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Дочерние теги
                if (_ventSchemes.Any())
                {
                    // The list element is written only when schemes exist; ReadXml treats a
                    // missing list as an empty collection.
                    XmlHelper.WriteXmlTag(writer, VentSchemeListXmlTag, () =>
                    {
                        // Written in insertion order, not sorted by OrderIndex; the order indices
                        // are stored inside each scheme.
                        foreach (RockVentilationScheme scheme in _ventSchemes)
                        {
                            scheme.WriteXml(writer);
                        }
                    });
                }
                if (_heatDistributions.Any())
                {
                    // Omitted when empty, like the scheme list.
                    XmlHelper.WriteXmlTag(writer, HeatDistributionListXmlTag, () =>
                    {
                        // Written in the dictionary's enumeration order, which is not guaranteed
                        // to match the order of addition.
                        foreach (RockHeatDistribution distribution in _heatDistributions.Values)
                        {
                            distribution.WriteXml(writer);
                        }
                    });
                }
            });
        }
        #endregion
    }
}
