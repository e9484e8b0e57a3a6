/*
 * Maps one surface roughness record from JSON. Name and application area are plain strings, Source
 * is a wrapped dictionary field, and Id is not serialized.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public class JsonSurfaceRoughnessModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("source")]
        public JsonDictionaryField<string> Source { get; set; }

        /// <summary>
        /// The JSON key k_factor binds to the property Factor.
        /// </summary>
        [JsonProperty("k_factor")]
        public double Factor { get; set; }

        [JsonProperty("application_area")]
        public string ApplicationArea { get; set; }
    }
}
