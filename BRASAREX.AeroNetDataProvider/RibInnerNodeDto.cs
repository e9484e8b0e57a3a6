/*
 * Holds one intermediate point of a rib, read from an aero_net XML file: the owning rib's id and
 * plane coordinates. ReadXml fills the properties from child elements in any order. A missing
 * element leaves its property at 0, and unknown elements are passed to ReadXmlTag with no action
 * so reading continues.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class RibInnerNodeDto : DataTransferObject
    {
        public const string XmlNode = "IntermediateNodes";

        public const string RibIdXmlNode = "ribID";

        public const string XXmlNode = "x";

        public const string YXmlNode = "y";

        /// <summary>
        /// Refers to a RibDto.Id by value; ReadXml does not check that such a rib exists.
        /// </summary>
        public int RibId { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // The loop stops at the element's end tag, and a repeated child overwrites the
                // earlier value.
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case RibIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => RibId = reader.ReadContentAsInt());
                            break;
                        case XXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => X = reader.ReadContentAsDouble());
                            break;
                        case YXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => Y = reader.ReadContentAsDouble());
                            break;
                        default:
                            XmlHelper.ReadXmlTag(reader, null, null);
                            break;
                    }
                }
            });
        }
    }
}
