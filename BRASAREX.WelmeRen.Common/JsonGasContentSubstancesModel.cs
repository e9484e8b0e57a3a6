/*
 * Maps one gas content record from JSON: a wrapped name plus an explosive-substance gas capacity.
 * The capacity stays null when the key is absent.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public class JsonGasContentSubstancesModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public JsonDictionaryField<string> Name { get; set; }

        [JsonProperty("gas_capacity_explosive_substance")]
        public double? GasCapacityExplosiveSubstance { get; set; }
    }
}
