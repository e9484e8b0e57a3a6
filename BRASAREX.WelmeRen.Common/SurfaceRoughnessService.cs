/*
 * Builds surface roughness elements, each holding a small XML fragment with its attributes, from a
 * JSON object of entries. The constructor parses the text and deserializes each property value
 * into a JsonSurfaceRoughnessModel, with an integer key as its Id. It then prepares the inherited
 * XmlModel and filters the entries by the selected category. Each remaining entry's Factor, Source
 * and ApplicationArea become the fragment's alpha, source and applicationArea attributes, and the
 * entry's Name is used as the display text.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class SurfaceRoughnessService : DictionaryServiceBase
    {
        public static string ClassName => typeof(SurfaceRoughnessService).FullName;

        public List<JsonSurfaceRoughnessModel> FromJsonModels { get; set; } = new List<JsonSurfaceRoughnessModel>();

        public SurfaceRoughnessService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            // JObject.Parse throws if the text is not a JSON object, such as "null" or malformed
            // input.
            var jsonBinedFormulario = JObject.Parse(jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonSurfaceRoughnessModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // A null-valued property is skipped. A key that is not an integer keeps the entry
                // with its default Id.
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
            // The filtered result replaces FromJsonModels, so only the selected category's entries
            // reach AddAllElements.
            FromJsonModels = DictionaryCategoriesService.FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                var alpha = item.Factor.ToString(CultureInfo.InvariantCulture);
                var source = item.Source.Value.ToString(CultureInfo.InvariantCulture);
                var applicationArea = item.ApplicationArea.ToString(CultureInfo.InvariantCulture);
                // For example, alpha "0.1", source "2" and applicationArea "3" give <surfaceType
                // alpha="0.1" source="2" applicationArea="3"/>. The parts are joined as strings,
                // and the invariant culture keeps '.' inside alpha.
                var value = "<surfaceType alpha=\"" + alpha + "\" source=\"" + source + "\" applicationArea=\"" + applicationArea + "\"/>";
                XmlModel.AddElement(new DictionaryElementDto
                {
                    Value = value,
                    DisplayName = item.Name,
                });
            }
        }
    }
}
