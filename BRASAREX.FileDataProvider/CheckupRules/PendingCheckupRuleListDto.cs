/*
 * Holds the list of pending schema check rules and stores it as a "checkupRules" element with one
 * "checkupRule" child per rule. ReadXml replaces the current list with the rules read from the
 * children, and WriteXml writes them in list order, so writing and then reading keeps both the
 * rules and their order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider.CheckupRules
{
    /// <summary>
    /// Список отложенных правил проверки схемы ("checkupRules").
    /// </summary>
    internal class PendingCheckupRuleListDto : DataTransferObject
    {
        public const string XmlTag = "checkupRules";

        readonly List<CheckupRuleDto> _checkupRules = new List<CheckupRuleDto>();

        public IEnumerable<CheckupRuleDto> CheckupRules => _checkupRules;

        public void AddRule(CheckupRuleDto rule)
        {
            if (rule == null) { throw new ArgumentNullException(nameof(rule)); }

            _checkupRules.Add(rule);
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // Clearing first makes a read replace the list instead of appending to rules already
            // held.
            _checkupRules.Clear();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // The loop relies on each rule's ReadXml moving the reader past its element. It
                // ends at the first node with another local name, such as the closing tag.
                while (reader.LocalName == CheckupRuleDto.XmlTag)
                {
                    var rule = new CheckupRuleDto();
                    rule.ReadXml(reader);
                    AddRule(rule);
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                foreach (var rule in _checkupRules)
                {
                    rule.WriteXml(writer);
                }
            });
        }
    }
}
