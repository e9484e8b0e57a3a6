/*
 * Converts a JSON object of material-density items into the shared XML response. The constructor
 * parses the text, turns each property into a model keyed by its numeric name, and then writes one
 * element per model holding the invariant-culture value and the item name. DictionaryKey is
 * assigned first because the XML step passes it to the category service that prepares XmlModel. No
 * category filter is applied.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public class MaterialDensityService : DictionaryServiceBase
    {
        public static string ClassName => typeof(MaterialDensityService).FullName;
        public List<JsonMaterialDensityModel> FromJsonModels { get; set; } = new List<JsonMaterialDensityModel>();

        public MaterialDensityService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            // Parsing must finish before ConvertObjectToXml, since AddAllElements reads the list
            // that ConvertJsonToObject fills.
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                var dictionaryItem = JsonConvert.DeserializeObject<JsonMaterialDensityModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
                // JSON null items come back as null and are skipped, so the list holds only real
                // models.
                if (dictionaryItem == null)
                {
                    continue;
                }

                // A non-numeric key leaves Id at its default.
                if (int.TryParse(key, out var keyOfDict))
                {
                    // For example, the key "12" gives Id 12.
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
            // FromJsonModels still holds every deserialized item here, because no filtering step
            // replaces it.
            foreach (var model in FromJsonModels)
            {
                // Invariant culture keeps the decimal separator a dot.
                var value = model.Value.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name});
            }
        }
    }
}
