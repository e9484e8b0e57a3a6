/*
 * Produces dictionary elements for fuels from a JSON object of entries. The constructor parses the
 * text and deserializes each property value into a JsonSpecificHeatCombustionFuelModel, setting
 * its Id when the property name is an integer. It then prepares the inherited XmlModel and adds
 * each fuel's NetCalorificValue as the element value, with its Name for display. Every non-null
 * entry is added, without category filtering.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class SpecificHeatCombustionFuelService : DictionaryServiceBase
    {
        public static string ClassName => typeof(SpecificHeatCombustionFuelService).FullName;

        public List<JsonSpecificHeatCombustionFuelModel> FromJsonModels { get; set; } = new List<JsonSpecificHeatCombustionFuelModel>();

        public SpecificHeatCombustionFuelService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            // A string that is not a JSON object, for example "null" or "[]", makes JObject.Parse
            // throw and aborts construction.
            var jsonBinedFormulario = JObject.Parse(jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonSpecificHeatCombustionFuelModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // A property whose value is JSON null yields no model and is skipped. An entry
                // under a key such as "x" is kept with its default Id.
                if (tmpModel == null)
                    continue;
                if (int.TryParse(item.Key, out var jsonItemId))
                    tmpModel.Id = jsonItemId;
                FromJsonModels.Add(tmpModel);
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            // AddAllElements appends to the model returned here, so the preparation step must come
            // first.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                // The element value is NetCalorificValue, not a field named Value. Invariant
                // formatting writes 42.5 as "42.5".
                var value = item.NetCalorificValue.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto
                {
                    Value = value,
                    DisplayName = item.Name,
                });
            }
        }
    }
}
