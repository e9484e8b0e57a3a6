/*
 * Describes a fan template serialized by XmlSerializer as an element named ventilatorTemplate. The
 * Guid id, name, diameter and speed range are attributes, and the characteristics form a nested
 * array element.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("ventilatorTemplate")]
    public class XmlFansModel
    {
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("diameter")]
        public double Diameter { get; set; }

        [XmlAttribute("minSpeed")]
        public double MinSpeed { get; set; }

        [XmlAttribute("maxSpeed")]
        public double MaxSpeed { get; set; }

        /// <summary>
        /// This is written as a characteristics wrapper element that holds one child element per
        /// list item.
        /// </summary>
        [XmlArray("characteristics")]
        public List<XmlFansModelSpecifications> Characteristics { get; set; }
    }
}
