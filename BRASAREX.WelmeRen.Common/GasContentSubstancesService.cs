/*
 * Turns a JSON object of gas-content dictionary items into the shared XML response. The
 * constructor stores the source, parses it, deserializes each property into a model list and then
 * writes one element per model. DictionaryKey must be set before the XML step, which hands it to
 * the category service to prepare XmlModel. No category filtering is applied, so every non-null
 * parsed item reaches the output, with the optional gas capacity as its value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;
using NLog;

namespace BRASAREX.WelmeRen.Common
{
    public class GasContentSubstancesService : DictionaryServiceBase
    {
        public static string ClassName => typeof(GasContentSubstancesService).FullName;
        public List<JsonGasContentSubstancesModel> FromJsonModels { get; set; } = new List<JsonGasContentSubstancesModel>();

        
        public GasContentSubstancesService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            // All work runs in the constructor, so a built instance already holds the filled
            // XmlModel; invalid JSON or a non-object root makes JObject.Parse throw and no
            // instance results.
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            // Properties are visited in document order, so elements come out in the order the JSON
            // lists them.
            foreach (var (key, jToken) in jSonData)
            {
                var dictionaryItem = JsonConvert.DeserializeObject<JsonGasContentSubstancesModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
                // A property whose value is JSON null deserializes to null and is dropped here,
                // before any Id is set.
                if (dictionaryItem == null)
                {
                    continue;
                }

                // A non-numeric key leaves Id at its default.
                if (int.TryParse(key, out var keyOfDict))
                {
                    dictionaryItem.Id = keyOfDict;
                }

                FromJsonModels.Add(dictionaryItem);
            }
        }

        private void ConvertObjectToXml(System.Guid? selectedCategoryId)
        {
            //тут фильтрация по категории не требуется
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            AddAllElements();
        }
        
        private void AddAllElements()
        {
            foreach (var model in FromJsonModels)
            {
                // An item without a gas capacity is emitted with an empty value rather than being
                // skipped.
                var value = string.Empty;
                if (model.GasCapacityExplosiveSubstance.HasValue)
                {
                    // No culture is passed, so the decimal separator follows the machine locale,
                    // unlike the other services.
                    value = model.GasCapacityExplosiveSubstance.Value.ToString();
                }
                // The display name is read through Name.Value, unlike the density and dust
                // services, which pass Name directly.
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name.Value});
            }
        }
    }
}
