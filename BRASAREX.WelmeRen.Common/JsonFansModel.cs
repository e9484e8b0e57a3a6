/*
 * Maps one fan record from JSON. It has an optional diameter and maximum speed, and the fan
 * characteristic is a list of string rows. VentilatorTemplate links the matching XML fan template
 * and, like Id, is skipped by JSON.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    [Serializable]
    public class JsonFansModel
    { 
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public JsonDictionaryField<string> Name { get; set; }

        [JsonProperty("manufacturer")]
        public JsonDictionaryField<string> Manufacturer { get; set; }

        /// <summary>
        /// The JSON key is spelled diametr, and the attribute text must keep that spelling for the
        /// value to bind.
        /// </summary>
        [JsonProperty("diametr")]
        public double? Diameter { get; set; }

        [JsonProperty("maximum_speed")]
        public double? MaximumSpeed { get; set; }

        [JsonProperty("fun_type")]
        public JsonDictionaryField<string> FunType { get; set; }

        /// <summary>
        /// Each inner list is one row of string cells, so the values are not parsed as numbers
        /// here.
        /// </summary>
        [JsonProperty("fan_characteristic")]
        public List<List<string>> FanCharacteristic { get; set; }

        [JsonIgnore]
        public XmlFansModel VentilatorTemplate { get; set; }
    }
}
