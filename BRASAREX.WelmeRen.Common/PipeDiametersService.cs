/*
 * Builds dictionary elements for pipe diameters from a JSON object whose property names are ids
 * and whose values are entry objects. The constructor parses the text, deserializes each entry
 * into a JsonPipeDiametersModel, prepares the inherited XmlModel and then adds one element per
 * entry. Every parsed entry is added, whatever the selected category, and each element has its
 * Diameter as the value and its Name as the display text.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System.Collections.Generic;
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Globalization;

    public class PipeDiametersService : DictionaryServiceBase
    {
        public static string ClassName => typeof(PipeDiametersService).FullName;

        public List<JsonPipeDiametersModel> FromJsonModels { get; set; } = new List<JsonPipeDiametersModel>();

        public PipeDiametersService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            // JObject.Parse throws on text that is not a JSON object, so a malformed or "null"
            // string stops construction.
            var jsonBinedFormulario = JObject.Parse(jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonPipeDiametersModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // An entry whose value is JSON null is skipped. An entry with a non-numeric key is
                // still added, but its Id keeps its default.
                if (tmpModel == null)
                    continue;
                if (int.TryParse(item.Key, out var jsonItemId))
                    tmpModel.Id = jsonItemId;
                FromJsonModels.Add(tmpModel);
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            // The returned object replaces XmlModel before any element is added, so every element
            // lands on the prepared model.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                // Invariant formatting writes 21.3 as "21.3" even where the current culture uses a
                // comma.
                var value = item.Diameter.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto
                {
                    Value = value,
                    DisplayName = item.Name,
                });
            }
        }
    }
}
