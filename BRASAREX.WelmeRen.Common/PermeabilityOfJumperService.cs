/*
 * Turns a JSON object of permeability entries into dictionary elements on the inherited XmlModel,
 * all within the constructor. Each property value becomes a JsonPermeabilityOfJumperModel, and a
 * numeric property name becomes its Id. The list is then narrowed to the selected category, and
 * each remaining entry's Value is added under its Name. The constructor must run these steps in
 * this order, because filtering needs the parsed models and elements need the prepared XmlModel.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class PermeabilityOfJumperService : DictionaryServiceBase
    {
        public static string ClassName => typeof(PermeabilityOfJumperService).FullName;

        public List<JsonPermeabilityOfJumperModel> FromJsonModels { get; set; } = new List<JsonPermeabilityOfJumperModel>();

        public PermeabilityOfJumperService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            // Text that is not a JSON object, including the literal null, makes JObject.Parse
            // throw, so construction fails.
            var jsonBinedFormulario = JObject.Parse(jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonPermeabilityOfJumperModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // A property whose value is JSON null deserializes to null and is skipped. A
                // non-numeric key keeps the entry but leaves its Id unset.
                if (tmpModel == null)
                    continue;
                if (int.TryParse(item.Key, out var jsonItemId))
                    tmpModel.Id = jsonItemId;
                FromJsonModels.Add(tmpModel);
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            // AddAllElements writes into the object that PrepareXmlDataForFilter returns, so this
            // assignment has to come before it.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            FromJsonModels = DictionaryCategoriesService.FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                // Invariant culture keeps '.' as the decimal separator, so 0.25 is stored as
                // "0.25" in every locale.
                var value = item.Value.ToString(CultureInfo.InvariantCulture);
                XmlModel.AddElement(new DictionaryElementDto
                {
                    Value = value,
                    DisplayName = item.Name,
                });
            }
        }
    }
}
