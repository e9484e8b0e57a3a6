/*
 * Converts a JSON object of engine volume entries into JsonEngineVolumeModel items and then into
 * dictionary elements. Each element holds the item's Value as invariant-culture text, with the
 * item's Name as display name. The constructor runs everything: it parses, deserializes each
 * property with its key as Id, replaces XmlModel with the prepared result and appends one element
 * per item. Invalid JSON makes the constructor throw.
 */
using System.Collections.Generic;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Класс обеспечивает конвертацию json со справочником "Объем двигателя" в объект и далее в xml
    /// </summary>
    public class EngineVolumeService : DictionaryServiceBase
    {
        public static string ClassName => typeof(EngineVolumeService).FullName;
        public List<JsonEngineVolumeModel> FromJsonModels { get; set; } = new List<JsonEngineVolumeModel>();

        public EngineVolumeService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        /// <summary>
        /// Properties are handled in document order, each deserialized alone with the custom
        /// contract resolver.
        /// </summary>
        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                var dictionaryItem = JsonConvert.DeserializeObject<JsonEngineVolumeModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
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
            // XmlModel is reassigned before AddAllElements appends to it. Every parsed item is
            // then written, because this method does no category filtering.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            AddAllElements();
        }
        
        private void AddAllElements()
        {
            foreach (var model in FromJsonModels)
            {
                // Invariant culture keeps the output independent of locale, so 1.6 is written
                // "1.6".
                var value = model.Value.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name});
            }
        }
    }
}
