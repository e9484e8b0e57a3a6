/*
 * Maps one cross-sectional area record from JSON. Name and Area are plain values. Manufacturer,
 * type, the minimum and maximum area, and the area-to-perimeter ratio come as string
 * JsonDictionaryField wrappers. Id is skipped by JSON.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public class JsonCrossSectionalAreaModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("manufacturer")]
        public JsonDictionaryField<string> Manufacturer { get; set; }

        [JsonProperty("area")]
        public double Area { get; set; }

        [JsonProperty("object_type")]
        public JsonDictionaryField<string> Type { get; set; }

        /// <summary>
        /// The area limits are strings inside wrappers, unlike Area itself, which binds directly as
        /// a double.
        /// </summary>
        [JsonProperty("minimum_area")]
        public JsonDictionaryField<string> MinimumArea { get; set; }

        [JsonProperty("maximum_area")]
        public JsonDictionaryField<string> MaximumArea { get; set; }

        [JsonProperty("the_ratio_of_area_to_perimeter")]
        public JsonDictionaryField<string> PerimeterToArea { get; set; }
    }
}
