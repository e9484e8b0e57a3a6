/*
 * Builds the annual air-quantity calculation report as an Excel workbook. Generate first rebuilds
 * ExcelInputData by walking every mine section in IoC.MineSections depth-first, adding one
 * AmountAirSectionModel per section with its nesting depth. Each leaf section then gets a type
 * code from its custom fields, and each of its air components is matched by type GUID to fill
 * flags and numeric inputs. The list is handed to CalculationAmountAir together with a template
 * workbook from the application folder. ExcelInputData is the state shared between the preparation
 * methods, and each Generate call replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

using System.Globalization;
using System.IO;


namespace BRASAREX
{
    /// <summary>
    /// Report entry that exposes its display name, file filter and ordering, and produces the
    /// workbook from all mine sections rather than from the section passed in.
    /// </summary>
    public class MineSectionAmountAirReport : IMineSectionReport
    {
        /// <summary>
        /// Picks the English or Russian title from the global IoC.LanguageIsEnglish setting each
        /// time it is read.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "The annual calculation of the amount of air" : "Годовой расчет количества воздуха"; }
        }

        public double OrderIndex
        {
            get { return 15; }
        }

        public string FileFilter
        {
            get { return IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx"; }
        }

        #region CanBeConfigured

        public bool CanBeConfigured
        {
            get
            {
                return false;
            }
        }

        public void Configure()
        {
        }

        #endregion

        /// <summary>
        /// The section argument is not read: the answer depends only on the globally selected
        /// calculation method, whose string form must equal one of the GUID strings in
        /// MethodsCalculatingAmountAir.
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            // The comparison is an exact, case-sensitive string match, so the method's ToString
            // output must use the same lowercase hyphenated form as the list.
            var method = IoC.MethodCalculatingAmountAir.ToString();
            return MethodsCalculatingAmountAir.Contains(method);
        }

        public bool UseWaitingForm
        {
            get { return true; }
        }

        /// <summary>
        /// Pairs each component type GUID that ProcessingExcelData switches on with a Russian
        /// label; built once in Init.
        /// </summary>
        private List<AmountAirComponentType> ComponentTypesMap { get; set; }
        /// <summary>
        /// Cross-section types taken from ExcelRibTypeService.Default and sorted by name when the
        /// report is constructed, so later changes in the service are not seen by this instance.
        /// </summary>
        private List<ExcelCrossSectionType> CrossSectionTypes { get; set; }
        /// <summary>
        /// Rib types taken from the same service and sorted by name at construction, like
        /// CrossSectionTypes.
        /// </summary>
        private List<ExcelRibType> RibTypes { get; set; }
        /// <summary>
        /// Holds one model per section in depth-first order; PrepareExcelData replaces it on every
        /// Generate, so models never pile up across runs.
        /// </summary>
        private List<AmountAirSectionModel> ExcelInputData { get; set; } = new List<AmountAirSectionModel>();
        /// <summary>
        /// GUID strings of the calculation methods for which IsApplicable returns true.
        /// </summary>
        private List<string> MethodsCalculatingAmountAir { get; set; }

        /// <summary>
        /// Fills the lookup lists once, so every later call works on the same snapshot.
        /// </summary>
        public MineSectionAmountAirReport()
        {
            Init();
        }

        /// <summary>
        /// Populates the fixed lookup tables and the cross-section and rib type snapshots; must run
        /// before any lookup helper is used.
        /// </summary>
        private void Init()
        {
            // The GUIDs here are the same literals used as case labels in both ProcessingExcelData
            // overloads; changing one without the others breaks the match.
            ComponentTypesMap = new List<AmountAirComponentType>
                                    {
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("df8f6c33-6ab0-40cd-b760-6e1dca1516cc"),
                                                TypeName = "Выделение метана"
                                            },
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("69808e3d-00b4-4cb4-986a-6ac8c41f6f01"),
                                                TypeName = "Технологическая камера"
                                            },
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("3695260c-acee-4a8c-acdb-00f8b97f876c"),
                                                TypeName = "Минимальная скорость воздуха"
                                            },
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("d1441065-dd42-4a15-936a-ec3370966c27"),
                                                TypeName = "Двигатель внутреннего сгорания"
                                            },
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("a5627299-1012-465e-946b-e1a5dfbb6741"),
                                                TypeName = "Люди"
                                            },
                                        new AmountAirComponentType
                                            {
                                                TypeId = new Guid("820a9ec1-74eb-452b-bb0e-13d432f3363e"),
                                                TypeName = "Взрывные работы"
                                            },
                                        new AmountAirComponentType()
                                            {
                                                 TypeId = new Guid("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281"),
                                                 TypeName = "Вентилятор местного проветривания, временный"
                                            }
                                    };

            MethodsCalculatingAmountAir = new List<string>()
            {
                "315fc24e-54d2-4e54-b90d-202d4b8b83b1",
                "9c502b34-f5e3-409c-b035-4d188b5b00e6",
                "f402c934-7fab-41b6-b87f-a62f9423045b",
                "3586f7a8-a2d9-4341-8d20-b362e84225b1",
                "172bd6c3-9d4c-4394-89d9-5e41f55f109b"
            };

            // Sorting by name gives a stable order independent of how the service enumerates its
            // types.
            CrossSectionTypes = ExcelRibTypeService.Default.CrossSectionTypes.OrderBy(t => t.Name).ToList();
            RibTypes = ExcelRibTypeService.Default.RibTypes.OrderBy(t => t.Name).ToList();
        }

        /// <summary>
        /// Always rebuilds the data from every section, writes the workbook to fileName and returns
        /// true once ExportToExcel returns; any exception from parsing or export propagates to the
        /// caller instead of producing false.
        /// </summary>
        public bool Generate(string fileName, MineSection section = null)
        {
            // Must come before constructing CalculationAmountAir, which receives the
            // ExcelInputData list as it stands at that moment.
            PrepareExcelData();
            // The template path is resolved against the application base directory, so the
            // Templates\Excel folder has to ship next to the executable.
            var calculationAmountAir = new CalculationAmountAir(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    @"Templates\Excel\calculation amount air.xlsx"), fileName, ExcelInputData);

            calculationAmountAir.ExportToExcel();

            return true;
        }

        /// <summary>
        /// Resets ExcelInputData and fills it again, keeping repeated Generate calls independent of
        /// one another.
        /// </summary>
        private void PrepareExcelData()
        {
            ExcelInputData = new List<AmountAirSectionModel>();
            PrepareSectionData();
        }

        /// <summary>
        /// Two passes: first every section reachable from a root is added in depth-first order,
        /// then only leaf sections get their type and component data, so parent sections stay with
        /// default values.
        /// </summary>
        private void PrepareSectionData()
        {
            // Materialized once so that the leaf loop and the parent lookup below search the same
            // snapshot.
            List<MineSection> sections = IoC.MineSections.Sections.ToList();
            // Roots are sections with no ParentId; a section whose parent chain never reaches such
            // a root is not added and is skipped later because no model is found for it.
            List<MineSection> firstLevel = sections.Where(w => w.ParentId == null).ToList();

            SimpleFillSections(firstLevel, 0);

            // A leaf is a section with no child sections; only these receive type codes and
            // component values.
            foreach (MineSection section in sections.Where(w => w.ChildSections.ToList().Count == 0))
            {
                // Ids are compared through their string forms; a leaf with no model from the first
                // pass yields null and is skipped.
                var localSection = ExcelInputData.FirstOrDefault(f => f.Section.Id.ToString().Equals(section.Id.ToString()));
                if (localSection != null)
                {
                    // The section type is read from the model's own Section, which is the same
                    // object as the leaf being processed; a missing value skips both the type and
                    // all components of that section.
                    var type = localSection.Section.CustomFields["Air.MineSectionType"];
                    if (type != null)
                    {
                        // int.Parse throws on a non-numeric value, stopping the whole report.
                        var typeInt = int.Parse(type);
                        switch (typeInt)
                        {
                            // Code 1 sets the type РЗ and also pulls leakage and variation values
                            // from the parent section; codes other than 1, 2 and 9 leave Type
                            // null.
                            case 1:
                                localSection.Type = "РЗ";
                                // GetDouble turns a missing or unparsable value into 0, so an
                                // absent AirQ.VariationK writes 0 rather than failing.
                                localSection.CalculationData.K275 = GetDouble(section.CustomFields["AirQ.VariationK"]);

                                // The parent is found through ParentId copied into the model; a
                                // root leaf has a null ParentId, matches nothing and leaves K285
                                // and K286 at 0.
                                var parant = sections.FirstOrDefault(f => f.Id.ToString().Equals(localSection.ParentId.ToString()));
                                if (parant != null)
                                {
                                    localSection.CalculationData.K285 = GetDouble(parant.CustomFields["AirQ.Leakage"]);
                                    localSection.CalculationData.K286 = GetDouble(parant.CustomFields["AirQ.VariationK"]);
                                }
                                break;
                            // Code 2 (КСН) is what later enables the engine, welding and battery
                            // inputs in the technological-chamber case, so Type must be set before
                            // components are processed.
                            case 2:
                                localSection.Type = "КСН"; 
                                break;
                            case 9:
                                localSection.Type = "П"; 
                                break;
                        }

                        

                        // Components are processed in the order the call returns them; later
                        // components overwrite single-value fields set by earlier ones.
                        foreach (var component in AirRequirementsMineSectionProps.Components(section))
                        {
                            // Vmp is set as components are met, so the blasting case sees it only
                            // when the fan component comes earlier in this list; with blasting
                            // first, its values go to the face-ventilation fields instead.
                            if (component.TypeId.ToString().Equals("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281"))
                            {
                                localSection.Vmp = true;
                            }
                            // Dispatches to the overload matching the component's static type.
                            ProcessingExcelData(component, localSection);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Copies the custom-field values of one air component into the section model, choosing the
        /// target fields by the component's type GUID; components with an unknown type change
        /// nothing.
        /// </summary>
        private void ProcessingExcelData(IExcelAirComponent component, AmountAirSectionModel localSection)
        {
            if (component == null)
            {
                return;
            }

            // The GUID is compared through its string form, which .NET writes in lowercase with
            // hyphens, matching the literal case labels.
            switch (component.TypeId.ToString())
            {
                case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281": //Вентилятор временный
                    // Convert.ToInt32 on a null string returns 0, so a missing duct type falls
                    // into the flexible branch; a non-numeric value throws.
                    var forceFanDuctType = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]);
                    
                    // Only 0 gives Гибкий; any other number, for example 1 or 2, gives Жесткий.
                    localSection.CalculationData.K188 = forceFanDuctType == 0 ? "Гибкий" : "Жесткий";
                    localSection.CalculationData.K189 = GetDouble(component.CustomFields["ForceFanDuctL"]);
                    //Диаметр вентиляционного трубопровода
                    localSection.CalculationData.K190 =  GetDouble(component.CustomFields["ForceFanDuctD"]);
                    localSection.CalculationData.K191 = GetDouble(component.CustomFields["ForceFanDuct45Turns"]);
                    localSection.CalculationData.K192 = GetDouble(component.CustomFields["ForceFanDuct90Turns"]);
                    localSection.CalculationData.K202 = GetDouble(component.CustomFields["ForceFanDuctSectionL"]);
                    break;
                case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc": //Выделение метана
                    localSection.Methane = true;
                    // The stored value is the emission multiplied by 60, for example 0.5 becomes
                    // 30.
                    localSection.CalculationData.K37 = GetDouble(component.CustomFields["GasEmission"]) * 60;
                    localSection.CalculationData.K40 = GetDouble(component.CustomFields["InitialGasC"]);
                    break;
                case "3695260c-acee-4a8c-acdb-00f8b97f876c": //Минимальная скорость
                    localSection.Min = true;
                    break;
                case "d1441065-dd42-4a15-936a-ec3370966c27": //ДВС
                    localSection.Ice = true;
                    // Incremented once per engine component, so a leaf with three engine
                    // components ends with 3, while K94 and K127 keep the values of the last one.
                    localSection.CalculationData.K147++;
                    localSection.CalculationData.K94 = component.CustomFields["Description"];
                    localSection.CalculationData.K127 = GetDouble(component.CustomFields["InitialO2C"]);

                    // Selects which pair of fields receives the CO and NOx emission values; any
                    // value other than 0 or 1 writes neither pair.
                    var definitionType = Convert.ToInt32(component.CustomFields["DefinitionType"]);
                    switch (definitionType)
                    {
                        case 0:
                            localSection.CalculationData.K111 = GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K112 = GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                        case 1: //мощности
                            localSection.CalculationData.K95 = GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K96 = GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                    }
                    break;
                case "a5627299-1012-465e-946b-e1a5dfbb6741": //Люди
                    localSection.People = true;
                    // A missing count converts to 0; a non-numeric value throws.
                    localSection.CalculationData.K169 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]);
                    break;
                case "820a9ec1-74eb-452b-bb0e-13d432f3363e":
                    localSection.Vv = true;

                    // The parse result is not stored; it only makes a non-numeric BlastingType
                    // throw FormatException, while a missing value is allowed here.
                    if (component.CustomFields["BlastingType"] != null)
                    {
                        int.Parse(component.CustomFields["BlastingType"]);
                    }

                    // Vmp selects which of two field triples receives the cross area, length and
                    // explosive mass, so the same component lands in K52, K63 and K65 or in K76,
                    // K75 and K77.
                    if (localSection.Vmp) //Вентиляция во время проходки
                    {
                        localSection.CalculationData.K52 = GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K63 = GetDouble(component.CustomFields["Length"]);
                        localSection.CalculationData.K65 = GetDouble(component.CustomFields["ExplosiveMass"]);
                    }
                    else //проветривание забоя 
                    {
                        localSection.CalculationData.K76 = GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K75 = GetDouble(component.CustomFields["Length"]);
                        localSection.CalculationData.K77 = GetDouble(component.CustomFields["ExplosiveMass"]);
                    }

                    break;
                case "69808e3d-00b4-4cb4-986a-6ac8c41f6f01": //Технологическая камера
                    localSection.Exchange = true;
                    var hasEngine = component.CustomFields["HasEngine"];
                    // The three flags need the exact text True; any other text, including
                    // lowercase true or a missing value, gives false, and this also replaces an
                    // Ice value set earlier by an engine component.
                    localSection.Ice = hasEngine == "True";
                    var hasWelding = component.CustomFields["HasWelding"];
                    localSection.Welding = hasWelding == "True";
                    var hasBatteryCharging = component.CustomFields["HasBatteryCharging"];
                    localSection.Accumulators = hasBatteryCharging == "True";

                    // The volume is stored for every section, while the detailed inputs below are
                    // filled only when the section type is КСН.
                    localSection.CalculationData.K233 = GetDouble(component.CustomFields["Volume"]);
                    //Если это камера, то установим специфические значения для колонки выбора в расчетном листе
                    if (localSection.Type != null && localSection.Type == "КСН")
                    {
                        // Uses the Ice flag just set from HasEngine, so only the chamber's own
                        // engine setting decides whether these engine fields are filled.
                        if (localSection.Ice)
                        {
                            var enginePower = GetDouble(component.CustomFields["EnginePower"]);
                            // The power is scaled by 1.3596 and stored as a decimal, for example
                            // 100 becomes 135.96.
                            localSection.CalculationData.K241 = Convert.ToDecimal(Convert.ToDouble(enginePower) * 1.3596);
                            localSection.CalculationData.K242 = Convert.ToInt32(component.CustomFields["EngineCount"]);
                            localSection.CalculationData.K243 = Convert.ToInt32(component.CustomFields["DepartureCount"]);
                            // The period is divided by 60 and the shift duration below by 3600,
                            // for example 120 becomes 2 and 21600 becomes 6.
                            localSection.CalculationData.K244 = GetDouble(component.CustomFields["LocalPeriod"]) / 60;
                            localSection.CalculationData.K245 = GetDouble(component.CustomFields["ShiftDuration"]) / 3600;
                        }
                        if (localSection.Welding)
                        {
                            var electrodeType = Convert.ToInt32(component.CustomFields["ElectrodeType"]);
                            // The stored code becomes a label through GetElectrodeType, with
                            // unknown codes giving an empty string.
                            localSection.CalculationData.K254 = GetElectrodeType(electrodeType);
                            localSection.CalculationData.K256 = GetDouble(component.CustomFields["ElectrodeConsumption"]);
                        }

                        if (localSection.Accumulators)
                        {
                            // Battery count is read only when HasBatteryCharging is exactly True.
                            localSection.CalculationData.K264 = Convert.ToInt32(component.CustomFields["BatteryCount"]);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Same field mapping as the other overload, for rib items whose type GUID comes from their
        /// template through GetComponentType instead of a TypeId property.
        /// </summary>
        private void ProcessingExcelData(IRibItem component, AmountAirSectionModel localSection)
        {
            if (component == null)
            {
                return;
            }

            // An item without a type on its template yields Guid.Empty, which matches no case and
            // leaves the model unchanged.
            switch (GetComponentType(component).ToString())
            {
                case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281": //Вентилятор временный
                    var forceFanDuctType = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]);
                    
                    localSection.CalculationData.K188 = forceFanDuctType == 0 ? "Гибкий" : "Жесткий";
                    localSection.CalculationData.K189 = GetDouble(component.CustomFields["ForceFanDuctL"]);
                    //Диаметр вентиляционного трубопровода
                    localSection.CalculationData.K190 =  GetDouble(component.CustomFields["ForceFanDuctD"]);
                    localSection.CalculationData.K191 = GetDouble(component.CustomFields["ForceFanDuct45Turns"]);
                    localSection.CalculationData.K192 = GetDouble(component.CustomFields["ForceFanDuct90Turns"]);
                    localSection.CalculationData.K202 = GetDouble(component.CustomFields["ForceFanDuctSectionL"]);
                    break;
                case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc": //Выделение метана
                    localSection.Methane = true;
                    localSection.CalculationData.K37 = GetDouble(component.CustomFields["GasEmission"]) * 60;
                    localSection.CalculationData.K40 = GetDouble(component.CustomFields["InitialGasC"]);
                    break;
                case "3695260c-acee-4a8c-acdb-00f8b97f876c": //Минимальная скорость
                    localSection.Min = true;
                    break;
                case "d1441065-dd42-4a15-936a-ec3370966c27": //ДВС
                    localSection.Ice = true;
                    localSection.CalculationData.K147++;
                    localSection.CalculationData.K94 = component.CustomFields["Description"];
                    localSection.CalculationData.K127 = GetDouble(component.CustomFields["InitialO2C"]);

                    var definitionType = Convert.ToInt32(component.CustomFields["DefinitionType"]);
                    switch (definitionType)
                    {
                        case 0:
                            localSection.CalculationData.K111 = GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K112 = GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                        case 1: //мощности
                            localSection.CalculationData.K95 = GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K96 = GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                    }
                    break;
                case "a5627299-1012-465e-946b-e1a5dfbb6741": //Люди
                    localSection.People = true;
                    localSection.CalculationData.K169 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]);
                    break;
                case "820a9ec1-74eb-452b-bb0e-13d432f3363e":
                    localSection.Vv = true;

                    // Unlike the other overload there is no null check, so a missing BlastingType
                    // makes int.Parse throw ArgumentNullException and a non-numeric one throws
                    // FormatException.
                    int.Parse(component.CustomFields["BlastingType"]);

                    if (localSection.Vmp) //Вентиляция во время проходки
                    {
                        localSection.CalculationData.K52 = GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K63 = GetDouble(component.CustomFields["Length"]);
                        localSection.CalculationData.K65 = GetDouble(component.CustomFields["ExplosiveMass"]);
                    }
                    else //проветривание забоя 
                    {
                        localSection.CalculationData.K76 = GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K75 = GetDouble(component.CustomFields["Length"]);
                        localSection.CalculationData.K77 = GetDouble(component.CustomFields["ExplosiveMass"]);
                    }

                    break;
                case "69808e3d-00b4-4cb4-986a-6ac8c41f6f01": //Технологическая камера
                    localSection.Exchange = true;
                    var hasEngine = component.CustomFields["HasEngine"];
                    // Same exact True comparison as in the other overload, with the same overwrite
                    // of Ice.
                    localSection.Ice = hasEngine == "True";
                    var hasWelding = component.CustomFields["HasWelding"];
                    localSection.Welding = hasWelding == "True";
                    var hasBatteryCharging = component.CustomFields["HasBatteryCharging"];
                    localSection.Accumulators = hasBatteryCharging == "True";

                    localSection.CalculationData.K233 = GetDouble(component.CustomFields["Volume"]);
                    //Если это камера, то установим специфические значения для колонки выбора в расчетном листе
                    if (localSection.Type != null && localSection.Type == "КСН")
                    {
                        if (localSection.Ice)
                        {
                            var enginePower = GetDouble(component.CustomFields["EnginePower"]);
                            localSection.CalculationData.K241 = Convert.ToDecimal(Convert.ToDouble(enginePower) * 1.3596);
                            localSection.CalculationData.K242 = Convert.ToInt32(component.CustomFields["EngineCount"]);
                            localSection.CalculationData.K243 = Convert.ToInt32(component.CustomFields["DepartureCount"]);
                            localSection.CalculationData.K244 = GetDouble(component.CustomFields["LocalPeriod"]) / 60;
                            localSection.CalculationData.K245 = GetDouble(component.CustomFields["ShiftDuration"]) / 3600;
                        }
                        if (localSection.Welding)
                        {
                            var electrodeType = Convert.ToInt32(component.CustomFields["ElectrodeType"]);
                            localSection.CalculationData.K254 = GetElectrodeType(electrodeType);
                            localSection.CalculationData.K256 = GetDouble(component.CustomFields["ElectrodeConsumption"]);
                        }

                        if (localSection.Accumulators)
                        {
                            localSection.CalculationData.K264 = Convert.ToInt32(component.CustomFields["BatteryCount"]);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when at least one item's template has the fan property enabled; an empty
        /// sequence gives false.
        /// </summary>
        private bool CheckSectionOnVent(IEnumerable<IRibItem> list)
        {
            // OfType drops null entries before the template is read, and Any stops at the first
            // fan found.
            return list.OfType<IRibItem>().Select(component => component.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)).Any(result => result);
        }

        /// <summary>
        /// Normalizes a cross-section name: Прямоугольное 3/4, in any letter case, becomes
        /// Прямоугольное, other names pass through, and null or empty gives an empty string.
        /// </summary>
        private string GetCrossSectionType(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value.Equals("Прямоугольное 3/4", StringComparison.InvariantCultureIgnoreCase) ? "Прямоугольное" : value;
            }
            return string.Empty;
        }

        private string GetCrossSectionTypeName(string typeId)
        {
            // An unknown Id gives a null name through the null-conditional access, which
            // GetCrossSectionType turns into an empty string.
            return GetCrossSectionType(CrossSectionTypes.FirstOrDefault(f => f.Id.ToString().Equals(typeId))?.Name);
        }

        private string GetRibTypeName(string typeId)
        {
            // Unlike the cross-section lookup, an unknown Id returns null rather than an empty
            // string.
            return RibTypes.FirstOrDefault(f => f.Id.ToString().Equals(typeId))?.Name;
        }

        /// <summary>
        /// Parses a number written with either a dot or a comma as the decimal mark; null, empty
        /// and unparsable text all give 0, so missing inputs never stop the report.
        /// </summary>
        private double GetDouble(string value)
        {
            double result = 0;
            // Both marks are replaced with the current culture's separator before parsing with
            // that culture, for example 2,5 under a dot-separator culture becomes 2.5 and parses
            // to 2.5.
            var decimalSeparator = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;

            if (!double.TryParse(string.IsNullOrEmpty(value) ? string.Empty : value.Replace(".", decimalSeparator).Replace(",", decimalSeparator), out result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Turns a stored electrode code into the label written to the workbook; codes outside 0 to
        /// 3 give an empty string.
        /// </summary>
        private string GetElectrodeType(int index)
        {
            switch (index)
            {
                case 0:
                    return "Другой тип";
                case 1:
                    return "ЦМ-6";
                case 2:
                    return "ОЗН-300";
                case 3:
                    return "НР-70";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Adds each section and then, recursively, its children, giving a depth-first pre-order
        /// list where ColumnNum is the nesting depth: root A with child B and grandchild C yields A
        /// at 0, B at 1 and C at 2.
        /// </summary>
        private void SimpleFillSections(IList<MineSection> sections, int columnCount)
        {
            foreach (var section in sections)
            {
                // ParentId is copied into the model so that later lookups can find the parent
                // without walking the tree again.
                ExcelInputData.Add(new AmountAirSectionModel() { ParentId = section.ParentId, Section = section, ColumnNum = columnCount });

                var childSections = section.ChildSections.ToList();
                if (childSections.Count > 0)
                {
                    // Recursion depth equals the depth of the section tree.
                    SimpleFillSections(childSections, columnCount + 1);
                }
            }
        }

        /// <summary>
        /// Reads the air component type stored on the item's template, returning Guid.Empty when
        /// none is set; a stored value that is not a Guid makes the cast throw.
        /// </summary>
        private Guid GetComponentType(IRibItem item)
        {
            Guid? type = (Guid?)item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
            return type ?? Guid.Empty;
        }

        
    }

    /// <summary>
    /// Pairs a component type GUID with its display label, as used by ComponentTypesMap.
    /// </summary>
    public class AmountAirComponentType
    {
        public Guid TypeId { get; set; }
        public string TypeName { get; set; }
    }

    /// <summary>
    /// Per-section record collected for the workbook: the section itself, its depth-first position
    /// data, a type code and flags for the kinds of air requirements its components carry.
    /// </summary>
    public class AmountAirSectionModel
    {
        public MineSection Section { get; set; }
        public Guid? ParentId { get; set; }
        /// <summary>
        /// Nesting depth from SimpleFillSections, with 0 for root sections.
        /// </summary>
        public int ColumnNum { get; set; }
        public string CellHeaderName { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Set when the section has a temporary local ventilation fan component; it decides where
        /// blasting values are stored.
        /// </summary>
        public bool Vmp { get; set; }
        public bool Temperature { get; set; }
        public bool Min { get; set; }
        public bool Methane { get; set; }
        public bool People { get; set; }
        public bool Vv { get; set; }
        public bool Ice { get; set; }
        public bool Exchange { get; set; }
        public bool Welding { get; set; }
        public bool Accumulators { get; set; }

        /// <summary>
        /// Created with each model, so the component processing can write into it without a null
        /// check.
        /// </summary>
        public AmountAirSectionCalculationModel CalculationData { get; set; } = new AmountAirSectionCalculationModel();
    }

    /// <summary>
    /// Named numeric and text inputs collected per section and passed to CalculationAmountAir with
    /// the section model; values not written by the processing keep their defaults.
    /// </summary>
    public class AmountAirSectionCalculationModel
    {
        /// <summary>
        /// Starts at 10 rather than 0; nothing in this report changes it.
        /// </summary>
        public decimal K51 { get; set; } = 10;
        public double K37 { get; set; }
        public double K40 { get; set; }
        public string K50 { get; set; }
        public double K52 { get; set; }
        public double K63 { get; set; }
        public double K65 { get; set; }
        public double K75 { get; set; }
        public double K76 { get; set; }
        public double K77 { get; set; }
        public string K94 { get; set; }
        public double K95 { get; set; }
        public double K96 { get; set; }
        public double K111 { get; set; }
        public double K112 { get; set; }
        public double K127 { get; set; }
        /// <summary>
        /// Counts engine components of the section, one increment per component.
        /// </summary>
        public int K147 { get; set; }
        public string K158 { get; set; }
        public double K160 { get; set; }
        public int K169 { get; set; }
        public string K188 { get; set; }
        public double K189 { get; set; }
        public double K190 { get; set; }
        public double K191 { get; set; }
        public double K192 { get; set; }
        public double K202 { get; set; }
        public string K221 { get; set; }
        public double K223 { get; set; }
        public double K233 { get; set; }
        public decimal K241 { get; set; }
        public int K242 { get; set; }
        public int K243 { get; set; }
        public double K244 { get; set; }
        public double K245 { get; set; }
        public string K254 { get; set; }
        public double K256 { get; set; }
        public int K264 { get; set; }
        public double K275 { get; set; }
        public double K285 { get; set; }
        public double K286 { get; set; }

        public bool IsNotEmpty()
        {
            return false;
        }
    }
}
