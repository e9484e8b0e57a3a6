/*
 * Describes a pump template serialized by XmlSerializer as an element named pumpTemplate. Every
 * value is an attribute: the Guid id, name, speed range and three Q and P number pairs.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("pumpTemplate")]
    public class XmlPumpsModel
    {
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// MaxSpeed is declared before MinSpeed, the reverse of XmlFansModel. This changes only the
        /// order in which the attributes are written.
        /// </summary>
        [XmlAttribute("maxSpeed")]
        public double MaxSpeed { get; set; }

        [XmlAttribute("minSpeed")]
        public double MinSpeed { get; set; }

        /// <summary>
        /// Q1 to Q3 and P1 to P3 are each stored as separate attributes, q1 to q3 and p1 to p3.
        /// </summary>
        [XmlAttribute("q1")]
        public double Q1 { get; set; }

        [XmlAttribute("q2")]
        public double Q2 { get; set; }

        [XmlAttribute("q3")]
        public double Q3 { get; set; }

        [XmlAttribute("p1")]
        public double P1 { get; set; }

        [XmlAttribute("p2")]
        public double P2 { get; set; }

        [XmlAttribute("p3")]
        public double P3 { get; set; }
    }
}
