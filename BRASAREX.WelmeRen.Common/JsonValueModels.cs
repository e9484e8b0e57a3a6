namespace BRASAREX.WelmeRen.Common
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Engine volume entry. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonEngineVolumeModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Thermal conductivity of a material. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonThermalConductivityOfMaterialsModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Specific heat of a material. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonSpecificHeatOfMaterialsModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Net calorific value of a fuel. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonSpecificHeatCombustionFuelModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("net_calorific_value")]
        public double NetCalorificValue { get; set; }
    }

    /// <summary>
    /// Specific amount of NO in an engine's exhaust. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonSpecificAmountOfGasNOModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Specific amount of CO in an engine's exhaust. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonSpecificAmountOfGasCOModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Engine rotation frequency. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonRotationFrequencyEnginesModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Pipe wall thickness. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonPipeWallThicknessModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Pipe diameter. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonPipeDiametersModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("diameter")]
        public double Diameter { get; set; }
    }

    /// <summary>
    /// Air permeability of a bulkhead. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonPermeabilityOfJumperModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Maximum air speed in an airway. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonMaximumSpeedOfAirModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("speed")]
        public double Speed { get; set; }
    }

    /// <summary>
    /// Maximum dust level. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonMaximumDustLevelsModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }

    /// <summary>
    /// Density of a material. Id is the item's key in the handbook, not part of the item.
    /// </summary>
    [Serializable]
    public class JsonMaterialDensityModel
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }
    }
}
