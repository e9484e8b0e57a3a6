/*
 * Pairs a unit identifier with its PhysicalQuantityUnitFormatting so the pair can be written to
 * and read back from one XML element whose attributes hold the settings. WriteXml always emits the
 * unit id, both digit counts and the two double thresholds, but emits each boolean flag only when
 * true and the maximum non-zero digit count only when it is set. ReadXml mirrors this: an absent
 * flag reads as false and an absent maximum reads as null. When digit counts or thresholds yield
 * no value, the values already in Formatting are kept.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// <see cref="PhysicalQuantityUnitFormatting"/> adaptée à la sérialisation XML
    /// </summary>
    internal class PhysicalQuantityUnitFormattingDto : IXmlSerializable
    {
        #region Constructors

        /// <summary>
        /// Used for deserialization: it starts with a random UnitId and default formatting. ReadXml
        /// then replaces the id and changes that same formatting object in place.
        /// </summary>
        public PhysicalQuantityUnitFormattingDto() : this(Guid.NewGuid(), new PhysicalQuantityUnitFormatting()) { }

        public PhysicalQuantityUnitFormattingDto(Guid unitId, PhysicalQuantityUnitFormatting formatting)
        {
            if (formatting == null)
                throw new ArgumentNullException(XmlTag);

            UnitId = unitId;
            Formatting = formatting;
        }

        #endregion

        public const String XmlTag = "formatting";

        public const string UnitIdAttribute = "unitId";
        public const string DigitsAfterCommaForDisplayAttribute = "dAfterComma";
        public const string DigitsAfterCommaForStorageAttribute = "sAfterComma";
        public const string GroupDigitsAttribute = "groupDigits";
        public const string MaxNonZeroDigitsAfterCommaAttribute = "nonZeroD";
        public const string RoundLargeValuesToIntegerAttribute = "roundValues";
        public const string ShowPlusSignAttribute = "plusSign";
        public const string ShowTrailingZerosAttribute = "trailingZeros";
        public const string LargeValueAttribute = "largeValue";
        public const string EqualToZeroValueAttribute = "zeroValue";


        /// <summary>
        /// Identifiant de l'unité associée aux préférences utilisateurs
        /// </summary>
        public Guid UnitId { get; private set; }

        /// <summary>
        /// Préférences utilisateurs sur le formatage des unités de mesure physiques
        /// </summary>
        public PhysicalQuantityUnitFormatting Formatting { get; private set; }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            XmlHelper.ReadXmlTag(
                reader,
                () =>
                {
                    UnitId = XmlHelper.ReadGuidAttribute(reader, UnitIdAttribute, true).GetValueOrDefault();
                    // The ?? fallback keeps the value already held, so after the parameterless
                    // constructor a missing attribute leaves the formatting's default in place.
                    Formatting.DigitsAfterCommaForDisplay = XmlHelper.ReadIntAttribute(reader, DigitsAfterCommaForDisplayAttribute, false)
                        ?? Formatting.DigitsAfterCommaForDisplay;
                    Formatting.DigitsAfterCommaForStorage = XmlHelper.ReadIntAttribute(reader, DigitsAfterCommaForStorageAttribute, false)
                        ?? Formatting.DigitsAfterCommaForStorage;
                    // Flags fall back to false, not to the current value, because WriteXml omits a
                    // flag that is false. A flag that was true before reading is therefore cleared
                    // when its attribute is absent.
                    Formatting.GroupDigits = XmlHelper.ReadBoolAttribute(reader, GroupDigitsAttribute, false) ?? false;
                    // There is no fallback: an absent attribute sets the property to null,
                    // matching WriteXml, which writes it only when it has a value.
                    Formatting.MaxNonZeroDigitsAfterComma = XmlHelper.ReadIntAttribute(reader, MaxNonZeroDigitsAfterCommaAttribute, false);
                    Formatting.RoundLargeValuesToInteger = XmlHelper.ReadBoolAttribute(reader, RoundLargeValuesToIntegerAttribute, false) ?? false;
                    Formatting.ShowPlusSign = XmlHelper.ReadBoolAttribute(reader, ShowPlusSignAttribute, false) ?? false;
                    Formatting.ShowTrailingZeros = XmlHelper.ReadBoolAttribute(reader, ShowTrailingZerosAttribute, false) ?? false;
                    Formatting.LargeValue = XmlHelper.ReadDoubleAttribute(reader, LargeValueAttribute, false)
                        ?? Formatting.LargeValue;
                    Formatting.EqualToZeroValue = XmlHelper.ReadDoubleAttribute(reader, EqualToZeroValueAttribute, false)
                        ?? Formatting.EqualToZeroValue;
                },
                null);
        }
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(
                writer,
                XmlTag,
                () =>
                    {
                        writer.WriteAttributeString(UnitIdAttribute, UnitId.ToString());
                        // Integers and doubles are written with the invariant culture so the text
                        // does not depend on the user's locale.
                        writer.WriteAttributeString(DigitsAfterCommaForDisplayAttribute, Formatting.DigitsAfterCommaForDisplay.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString(DigitsAfterCommaForStorageAttribute, Formatting.DigitsAfterCommaForStorage.ToString(CultureInfo.InvariantCulture));
                        // "True" is the same text bool.ToString gives. Leaving out false flags
                        // keeps the element short, and ReadXml reads their absence as false.
                        if (Formatting.GroupDigits)
                        {
                            writer.WriteAttributeString(GroupDigitsAttribute, "True");
                        }
                        // When this is null the attribute is not written, so a round trip brings
                        // the null back through the missing-attribute path in ReadXml.
                        if (Formatting.MaxNonZeroDigitsAfterComma != null)
                        {
                            writer.WriteAttributeString(MaxNonZeroDigitsAfterCommaAttribute, Formatting.MaxNonZeroDigitsAfterComma.Value.ToString(CultureInfo.InvariantCulture));
                        }
                        if (Formatting.RoundLargeValuesToInteger)
                        {
                            writer.WriteAttributeString(RoundLargeValuesToIntegerAttribute, "True");
                        }
                        if (Formatting.ShowPlusSign)
                        {
                            writer.WriteAttributeString(ShowPlusSignAttribute, "True");
                        }
                        if (Formatting.ShowTrailingZeros)
                        {
                            writer.WriteAttributeString(ShowTrailingZerosAttribute, "True");
                        }
                        // With the invariant culture the decimal separator is always a dot, for
                        // example 1000.5 is written as "1000.5" and not "1000,5" as it would be
                        // under a French culture.
                        writer.WriteAttributeString(LargeValueAttribute, Formatting.LargeValue.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString(EqualToZeroValueAttribute, Formatting.EqualToZeroValue.ToString(CultureInfo.InvariantCulture));
                    });
        }

        #region IXmlSerializable

        /// <summary>
        /// No schema is given; the XML format is defined only by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
