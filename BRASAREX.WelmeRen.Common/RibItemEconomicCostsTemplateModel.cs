/*
 * Wraps one RibItemEconomicCostsTemplate and serializes it as a single RibItemTemplate XML
 * element, with the code and both costs as attributes. The Code, CapitalCosts and OperatingCosts
 * properties read and write straight through to the wrapped instance that Data exposes, so a
 * change made through either path shows in both. The template service creates these models while
 * reading its document and calls WriteXml on each one when saving.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public class RibItemEconomicCostsTemplateModel : IXmlSerializable
    {
        public const string XmlTag = "RibItemTemplate";

        private const string CodeAttribute = "code";
        private const string CapitalCostsAttribute = "capitalCosts";
        private const string OperatingCostsAttribute = "operatingCosts";

        /// <summary>
        /// The instance is created once and never replaced, so a reference taken from Data stays
        /// tied to this model.
        /// </summary>
        private readonly RibItemEconomicCostsTemplate _data = new RibItemEconomicCostsTemplate();

        public RibItemEconomicCostsTemplate Data
        {
            get { return _data; }
        }

        public int Code
        {
            get { return _data.Code; }
            set { _data.Code = value; }
        }

        public double CapitalCosts
        {
            get { return _data.CapitalCosts; }
            set { _data.CapitalCosts = value; }
        }

        public double OperatingCosts
        {
            get { return _data.OperatingCosts; }
            set { _data.OperatingCosts = value; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlHelper.ReadXmlTag(reader, delegate
            {
                // A code that the helper returns as null is stored as 0.
                _data.Code = XmlHelper.ReadIntAttribute(reader, CodeAttribute) ?? 0;

                // A cost attribute that is absent or empty leaves the current value untouched, and
                // that value is 0 on a freshly created model.
                if (!String.IsNullOrEmpty(reader.GetAttribute(CapitalCostsAttribute)))
                    _data.CapitalCosts = XmlHelper.ReadDoubleAttribute(reader, CapitalCostsAttribute) ?? 0;

                if (!String.IsNullOrEmpty(reader.GetAttribute(OperatingCostsAttribute)))
                    _data.OperatingCosts = XmlHelper.ReadDoubleAttribute(reader, OperatingCostsAttribute) ?? 0;
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlTag, delegate
            {
                writer.WriteAttributeString(CodeAttribute, _data.Code.ToString());
                // Costs are written with the invariant culture, so the decimal separator is a
                // period whatever the locale, e.g. 1234.5 rather than 1234,5.
                writer.WriteAttributeString(CapitalCostsAttribute, _data.CapitalCosts.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OperatingCostsAttribute, _data.OperatingCosts.ToString(CultureInfo.InvariantCulture));
            });
        }
    }
}
