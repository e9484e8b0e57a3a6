/*
 * Builds pump dictionary elements whose values are serialized pump templates, all within the
 * constructor. The JSON text is normalized, parsed into JsonPumpsModel entries keyed by numeric
 * Id, and filtered to the selected category. Each remaining entry then gets a fresh XmlPumpsModel
 * holding its name, its maximum speed and up to three characteristic points. Points are read from
 * rows of string pairs: each flow value is divided by 3600 and each pressure is passed through
 * Conversions.FromPascalToMmWaterColumn. The serialized template becomes the element value.
 */
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class PumpsService : DictionaryServiceBase
    {
        public static string ClassName => typeof(PumpsService).FullName;

        public List<JsonPumpsModel> FromJsonModels { get; set; } = new List<JsonPumpsModel>();

        public PumpsService(string jsonString, string dictKey, Guid? selectedCategoryId)
        {
            // The literal text "null" is mapped to "", because JObject.Parse would throw on it. A
            // null argument also stays empty and is handled below.
            _jsonString = jsonString == "null" ? "" : jsonString;
            DictionaryKey = dictKey;

            // Parsing uses the normalized _jsonString; an empty value gives no elements.
            var jsonBinedFormulario = string.IsNullOrEmpty(_jsonString) ? new JObject() : JObject.Parse(_jsonString);
            ConvertJsonToObject(jsonBinedFormulario);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var item in jSonData)
            {
                var tmpModel = JsonConvert.DeserializeObject<JsonPumpsModel>(item.Value.ToString(), new JsonSerializerSettings
                {
                    ContractResolver = new CustomJsonDictionaryContractResolver()
                });
                // The null checks cover entries whose JSON value deserializes to null; such an
                // entry is not added to the list.
                if (int.TryParse(item.Key, out var jsonItemId))
                    if (tmpModel != null)
                        tmpModel.Id = jsonItemId;

                if (tmpModel != null)
                    FromJsonModels.Add(tmpModel);
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            // XmlModel is reassigned before filtering and adding, so elements go to the prepared
            // model.
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            FromJsonModels = DictionaryCategoriesService.FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }

        private void AddAllElements()
        {
            foreach (var item in FromJsonModels)
            {
                // A new Guid is made for every entry on every construction, so template Ids are
                // not stable between runs. A null MaximumSpeed becomes 0, and MinSpeed is always
                // 0.
                item.PumpTemplate = new XmlPumpsModel
                {
                    Id = Guid.NewGuid(),
                    Name = item.Name.Value,
                    MaxSpeed = item.MaximumSpeed ?? 0,
                    MinSpeed = 0
                };
                int index = 1;

                (double waterConsumpt, double waterPressure) perfomance;
                // This drops the first row and keeps every row after it; Count - 1 is exactly the
                // remainder. For an empty list, Take(-1) yields nothing and no point is set.
                var pumpPerfomance = item.PumpCharacteristic.Skip(1).Take(item.PumpCharacteristic.Count - 1).ToList();
                // Only the first three kept rows fill Q1/P1 to Q3/P3, and further rows are read
                // but ignored. With fewer than three rows, the unfilled pairs keep their
                // XmlPumpsModel defaults. Each row needs at least two entries, flow then pressure.
                for (var perfInd = 0; perfInd < pumpPerfomance.Count; perfInd++)
                {
                    var characteristics = pumpPerfomance[perfInd];
                    if (index == 1)
                    {
                        perfomance = GetCharacteristics(characteristics[0], characteristics[1]);
                        item.PumpTemplate.Q1 = perfomance.waterConsumpt;
                        item.PumpTemplate.P1 = perfomance.waterPressure;
                    }
                    else if (index == 2)
                    {
                        perfomance = GetCharacteristics(characteristics[0], characteristics[1]);
                        item.PumpTemplate.Q2 = perfomance.waterConsumpt;
                        item.PumpTemplate.P2 = perfomance.waterPressure;
                    }
                    else if (index == 3)
                    {
                        perfomance = GetCharacteristics(characteristics[0], characteristics[1]);
                        item.PumpTemplate.Q3 = perfomance.waterConsumpt;
                        item.PumpTemplate.P3 = perfomance.waterPressure;
                    }
                    index++;
                }

                // The XML text returned by SerializeToXmlString is stored as the element's value,
                // and the JSON name is used as its display text.
                var value = SerializeToXmlString(item.PumpTemplate);
                XmlModel.AddElement(new DictionaryElementDto
                {
                    Value = value,
                    DisplayName = item.Name.Value,
                });
            }
        }

        /// <summary>
        /// Converts one curve point. A value that does not parse stays 0, and parsing uses the
        /// invariant culture.
        /// </summary>
        private (double waterConsumpt, double waterPressure) GetCharacteristics(string waterConsumption, string waterPressure)
        {
            (double waterConsumpt, double waterPressure) charact = (0, 0);
            if (double.TryParse(waterConsumption, CultureInfo.InvariantCulture, out var waterConsumpt))
                charact.waterConsumpt = waterConsumpt / 3600;
            if (double.TryParse(waterPressure, CultureInfo.InvariantCulture, out var waterPressur))
                charact.waterPressure = Conversions.FromPascalToMmWaterColumn(waterPressur);
            return charact;
        }
    }
}
