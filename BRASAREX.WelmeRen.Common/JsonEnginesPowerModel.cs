/*
 * Maps one engine power record from JSON. Name and the numeric value are plain properties, while
 * manufacturer and type are string dictionary-field wrappers. Id is excluded from JSON.
 */
namespace BRASAREX.WelmeRen.Common
{
    using Newtonsoft.Json;
    using System;

    [Serializable]
    public class JsonEnginesPowerModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("manufacturer")]
        public JsonDictionaryField<string> Manufacturer { get; set; }

        [JsonProperty("type")]
        public JsonDictionaryField<string> Type { get; set; }
    }
}
