/*
 * Converts a JSON object of dictionary entries into JsonEngineVolumeModel items and then into
 * dictionary elements. Each element's value is the invariant-culture text of the item's Value, and
 * its display name is the item's Name. The constructor runs the whole pipeline: it parses,
 * deserializes each property with its key as Id, replaces XmlModel with the prepared result,
 * filters by the selected category and appends one element per remaining item.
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
    public class DestructibilityOfJumperService : DictionaryServiceBase
    {
        public static string ClassName => typeof(DestructibilityOfJumperService).FullName;
        public List<JsonEngineVolumeModel> FromJsonModels { get; set; } = new List<JsonEngineVolumeModel>();

        public DestructibilityOfJumperService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        /// <summary>
        /// Each property value is deserialized separately with the custom contract resolver, in
        /// document order.
        /// </summary>
        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                var dictionaryItem = JsonConvert.DeserializeObject<JsonEngineVolumeModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });             
                // A null item gets no Id and is not added to the list.
                if (dictionaryItem != null && int.TryParse(key, out var keyOfDict))
                {
                    // A key "7" gives Id 7; a non-numeric key leaves Id at its default.
                    dictionaryItem.Id = keyOfDict;
                }

                if (dictionaryItem != null)
                {
                    FromJsonModels.Add(dictionaryItem);
                }
            }
        }
        
        private void ConvertObjectToXml(System.Guid? selectedCategoryId)
        {
            // XmlModel is reassigned here, so this has to happen before AddAllElements appends to
            // it.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            FromJsonModels = DictionaryCategoriesService
                .FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }
        
        private void AddAllElements()
        {
            foreach (var model in FromJsonModels)
            {
                // Invariant culture keeps a decimal point regardless of locale, so 2.5 is written
                // as "2.5" rather than "2,5".
                var value = model.Value.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name});
            }
        }
    }
}
