/*
 * Holds one dictionary category filter read from JSON. Each JSON-mapped property is a
 * JsonDictionaryField, which can carry a JSON field name and a class property name along with its
 * value. Values is marked JsonIgnore, so serialization neither reads nor writes it.
 */
namespace BRASAREX.WelmeRen.Common
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class DictionaryCategories
    {
        [JsonProperty("id_dictionary")]
        public JsonDictionaryField<string> IdDictionary { get; set; }

        [JsonProperty("filter_name")]
        public JsonDictionaryField<string> FilterName { get; set; }

        [JsonProperty("field_name")]
        public JsonDictionaryField<string> FieldName { get; set; }

        [JsonProperty("id_field")]
        public JsonDictionaryField<string> IdField { get; set; }

        /// <summary>
        /// The JSON key filter_state binds to a property with a different name, IsEnabled, and
        /// holds a bool rather than a string.
        /// </summary>
        [JsonProperty("filter_state")]
        public JsonDictionaryField<bool> IsEnabled { get; set; }

        [JsonProperty("guid_filter")]
        public JsonDictionaryField<string> GuidFilter { get; set; }

        [JsonIgnore]
        public List<DictionaryCategoriesValues> Values { get; set; }
    }
}
