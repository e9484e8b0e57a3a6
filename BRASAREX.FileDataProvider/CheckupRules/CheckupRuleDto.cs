/*
 * Reads and writes one pending schema check rule as a "checkupRule" XML element that holds the
 * full type name of the rule in its "type" attribute.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider.CheckupRules
{
    /// <summary>
    /// Отложенное правило проверки схемы: "checkupRule" с полным именем типа правила.
    /// </summary>
    internal class CheckupRuleDto : DataTransferObject
    {
        public const string XmlTag = "checkupRule";

        public const string TypeAttribute = "type";

        public string CheckupRuleType { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // Only the attribute action is supplied; the null argument gives no handler for child
            // content, since the element has none.
            XmlHelper.ReadXmlTag(reader, () =>
            {
                CheckupRuleType = XmlHelper.ReadStringAttribute(reader, TypeAttribute, true);
            }, null);
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // ReadXml gets the type name back from this same attribute.
                writer.WriteAttributeString(TypeAttribute, CheckupRuleType);
            });
        }
    }
}
