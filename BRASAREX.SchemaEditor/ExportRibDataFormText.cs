/*
 * Supplies English or Russian captions for the rib data export form. These cover its title and
 * labels for airway identity and geometry, aerodynamic resistance, calculated and measured air
 * flow, measuring-station readings, gas concentrations, water pipeline values, frostbite
 * indicators and overturning depression. Every caption is keyed by a fixed Guid field. TextIds
 * hands all 52 ids to the caller, and Text turns one id plus a language id into a string. Neither
 * member changes state, so they can be called in any order and any number of times.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    class ExportRibDataFormText : IUITextModule
    {
        /// <summary>
        /// Within this code, these Guids are used only in equality tests in Text. Changing a value
        /// detaches its caption from every caller that looks it up by the old value.
        /// </summary>
        public static readonly Guid TitleId = new Guid("f3166830-81cf-45f3-aa77-639658fca352");
        public static readonly Guid NameId = new Guid("344afa06-3b96-4b88-89c3-ee403d1dd116");
        public static readonly Guid NumberId = new Guid("18961784-f165-49ea-abf2-18fbd7d54ebd");
        /// <summary>
        /// The nodes-numbers caption is a separate id from the from-node and to-node captions that
        /// follow, and each of the three has its own branch in Text.
        /// </summary>
        public static readonly Guid NodesNumbersId = new Guid("e2ad698e-4fdd-42c9-bcc7-8985f8a89471");
        public static readonly Guid FromNodeId = new Guid("bcc92a60-f76e-4bbf-8c13-be952aa1f3cb");
        public static readonly Guid ToNodeId = new Guid("8c2f0ffa-882f-4212-969b-4a02e6fb5961");
        public static readonly Guid LengthId = new Guid("ff25e91c-0def-4f45-b1a5-2cb4beefad50");
        public static readonly Guid CrossSectionAreaId = new Guid("71fe6332-e5cf-48a5-b64f-0e5f34c3c717");
        public static readonly Guid OrificeAreaId = new Guid("aaa1fab8-38af-4225-8906-c922a95d17d1");
        public static readonly Guid KFactorId = new Guid("da91afe3-6947-4584-a033-c39f662b6a89");
        public static readonly Guid CalculatedQId = new Guid("efb61d9c-a935-4941-8fe3-cc6717ad5f74");
        public static readonly Guid MinLegalAirVelocityId = new Guid("fa052ec3-8acb-4176-876e-73905bb0c838");
        public static readonly Guid CalculatedAirVelocityId = new Guid("4e809532-1ea2-444a-8b8a-06cf82e36ea9");
        public static readonly Guid MaxLegalAirVelocityId = new Guid("7caa8af9-f67f-42ac-b1de-7f45e833a60c");
        /// <summary>
        /// Three resistance ids follow: the airway alone, its bulkheads and the total. Each gets a
        /// distinct caption, and nothing here computes or relates the values.
        /// </summary>
        public static readonly Guid RibResistanceId = new Guid("3be2d21e-7f06-4a8d-9469-a4692dc41b98");
        public static readonly Guid BulkheadResistanceId = new Guid("b10aa28c-ccca-4ba4-909a-bc7347ccc4ca");
        public static readonly Guid TotalResistanceId = new Guid("9494ca55-599e-4837-b947-802da2892615");
        /// <summary>
        /// These two pressure-drop ids label calculated values. The measured pressure drop has its
        /// own id a few lines further down.
        /// </summary>
        public static readonly Guid TotalCalculatedPressureDropId = new Guid("fa4ad123-fbd2-4bf3-a585-718476e10676");
        public static readonly Guid BulkheadCalculatedPressureDropId = new Guid("19ef2923-3fe2-4673-8365-82830a5f46df");
        public static readonly Guid QDeviationId = new Guid("8876cdb8-3c68-4827-bb02-6b04a0707c08");
        public static readonly Guid MeasuredPressureDropId = new Guid("e8800666-4dff-4152-8234-7ae23c419961");
        public static readonly Guid MeasuredQId = new Guid("11605147-2eff-4f3e-b491-84513d9e7318");
        public static readonly Guid AirTemperatureId = new Guid("e8542b11-914d-409e-8c78-929168fe4b06");
        public static readonly Guid GuaranteedQId = new Guid("38cfd68e-232d-4e0c-902b-30794d10740b");
        /// <summary>
        /// From the station number through SO2, fourteen ids label readings at a measuring station:
        /// number, flow rate, speed, sectional area, humidity and nine gas concentrations.
        /// </summary>
        public static readonly Guid StationNumberId = new Guid("48ea1c8b-2113-46d4-b84e-36478e71acad");
        public static readonly Guid FlowRateStationId = new Guid("e61668bc-6de0-4d36-bb24-ed8858f63dbc");
        public static readonly Guid SpeedStationId = new Guid("a4b16b11-1788-4f79-be58-22fbab90e32a");
        public static readonly Guid SectionalAreaStationId = new Guid("cae8ec42-e3d7-4064-9da4-3d66e3274f19");
        public static readonly Guid AirHumidityStationId = new Guid("46e52f1b-465d-4674-887b-756ae6e2cc4b");
        public static readonly Guid ConcentrationCh4StationId = new Guid("14d9c72f-b8e6-4d1d-9a3d-faffcc78c7bf");
        public static readonly Guid ConcentrationCoStationId = new Guid("65f038c9-8b24-424d-9881-8798ee3a2719");
        public static readonly Guid ConcentrationCo2StationId = new Guid("33faa77c-eec3-4924-af74-adae3c52bf76");
        public static readonly Guid ConcentrationH2sStationId = new Guid("5fbc64cd-4e80-4662-b113-f0d03b4f73f5");
        public static readonly Guid ConcentrationNoxStationId = new Guid("f38736ef-1139-444a-a290-bc670b05839d");
        public static readonly Guid ConcentrationNoStationId = new Guid("3b41ad3d-9c14-4fd8-814d-0a8bdf0c5d14");
        public static readonly Guid ConcentrationNo2StationId = new Guid("6f553a5a-02a4-4fcc-a657-a69b3fe76704");
        public static readonly Guid ConcentrationO2StationId = new Guid("6612e160-1336-4e69-a951-4b3b92d97300");
        public static readonly Guid ConcentrationSo2StationId = new Guid("835ee8da-a2d3-4f16-8a16-bb02a345f64b");
        public static readonly Guid AngleOfInclinationId = new Guid("77a6ffab-10cc-40dd-ac6a-ffd794e077dd");
        public static readonly Guid RibPerimeterId = new Guid("46032a58-d464-46a9-bf4d-3296734f37cc");
        /// <summary>
        /// Five ids from here to the diameter label water pipeline values: two pressure drops,
        /// water consumption, water velocity and pipe diameter.
        /// </summary>
        public static readonly Guid PipePressureNaturalId = new Guid("d34cfd1a-93dc-482e-a9c5-ebfa38a293e2");
        public static readonly Guid PipeDeltaPressureId = new Guid("7e14a650-83bc-4274-8a1a-fe8a099c1165");
        public static readonly Guid PipeWaterFlowId = new Guid("57e0384c-68bd-4cda-bd8b-380aed73fa51");
        public static readonly Guid PipeWaterVelocityId = new Guid("2e50356e-23b0-4519-9ba1-b1fd5396db3c");
        public static readonly Guid PipeDiametersId = new Guid("ddc7ed2e-a892-424c-8355-69c3c984c088");
        public static readonly Guid RibVolumeId = new Guid("2a2d86e0-8b7b-421d-a695-23b910a81106");
        /// <summary>
        /// The frostbite index and the frostbite risks are two separate captions with separate ids.
        /// </summary>
        public static readonly Guid FrostbiteIndexId = new Guid("4caa34e8-1298-47a3-a9e6-1d386fde435b");
        public static readonly Guid FrostbiteRisksId = new Guid("7e5447f4-043c-4eef-9925-ef5d0a7d46f7");
        /// <summary>
        /// These three concentrations carry no measuring-station wording. CH4 and CO therefore each
        /// have two ids: this plain one and the station one above.
        /// </summary>
        public static readonly Guid MethaneConcentrationId = new Guid("c2f97053-d5cd-45a7-a228-2a8b8c1b7338");
        public static readonly Guid CarbonMonoxideConcentrationId = new Guid("e0c59eb7-786c-4df7-a99f-9fa8fae8d787");
        public static readonly Guid HydrogenConcentrationId = new Guid("8af99abb-29b5-46b2-9051-163b5288bcd7");
        public static readonly Guid AirOverturningDepressionId = new Guid("003b9b88-3e27-4ddc-8205-08da2bbd7e88");

        /// <summary>
        /// An iterator property: each enumeration runs the yields again and produces the 52 ids in
        /// a fixed order. That order follows the field declarations, except that the NO and NO2
        /// station ids come after the rib perimeter id instead of after NOx. Code that takes
        /// captions in enumeration order gets exactly this sequence.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return NameId;
                yield return NumberId;
                yield return NodesNumbersId;
                yield return FromNodeId;
                yield return ToNodeId;
                yield return LengthId;
                yield return CrossSectionAreaId;
                yield return OrificeAreaId;
                yield return KFactorId;
                yield return CalculatedQId;
                yield return MinLegalAirVelocityId;
                yield return CalculatedAirVelocityId;
                yield return MaxLegalAirVelocityId;
                yield return RibResistanceId;
                yield return BulkheadResistanceId;
                yield return TotalResistanceId;
                yield return TotalCalculatedPressureDropId;
                yield return BulkheadCalculatedPressureDropId;
                yield return QDeviationId;
                yield return MeasuredPressureDropId;
                yield return MeasuredQId;
                yield return AirTemperatureId;
                yield return GuaranteedQId;
                yield return StationNumberId;
                yield return FlowRateStationId;
                yield return SpeedStationId;
                yield return SectionalAreaStationId;
                yield return AirHumidityStationId;
                yield return ConcentrationCh4StationId;
                yield return ConcentrationCoStationId;
                yield return ConcentrationCo2StationId;
                yield return ConcentrationH2sStationId;
                yield return ConcentrationNoxStationId;
                yield return ConcentrationO2StationId;
                yield return ConcentrationSo2StationId;
                yield return AngleOfInclinationId;
                yield return RibPerimeterId;
                // The NO and NO2 station ids are yielded here, after the rib perimeter id. In the
                // fields and in Text they sit between NOx and O2.
                yield return ConcentrationNoStationId;
                yield return ConcentrationNo2StationId;
                yield return PipePressureNaturalId;
                yield return PipeDeltaPressureId;
                yield return PipeWaterFlowId;
                yield return PipeWaterVelocityId;
                yield return PipeDiametersId;
                yield return RibVolumeId;
                yield return FrostbiteIndexId;
                yield return FrostbiteRisksId;
                yield return MethaneConcentrationId;
                yield return CarbonMonoxideConcentrationId;
                yield return HydrogenConcentrationId;
                yield return AirOverturningDepressionId;
            }
        }
        
        /// <summary>
        /// Text tests textId against the constants one after another and returns on the first
        /// match. A lookup therefore costs as many comparisons as its branch's position. For
        /// example, TitleId matches on the first test, while AirOverturningDepressionId, the 52nd
        /// and last branch, is reached only after 51 failed comparisons. All 52 Guids differ, so
        /// the branch order never changes a result.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English captions. Any other language id,
            // including one this code does not know, gets the Russian caption.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return isEnglish ? "Export Data" : "Экспорт параметров выработок";
            }

            if (textId == NameId)
            {
                return isEnglish ? "Name" : "Название";
            }

            // NodesNumbersId is tested before NumberId, unlike the field order. Each branch
            // returns at once, so this swap has no effect on any result.
            if (textId == NodesNumbersId)
            {
                return isEnglish ? "Nodes numbers" : "Номера вершин";
            }

            if (textId == NumberId)
            {
                return isEnglish ? "Number" : "Номер";
            }

            if (textId == FromNodeId)
            {
                return isEnglish ? "From node" : "Начальная вершина";
            }

            if (textId == ToNodeId)
            {
                return isEnglish ? "To node" : "Конечная вершина";
            }

            if (textId == LengthId)
            {
                return isEnglish ? "Length" : "Длина";
            }

            if (textId == CrossSectionAreaId)
            {
                return isEnglish ? "Cross-sectional area" : "Площадь поперечного сечения";
            }

            if (textId == OrificeAreaId)
            {
                return isEnglish ? "Cross-sectional area of the adjustable orifice" : "Площадь вентокна";
            }

            if (textId == KFactorId)
            {
                return isEnglish ? "Friction factor" : "Коэффициент шероховатости стенок";
            }

            if (textId == CalculatedQId)
            {
                return isEnglish ? "Calculated air quantity" : "Модельный расход воздуха";
            }

            // The minimum and maximum legal velocity captions sit on either side of the calculated
            // velocity caption, matching their declaration order.
            if (textId == MinLegalAirVelocityId)
            {
                return isEnglish ? "Min legal air velocity" : "Минимальная допустимая скорость воздуха";
            }

            if (textId == CalculatedAirVelocityId)
            {
                return isEnglish ? "Calculated air velocity" : "Модельная скорость воздуха";
            }

            if (textId == MaxLegalAirVelocityId)
            {
                return isEnglish ? "Max legal air velocity" : "Максимальная допустимая скорость воздуха";
            }

            // The resistance captions for the airway, its bulkheads and the total each return
            // distinct text in both languages.
            if (textId == RibResistanceId)
            {
                return isEnglish ? "Aerodynamic resistance of the airway" : "Аэродинамическое сопротивление";
            }

            if (textId == BulkheadResistanceId)
            {
                return isEnglish ? "Aerodynamic resistance of the bulkheads" : "Аэродинамическое сопротивление вентсооружений";
            }

            if (textId == TotalResistanceId)
            {
                return isEnglish ? "Total aerodynamic resistance" : "Полное аэродинамическое сопротивление";
            }

            if (textId == TotalCalculatedPressureDropId)
            {
                return isEnglish ? "Total calculated pressure drop" : "Модельное падение давления в выработке";
            }

            if (textId == BulkheadCalculatedPressureDropId)
            {
                return isEnglish ? "Calculated pressure drop on the bulkheads" : "Модельное падение давления в вентсооружениях";
            }

            if (textId == QDeviationId)
            {
                return isEnglish ? "Deviation of calculated air quantity" : "Отклонение модельного расхода";
            }

            // The measured pressure drop and measured air quantity captions are separate from the
            // calculated ones tested earlier in this method.
            if (textId == MeasuredPressureDropId)
            {
                return isEnglish ? "Measured pressure drop" : "Фактическое падение давления";
            }

            if (textId == MeasuredQId)
            {
                return isEnglish ? "Measured air quantity" : "Фактический расход воздуха";
            }

            if (textId == AirTemperatureId)
            {
                return isEnglish ? "Air temperature" : "Температура воздуха";
            }

            // The guaranteed air quantity is a third air-quantity caption, distinct from both the
            // calculated and the measured ones.
            if (textId == GuaranteedQId)
            {
                return isEnglish ? "Guaranteed air quantity" : "Гарантированный расход";
            }

            // The station captions begin here. Each one names its quantity followed by the
            // measuring station, in both languages.
            if (textId == StationNumberId)
            {
                return isEnglish ? "Measuring station number" : "Номер замерной станции";
            }

            if (textId == FlowRateStationId)
            {
                return isEnglish ? "Flow rate at measuring station" : "Расход на замерной станции";
            }

            if (textId == SpeedStationId)
            {
                return isEnglish ? "Speed at the measuring station" : "Скорость на замерной станции";
            }

            if (textId == SectionalAreaStationId)
            {
                return isEnglish ? "Sectional area at the measuring station" : "Площадь сечения на замерной станции";
            }

            if (textId == AirHumidityStationId)
            {
                return isEnglish ? "Air humidity at the measuring station" : "Влажность воздуха на замерной станции";
            }

            // The nine station gas branches share one pattern: the chemical formula plus the
            // station concentration wording. Only the formula differs between them.
            if (textId == ConcentrationCh4StationId)
            {
                return isEnglish ? "CH4 concentration at the measuring station" : "Концентрация CH4 на замерной станции";
            }

            if (textId == ConcentrationCoStationId)
            {
                return isEnglish ? "CO concentration at the measuring station" : "Концентрация CO на замерной станции";
            }

            if (textId == ConcentrationCo2StationId)
            {
                return isEnglish ? "CO2 concentration at the measuring station" : "Концентрация CO2 на замерной станции";
            }

            if (textId == ConcentrationH2sStationId)
            {
                return isEnglish ? "H2S concentration at the measuring station" : "Концентрация H2S на замерной станции";
            }

            if (textId == ConcentrationNoxStationId)
            {
                return isEnglish ? "NOx concentration at the measuring station" : "Концентрация NOx на замерной станции";
            }

            // The NO and NO2 branches sit between NOx and O2 here, matching the field order rather
            // than the TextIds order.
            if (textId == ConcentrationNoStationId)
            {
                return isEnglish ? "NO concentration at the measuring station" : "Концентрация NO на замерной станции";
            }

            if (textId == ConcentrationNo2StationId)
            {
                return isEnglish ? "NO2 concentration at the measuring station" : "Концентрация NO2 на замерной станции";
            }

            if (textId == ConcentrationO2StationId)
            {
                return isEnglish ? "O2 concentration at the measuring station" : "Концентрация O2 на замерной станции";
            }

            if (textId == ConcentrationSo2StationId)
            {
                return isEnglish ? "SO2 concentration at the measuring station" : "Концентрация SO2 на замерной станции";
            }

            if (textId == AngleOfInclinationId)
            {
                return isEnglish ? "Angle of inclination" : "Уклон";
            }

            if (textId == RibPerimeterId)
            {
                return isEnglish ? "Rib perimeter" : "Периметр выработки";
            }

            // This pipeline pressure caption is for the drop due to hydraulic resistance. The next
            // branch gives the pressure drop without that qualifier.
            if (textId == PipePressureNaturalId)
            {
                return isEnglish ? "Pressure drops in the pipeline due to hydraulic resistance" : "Перепад давления в водопроводе, за счет гидравлического сопротивления";
            }

            if (textId == PipeDeltaPressureId)
            {
                return isEnglish ? "Pressure drops in the pipeline" : "Перепад давления в водопроводе";
            }

            if (textId == PipeWaterFlowId)
            {
                return isEnglish ? "Water consumption in the pipeline" : "Расход воды в водопроводе";
            }

            if (textId == PipeWaterVelocityId)
            {
                return isEnglish ? "Water flow rate in the pipeline" : "Скорость течения воды в водопроводе";
            }

            if (textId == PipeDiametersId)
            {
                return isEnglish ? "Water pipe diameter" : "Диаметр водопровода";
            }

            if (textId == RibVolumeId)
            {
                return isEnglish ? "Volume" : "Объём";
            }

            // The Russian frostbite-index caption is a longer descriptive name with its
            // abbreviation in parentheses, while the English one is short. Both come from this
            // single branch.
            if (textId == FrostbiteIndexId)
            {
                return isEnglish ? "Frostbite index" : "Интегральный показатель условий охлаждения (обморожения) (ИПУОО)";
            }

            if (textId == FrostbiteRisksId)
            {
                return isEnglish ? "Frostbite risks" : "Риски обморожения";
            }

            // These three plain concentration branches use the formula with "concentration" and no
            // station wording.
            if (textId == MethaneConcentrationId)
            {
                return isEnglish ? "CH4 concentration" : "Концентрация CH4";
            }

            if (textId == CarbonMonoxideConcentrationId)
            {
                return isEnglish ? "CO concentration" : "Концентрация CO";
            }

            if (textId == HydrogenConcentrationId)
            {
                return isEnglish ? "H2 concentration" : "Концентрация H2";
            }

            if (textId == AirOverturningDepressionId)
            {
                return isEnglish ? "Air overturning depression" : "Тепловая депрессия опрокидывания";
            }

            // Any id outside the 52 falls through to an empty string rather than an error. No
            // shown caption is empty, so an empty result here means the id was not recognized.
            return "";
        }
    }
}
