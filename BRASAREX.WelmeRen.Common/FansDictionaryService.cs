/*
 * Converts a JSON object of fan entries into JsonFansModel items, then turns each item into an
 * XmlFansModel that is serialized as the element value. The constructor parses, deserializes each
 * property with its key as Id, replaces XmlModel with the prepared result, filters by the selected
 * category and then builds the XML. AddAllElements drops the first row of each fan's
 * characteristic table and reads the remaining rows in groups of three. GetCharacteristicsByAngle
 * fills one XmlFansModelSpecifications per group: the first row supplies angle, reversal, speed
 * and efficiency, and each row supplies one discharge, pressure and wattage point. The finished
 * template is stored back on the model and serialized through SerializeToXmlString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Класс обеспечивает конвертацию json со справочником "Вентиляторы" в объект и далее в xml
    /// </summary>
    public class FansDictionaryService : DictionaryServiceBase
    {
        public static string ClassName => typeof(FansDictionaryService).FullName;
        public List<JsonFansModel> FromJsonModels { get; set; } = new List<JsonFansModel>();

        public FansDictionaryService(string jsonString, string dictKey, System.Guid? selectedCategoryId)
        {
            _jsonString = jsonString;
            DictionaryKey = dictKey;
            
            var jObject = JObject.Parse(jsonString);
            ConvertJsonToObject(jObject);
            ConvertObjectToXml(selectedCategoryId);
        }

        private void ConvertJsonToObject(JObject jSonData)
        {
            foreach (var (key, jToken) in jSonData)
            {
                // Each property value is deserialized alone with the custom contract resolver; a
                // key "3" gives Id 3, and a non-numeric key leaves Id at its default.
                var dictionaryItem = JsonConvert.DeserializeObject<JsonFansModel>(jToken.ToString(),
                    new JsonSerializerSettings { ContractResolver = new CustomJsonDictionaryContractResolver() });
                // A null item gets no Id and is not added to the list.
                if (int.TryParse(key, out var keyOfDict) && dictionaryItem != null)
                {
                    dictionaryItem.Id = keyOfDict;
                }

                if (dictionaryItem != null)
                {
                    FromJsonModels.Add(dictionaryItem);
                }
            }
        }

        private void ConvertObjectToXml(Guid? selectedCategoryId)
        {
            XmlModel = IoC.DictionaryCategoriesService.PrepareXmlDataForFilter(XmlModel, DictionaryKey);
            FromJsonModels = DictionaryCategoriesService
                .FilteringElements(FromJsonModels, selectedCategoryId, DictionaryKey);
            AddAllElements();
        }
        
        private void AddAllElements()
        {
            foreach (var model in FromJsonModels)
            {
                // Every fan gets a fresh random Id on each conversion. MinSpeed is always 0. A
                // null Diameter or MaximumSpeed gives 0; otherwise Diameter is divided by 1000.
                var fansModel = new XmlFansModel
                {
                    Id = Guid.NewGuid(),
                    Name = model.Name.Value,
                    Diameter = (model.Diameter / 1000) ?? 0,
                    MinSpeed = 0,
                    MaxSpeed = model.MaximumSpeed ?? 0,
                    Characteristics = new List<XmlFansModelSpecifications>(model.FanCharacteristic.Count),
                };
                
                // The template is kept on the model and characteristics are added through it, so
                // the serialized template includes them.
                model.VentilatorTemplate = fansModel;
                XmlFansModelSpecifications characterModel = null;

                var groupCount = 1;
                // The first row is skipped and all remaining rows are kept. An empty table gives
                // Take(-1), which yields nothing, so the fan is written with no characteristics.
                var ventilatorCharacteristics = model.FanCharacteristic.Skip(1)
                    .Take(model.FanCharacteristic.Count - 1)
                    .ToList();

                // groupCount cycles 1, 2, 3, 1. Row 1 of each group starts a new specification,
                // which is added after row 3 or after the last row. Example: 7 data rows form
                // groups (1,2,3), (4,5,6) and (7), giving three specifications, the last with only
                // first-row fields set.
                for (var j = 0; j < ventilatorCharacteristics.Count; j++)
                {
                    var characteristics = ventilatorCharacteristics[j];
                    if (groupCount == 1)
                    {
                        characterModel = new XmlFansModelSpecifications();
                    }

                    if (groupCount <= 3)
                    {
                        characterModel = GetCharacteristicsByAngle(groupCount, characteristics, characterModel);
                    }

                    if (groupCount == 3 || j == ventilatorCharacteristics.Count - 1)
                    {
                        model.VentilatorTemplate.Characteristics.Add(characterModel);
                    }

                    groupCount = groupCount >= 3 ? 1 : groupCount + 1;
                }

                // The template is serialized to compact XML with no declaration or namespace
                // attributes, and that string becomes the element value.
                var value = this.SerializeToXmlString(model.VentilatorTemplate);
                XmlModel.AddElement(new DictionaryElementDto { Value = value, DisplayName = model.Name.Value});
            }
        }
        
        /// <summary>
        /// Fills characterModel from one row according to the row's position in its group and
        /// returns the same instance. Cells that are not numbers leave their fields at the default.
        /// </summary>
        private XmlFansModelSpecifications GetCharacteristicsByAngle(int groupCount, 
            IReadOnlyList<string> characteristics, XmlFansModelSpecifications characterModel)
        {
            for (var i = 0; i < characteristics.Count; i++)
            {
                // A null cell stays null, so it gives IsReversed false in column 1 and fails the
                // number parse everywhere else.
                var value = characteristics[i]?.ToLower();

                // Column 1 of a group's first row is the reversal flag: "Да", "да", "YES" or "yes"
                // give true, and anything else gives false.
                if (i == 1 && groupCount == 1)
                {
                    characterModel.IsReversed = value == "да" || value == "yes";
                    continue;
                }

                // Parsing uses the invariant culture, whatever the machine locale.
                if (!double.TryParse(value, CultureInfo.InvariantCulture, out var characteristicsOfFanDbl))
                {
                    continue;
                }

                if (groupCount == 1)
                {
                    // Example first row "30","да","1450","12.5","2000","15","0.8" sets BladeAngle
                    // 30, IsReversed true, Speed 1450, Discharge1 12.5, Pressure1 from 2000
                    // through the pascal conversion, Wattage1 15 and Efficiency 0.8.
                    switch (i)
                    {
                        case 0:
                            characterModel.BladeAngle = characteristicsOfFanDbl;
                            break;
                        case 2:
                            characterModel.Speed = characteristicsOfFanDbl;
                            break;
                        case 3:
                            characterModel.Discharge1 = characteristicsOfFanDbl;
                            break;
                        case 4:
                            characterModel.Pressure1 = Conversions.FromPascalToMmWaterColumn(characteristicsOfFanDbl);
                            break;
                        case 5:
                            characterModel.Wattage1 = characteristicsOfFanDbl;
                            break;
                        case 6:
                            characterModel.Efficiency = characteristicsOfFanDbl;
                            break;
                    }

                    continue;
                }

                if (groupCount == 2)
                {
                    // Second and third rows use only columns 3 to 5, filling the second and third
                    // discharge, pressure and wattage points.
                    switch (i)
                    {
                        case 3:
                            characterModel.Discharge2 = characteristicsOfFanDbl;
                            break;
                        case 4:
                            characterModel.Pressure2 = Conversions.FromPascalToMmWaterColumn(characteristicsOfFanDbl);
                            break;
                        case 5:
                            characterModel.Wattage2 = characteristicsOfFanDbl;
                            break;
                    }

                    continue;
                }

                if (groupCount != 3)
                {
                    continue;
                }

                switch (i)
                {
                    case 3:
                        characterModel.Discharge3 = characteristicsOfFanDbl;
                        break;
                    case 4:
                        characterModel.Pressure3 = Conversions.FromPascalToMmWaterColumn(characteristicsOfFanDbl);
                        break;
                    case 5:
                        characterModel.Wattage3 = characteristicsOfFanDbl;
                        break;
                }
            }

            // Only a group's first row assigns an Id, so each specification gets exactly one fresh
            // Id.
            if (groupCount == 1)
            {
                characterModel.Id = Guid.NewGuid();
            }

            return characterModel;
        }
    }
}
