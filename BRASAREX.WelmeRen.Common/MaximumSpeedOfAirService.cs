/*
 * Converts a JSON object of maximum-air-speed items into the shared XML response. The constructor
 * parses the text, deserializes each property into a model with an integer Id from its key, and
 * then runs the XML step. That step prepares XmlModel for DictionaryKey, narrows the models to the
 * selected category through the category service, and writes one element per remaining model,
 * using its Speed as the value and its name as the display name.
 */
using System.Collections.Generic;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public class MaximumSpeedOfAirService : DictionaryServiceBase
    {
        public static string ClassName => typeof(MaximumSpeedOfAirService).FullName;
        public List<JsonMaximumSpeedOfAirModel> FromJsonModels { get; set; } = new List<JsonMaximumSpeedOfAirModel>();

        public MaximumSpeedOfAirService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            // JObject.Parse throws on invalid text or a non-object root, so no instance is
            // produced in that case.
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                var dictionaryItem = JsonConvert.DeserializeObject<JsonMaximumSpeedOfAirModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
                // Items that deserialize to null, from a JSON null value, are dropped before Id
                // assignment.
                if (dictionaryItem == null)
                {
                    continue;
                }

                // A non-numeric key leaves Id at its default.
                if (int.TryParse(key, out var keyOfDict))
                {
                    // For example, the key "8" gives Id 8.
                    dictionaryItem.Id = keyOfDict;
                }

                FromJsonModels.Add(dictionaryItem);
            }
        }

        private void ConvertObjectToXml(System.Guid? selectedCategoryId)
        {
            // Preparation must precede filtering and output because it replaces XmlModel.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            // The filtered list replaces FromJsonModels, so AddAllElements sees only the items the
            // category service kept for selectedCategoryId.
            FromJsonModels = DictionaryCategoriesService
                .FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }
        
        private void AddAllElements()
        {
            // Only the models that survived filtering are emitted, in their list order.
            foreach (var model in FromJsonModels)
            {
                // Invariant culture keeps the decimal separator a dot in the emitted speed.
                var value = model.Speed.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name});
            }
        }
    }
}
