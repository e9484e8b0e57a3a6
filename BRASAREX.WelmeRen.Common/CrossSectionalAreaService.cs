/*
 * Turns a JSON object of cross-sectional area entries into dictionary elements whose values are
 * small XML fragments. The constructor does all the work at once. It parses the text and
 * deserializes each property into a model, using the property key as Id. It then replaces XmlModel
 * with the prepared result, filters the models by the selected category and appends one element
 * per remaining model. Invalid JSON, or a root that is not an object, makes JObject.Parse throw
 * from the constructor.
 */
using System.Collections.Generic;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;
using NLog;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Класс обеспечивает конвертацию json со справочником "Площадь поперечного 
    /// сечения горной выработки" в объект и далее в xml
    /// </summary>
    public class CrossSectionalAreaService : DictionaryServiceBase
    {
        public static string ClassName => typeof(CrossSectionalAreaService).FullName;
        public List<JsonCrossSectionalAreaModel> FromJsonModels { get; set; } = new List<JsonCrossSectionalAreaModel>();

        public CrossSectionalAreaService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        
        /// <summary>
        /// Properties are read in document order, and each value is deserialized on its own with
        /// the custom contract resolver, so a null result skips only that entry.
        /// </summary>
        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                
                var dictionaryItem = JsonConvert.DeserializeObject<JsonCrossSectionalAreaModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
                if (dictionaryItem == null)
                {
                    continue;
                }

                // A key such as "12" sets Id to 12; a non-numeric key leaves Id at the model's
                // default.
                if (int.TryParse(key, out var keyOfDict))
                {
                    dictionaryItem.Id = keyOfDict;
                }

                FromJsonModels.Add(dictionaryItem);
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
                // Invariant culture keeps a decimal point whatever the machine locale, so a ratio
                // of 4.2 with areas 5 and 12 yields perimeterToAreaRatio="4.2" minArea="5"
                // maxArea="12".
                var perimeterToAreaRatio = model.PerimeterToArea.Value.ToString(CultureInfo.InvariantCulture);
                var minArea = model.MinimumArea.Value.ToString(CultureInfo.InvariantCulture);
                var maxArea = model.MaximumArea.Value.ToString(CultureInfo.InvariantCulture);
                                
                var value = $"<crossSectionType perimeterToAreaRatio=\"{perimeterToAreaRatio}\" minArea=\"{minArea}\" maxArea=\"{maxArea}\"/>";;
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name});
            }
        }
    }
}
