/*
 * Maps one pump record from JSON with a numeric value, an optional maximum speed and a pump
 * characteristic given as nested string lists. PumpTemplate holds the matching XML pump template
 * and is excluded from JSON, as is Id.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    [Serializable]
    public class JsonPumpsModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public JsonDictionaryField<string> Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("maximum_speed")]
        public double? MaximumSpeed { get; set; }

        /// <summary>
        /// Each inner list is one row of string cells.
        /// </summary>
        [JsonProperty("pump_characteristic")]
        public List<List<string>> PumpCharacteristic { get; set; }

        [JsonIgnore]
        public XmlPumpsModel PumpTemplate { get; set; }
    }
}
