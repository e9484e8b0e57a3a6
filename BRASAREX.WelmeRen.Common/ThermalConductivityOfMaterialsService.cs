/*
 * Converts a JSON object of material thermal conductivity entries into elements of the inherited
 * XmlModel. Each property value is deserialized into a JsonThermalConductivityOfMaterialsModel,
 * taking its Id from an integer property name. After XmlModel is prepared, the models are filtered
 * to the selected category, and each remaining entry is added with its Value as text and its Name
 * for display. All of this runs in the constructor, in that order.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class ThermalConductivityOfMaterialsService : DictionaryServiceBase
    {
        public static string ClassName => typeof(ThermalConductivityOfMaterialsService).FullName;

        public List<JsonThermalConductivityOfMaterialsModel> FromJsonModels { get; set; } = new List<JsonThermalConductivityOfMaterialsModel>();

        public ThermalConductivityOfMaterialsService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            // Construction fails if the text cannot be parsed as a JSON object, which includes the
            // literal "null".
            var jsonBinedFormulario = JObject.Parse(jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonThermalConductivityOfMaterialsModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // An entry whose value is JSON null is skipped. An entry whose key is not an
                // integer is kept with a default Id.
                if (tmpModel == null)
                    continue;
                if (int.TryParse(item.Key, out var jsonItemId))
                    tmpModel.Id = jsonItemId;
                FromJsonModels.Add(tmpModel);
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            // This must follow ConvertJsonToObject, which fills the list, and precede
            // AddAllElements. Afterwards, FromJsonModels exposes only the filtered entries.
            FromJsonModels = DictionaryCategoriesService.FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                // Invariant formatting stores 0.045 as "0.045" whatever the current culture.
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
