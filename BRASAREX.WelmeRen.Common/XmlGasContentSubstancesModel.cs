/*
 * Pairs a Guid, written as an XML id attribute, with an optional gas capacity.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    public class XmlGasContentSubstancesModel
    {
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// This property has a JSON attribute but no XML one, so XmlSerializer writes it as a child
        /// element under its property name.
        /// </summary>
        [JsonProperty("gas_capacity_explosive_substance")]
        public double? GasCapacityExplosiveSubstance { get; set; }
    }
}
