/*
 * Builds the row models for an air-quantity spreadsheet from the mine section tree.
 * PrepareDataModel flattens the tree into ExcelInputData through SimpleFillSections, then fills
 * each row from its section's custom fields, and leaf sections also from their attached air
 * components. ProcessingExcelData writes each component's values into the row's CalculationData
 * cells. It branches on the component type id and on the Type label and flags already set on the
 * row, so a row's Type and Vmp must be set before its components are processed. Two helpers turn
 * stored codes into display text for cross-section types and electrode types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX;

namespace BRASAREX.AirRequirements
{
    public class ExcelAmountAirService
    {
        private List<IAirComponent> _components = new List<IAirComponent>();
        /// <summary>
        /// Rows accumulate here and the list is not cleared, so each call of PrepareDataModel
        /// appends the current sections after any rows already present.
        /// </summary>
        private List<AmountAirSectionModel> ExcelInputData { get; set; } = new List<AmountAirSectionModel>();

        /// <summary>
        /// Cross-sectional area used in place of a stored area whose magnitude is below 0.00001, so
        /// a zero area becomes 10.
        /// </summary>
        private readonly double _defaultCrossArea = 10;

        /// <summary>
        /// Returns the rows in tree order. Later lookups match rows by section id compared as
        /// strings and update the first matching row.
        /// </summary>
        public List<AmountAirSectionModel> PrepareDataModel()
        {
            var sections = IoC.MineSections.Sections.ToList();
            // Root sections whose type is the main fan unit; int.Parse throws if a root's type
            // field is null or not a number.
            var grantParentGvu = sections.Where(w =>
                    w.ParentId == null
                    && int.Parse(w.CustomFields["Air.MineSectionType"]) == (int)MineSectionTypes.MainFanUnit).ToList();

            var nonGrantParentSections = sections.Where(w =>
                    w.ParentId == null
                    && !grantParentGvu.Select(s => s.Id).Contains(w.Id)).ToList();

            // The main fan unit roots get no row themselves. Their children are appended after the
            // other roots and become column-0 rows. With roots A (a fan unit with children B and
            // C) and D, the rows come out as D, D's descendants, B, B's descendants, C, C's
            // descendants.
            var parentSections = grantParentGvu.Aggregate(new List<MineSection>(), (prev, current) => {
                prev.AddRange(current.ChildSections);
                return prev;
            });
            
            nonGrantParentSections.AddRange(parentSections);

            SimpleFillSections(nonGrantParentSections, 0);

            // Leaf sections, those with no children, take the component pass below. Every other
            // section only gets its minimum flow and, for a site, its two coefficients.
            var allSectionsChild = sections.Where(w => w.ChildSections.ToList().Count == 0).ToList();
            var juniorSectionsId = allSectionsChild
                .Select(s => s.Id)
                .ToList();

            foreach (var section in sections.Where(w => !juniorSectionsId.Contains(w.Id)))
            {
                // Sections without a row, such as the main fan unit roots, give null here and are
                // skipped.
                var sectionListParent = ExcelInputData.FirstOrDefault(f => f.Section.Id.ToString().Equals(section.Id.ToString()));

                if (sectionListParent != null)
                {
                    // The minimum flow is stored as text rounded to one decimal plus its unit,
                    // e.g. 12.345 becomes "12.3 м3/с", with the decimal separator taken from the
                    // current culture.
                    sectionListParent.Qmin = Math.Round(CommonUtils.GetDouble(section.CustomFields["Air.CachedMinQ"]), 1) + (" м3/с");
                    if (sectionListParent.Section.CustomFields["Air.MineSectionType"] is string type)
                        if (int.Parse(type) == ((int)MineSectionTypes.Site))
                        {
                            sectionListParent.Type = "УЧ";
                            sectionListParent.CalculationData.K285 = CommonUtils.GetDouble(section.CustomFields["AirQ.LeakageValue"]);
                            sectionListParent.CalculationData.K286 = CommonUtils.GetDouble(section.CustomFields["AirQ.CoefficientUnevennessValue"]);
                        }
                }
            }

            foreach (var section in allSectionsChild)
            {
                var sectionInExcel = ExcelInputData.FirstOrDefault(f => f.Section.Id.ToString().Equals(section.Id.ToString()));

                if (sectionInExcel != null)
				{
					if (sectionInExcel.Section.CustomFields["Air.MineSectionType"] is string type)
                    {
                        // Type has to be set here, before the components are processed, because
                        // the cross-area case in ProcessingExcelData picks its cells by this
                        // label. Section types not listed leave Type unset.
                        switch (int.Parse(type))
                        {
                            case ((int)MineSectionTypes.WorkArea):
                                sectionInExcel.Type = "РЗ";
								sectionInExcel.CalculationData.K275 = CommonUtils.GetDouble(section.CustomFields["Air.SafetyFactorValue"]);
								// A safety factor whose magnitude is below 0.00001 is replaced by
								// 1.2.
								sectionInExcel.CalculationData.K275 = Math.Abs(sectionInExcel.CalculationData.K275) < 0.00001 ? 1.2 : sectionInExcel.CalculationData.K275;
                                break;
                            case ((int)MineSectionTypes.Camera):
                                sectionInExcel.Type = "КСН";
                                break;
                            case ((int)MineSectionTypes.Panel):
                                sectionInExcel.Type = "П";
                                break;
                            case ((int)MineSectionTypes.Site):
                                sectionInExcel.Type = "УЧ";
                                sectionInExcel.CalculationData.K285 = CommonUtils.GetDouble(section.CustomFields["AirQ.LeakageValue"]);
                                sectionInExcel.CalculationData.K286 = CommonUtils.GetDouble(section.CustomFields["AirQ.CoefficientUnevennessValue"]);
                                break;
                        }

					    sectionInExcel.Qmin = Math.Round(CommonUtils.GetDouble(section.CustomFields["Air.CachedMinQ"]), 1) + (" м3/с");
					    var components = MineSectionProps.Components(section).ToList();
					    // Vmp is set from the whole component list before the loop, so the
					    // blasting case sees it wherever the duct component sits in the list.
					    sectionInExcel.Vmp = components.Any(item => item.TypeId.ToString().Equals("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281"));
					    foreach (var component in components)
					    {
						    ProcessingExcelData(component, sectionInExcel);
					    }
                    }
                }
            }
            
            return ExcelInputData;
        }

        /// <summary>
        /// Adds a row for each section and then, recursively, for its children, depth first.
        /// ColumnNum records the depth below the starting list as 0, 1, 2 and so on.
        /// </summary>
        private void SimpleFillSections(IList<MineSection> sections, int columnCount)
        {
            foreach (var section in sections)
            {
                ExcelInputData.Add(new AmountAirSectionModel()
                {
                    ParentId = section.ParentId,
                    Section = section,
                    ColumnNum = columnCount
                });
              
                var childSections = section.ChildSections.ToList();
                if (childSections.Count > 0)
                {
                    SimpleFillSections(childSections, columnCount + 1);
                }
            }
        }

        /// <summary>
        /// Copies one component's fields into the row's CalculationData according to its type id.
        /// Null components and other type ids change nothing. A later component of the same type
        /// overwrites earlier values, except K147, which counts.
        /// </summary>
        private void ProcessingExcelData(IAirComponent component, AmountAirSectionModel localSection)
        {
            if (component == null)
                return;
            switch (component.TypeId.ToString())
            {
                case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281":
                    var specTrb = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]);
                    // Duct type 0 gives "Гибкий" and any other value gives "Жесткий"; a null value
                    // converts to 0.
                    localSection.CalculationData.K188 = specTrb == 0 ? "Гибкий" : "Жесткий";
                    localSection.CalculationData.K189 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctL"]);
                    localSection.CalculationData.K190 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctD"]);
                    localSection.CalculationData.K191 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuct45Turns"]);
                    localSection.CalculationData.K192 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuct90Turns"]);
                    localSection.CalculationData.K202 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctSectionL"]);
                    break;

                case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc":
                    localSection.Methane = true;
                    // The gas emission is multiplied by 60, so 0.5 becomes 30.
                    localSection.CalculationData.K37 = CommonUtils.GetDouble(component.CustomFields["GasEmission"]) * 60;
                    localSection.CalculationData.K40 = CommonUtils.GetDouble(component.CustomFields["InitialGasC"]);
                    break;

                case "3695260c-acee-4a8c-acdb-00f8b97f876c":
                    localSection.Min = true;
                    // The section type label should already be set; a null Type, like types
                    // other than РЗ, УЧ and П, only gets the Min flag.
                    if (localSection.Type == "РЗ" || localSection.Type == "УЧ")
                    {
                        localSection.CalculationData.K158 = GetCrossSectionTypeName(component);
                        localSection.CalculationData.K160 = CommonUtils.GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K160 = Math.Abs(localSection.CalculationData.K160) < 0.00001
                            ? _defaultCrossArea
                            : localSection.CalculationData.K160;
                    }
                    if (localSection.Type == "П")
                    {
                        localSection.CalculationData.K221 = GetCrossSectionTypeName(component);
                        localSection.CalculationData.K223 = CommonUtils.GetDouble(component.CustomFields["CrossArea"]);
                        localSection.CalculationData.K223 = Math.Abs(localSection.CalculationData.K223) < 0.00001
                            ? _defaultCrossArea
                            : localSection.CalculationData.K223;
                    }
                    break;

                case "d1441065-dd42-4a15-936a-ec3370966c27":
                    localSection.Ice = true;
                    // Counts these components on the row, while the other cells keep the values of
                    // the last one processed.
                    localSection.CalculationData.K147++;
                    localSection.CalculationData.K94 = component.CustomFields["Description"];
                    localSection.CalculationData.K127 = CommonUtils.GetDouble(component.CustomFields["InitialO2C"]);
                    var definitionType = Convert.ToInt32(component.CustomFields["DefinitionType"]);
                    // Definition types other than the two below set no emission cells.
                    switch (definitionType)
                    {
                        case (int)DefinitionTypes.Design:
                            localSection.CalculationData.K111 = CommonUtils.GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K112 = CommonUtils.GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                        case (int)DefinitionTypes.Measurement:
                            localSection.CalculationData.K95 = CommonUtils.GetDouble(component.CustomFields["COSpecificEmission"]);
                            localSection.CalculationData.K96 = CommonUtils.GetDouble(component.CustomFields["NOxSpecificEmission"]);
                            break;
                    }
                    break;

                case "a5627299-1012-465e-946b-e1a5dfbb6741":
                    localSection.People = true;
                    localSection.CalculationData.K169 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]);
                    break;

                case "820a9ec1-74eb-452b-bb0e-13d432f3363e":
                    localSection.Vv = true;
                    localSection.CalculationData.K50 = GetCrossSectionTypeName(component); 
                    localSection.CalculationData.K51 = CommonUtils.GetDecimal(component.CustomFields["DuctLag"]);
                    if (component.CustomFields["BlastingType"] != null)
                        int.Parse(component.CustomFields["BlastingType"]);
					// Whether the section has the duct component decides which cells get the area,
					// length and explosive mass: K52, K63 and K65 with it, K76, K75 and K77
					// without it.
					if (localSection.Vmp)
					{
                        localSection.CalculationData.K52 = CommonUtils.GetDouble(component.CustomFields["CrossArea"]);
						localSection.CalculationData.K52 = Math.Abs(localSection.CalculationData.K52) < 0.00001
							? _defaultCrossArea
							: localSection.CalculationData.K52;
						localSection.CalculationData.K63 = CommonUtils.GetDouble(component.CustomFields["Length"]);
						localSection.CalculationData.K65 = CommonUtils.GetDouble(component.CustomFields["ExplosiveMass"]);
					}
					else if (!localSection.Vmp)
					{
                        localSection.CalculationData.K76 = CommonUtils.GetDouble(component.CustomFields["CrossArea"]);
						localSection.CalculationData.K76 = Math.Abs(localSection.CalculationData.K76) < 0.00001
							? _defaultCrossArea
							: localSection.CalculationData.K76;
                        localSection.CalculationData.K75 = CommonUtils.GetDouble(component.CustomFields["Length"]);
						localSection.CalculationData.K77 = CommonUtils.GetDouble(component.CustomFields["ExplosiveMass"]);
					}

                    break;

                case "69808e3d-00b4-4cb4-986a-6ac8c41f6f01":
                    localSection.Exchange = true;
                    var hasEngine = component.CustomFields["HasEngine"];
                    // Each flag is true only for the exact text "True". This also overwrites an
                    // Ice flag set by an earlier component.
                    localSection.Ice = hasEngine == "True" ? true : false;
                    var hasWelding = component.CustomFields["HasWelding"];
                    localSection.Welding = hasWelding == "True" ? true : false;
                    var hasBatteryCharging = component.CustomFields["HasBatteryCharging"];
                    localSection.Accumulators = hasBatteryCharging == "True" ? true : false;
                    localSection.CalculationData.K233 = CommonUtils.GetDouble(component.CustomFields["Volume"]);
                    // Engine, welding and battery cells are filled only for КСН rows; other rows
                    // keep just the flags and K233.
                    if (localSection.Type != null && localSection.Type == "КСН")
                    {
                        if (localSection.Ice)
                        {
                            double p_v = (CommonUtils.GetDouble(component.CustomFields["EnginePower"]));
                            // The engine power is multiplied by 1.3596, so 100 becomes 135.96.
                            localSection.CalculationData.K241 = Convert.ToDecimal(Convert.ToDouble(p_v) * 1.3596);
                            localSection.CalculationData.K242 = Convert.ToInt32(component.CustomFields["EngineCount"]);
                            localSection.CalculationData.K243 = Convert.ToInt32(component.CustomFields["DepartureCount"]);
                            // LocalPeriod is divided by 60 and ShiftDuration by 3600, so a shift
                            // of 28800 becomes 8.
                            localSection.CalculationData.K244 = CommonUtils.GetDouble(component.CustomFields["LocalPeriod"]) / 60;
                            localSection.CalculationData.K245 = CommonUtils.GetDouble(component.CustomFields["ShiftDuration"]) / 3600;
                        }

                        if (localSection.Welding)
                        {
                            var electrodeIndex = Convert.ToInt32(component.CustomFields["ElectrodeType"]);
                            localSection.CalculationData.K254 = GetElectrodeType(electrodeIndex);
                            localSection.CalculationData.K256 = CommonUtils.GetDouble(component.CustomFields["ElectrodeConsumption"]);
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
        /// Returns the display name of the component's cross-section type. A null or empty code is
        /// read as 0, and the ArchedRound type gives an empty string. A non-numeric code makes
        /// int.Parse throw.
        /// </summary>
        private string GetCrossSectionTypeName(IAirComponent component)
        {
            string crossSectionTypeRib = component.CustomFields["CrossAreaTypeRib"];
            var crossSectionTypeInt = string.IsNullOrEmpty(crossSectionTypeRib) ? 0 : int.Parse(crossSectionTypeRib);
            var crossSectionType = new CrossSectionTypeVM((CrossSectionTypes)(string.IsNullOrEmpty(crossSectionTypeRib) ? 0 : int.Parse(crossSectionTypeRib)));
            return crossSectionTypeInt != (int)CrossSectionTypes.ArchedRound ?
                    crossSectionType.DisplayName :
                    string.Empty;
        }

        /// <summary>
        /// Maps electrode codes 0 to 3 to their labels; any other code gives an empty string.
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
    }
}
