/*
 * Supplies the captions for a rib data export form as a UI text module, in English or Russian.
 * TextIds lists thirty-two identifiers, and Text maps each of those same identifiers to one
 * caption for the language asked for. A caller takes an identifier from TextIds or from the public
 * static fields and passes it to Text with a language identifier. Only the English language
 * identifier yields English text; every other language identifier yields Russian, and an
 * identifier Text does not know yields an empty string. No state is held beyond the static
 * read-only identifiers, so calls can come in any order.
 */
namespace BRASAREX.AirflowCalculation
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Has no instance fields, so every instance returns the same identifiers and the same
    /// captions.
    /// </summary>
    internal class ExportRibDataFormText : IUITextModule
    {
        /// <summary>
        /// An iterator: nothing runs until the sequence is enumerated, and each enumeration yields
        /// the same thirty-two identifiers again, in the same order in which Text checks them.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // The form title comes first, ahead of the captions for the individual values.
                yield return TitleId;
                yield return NameId;
                yield return NumberId;
                yield return LengthId;
                yield return CrossSectionAreaId;
                yield return OrificeAreaId;
                yield return KFactorId;
                yield return CalculatedQId;
                // The minimum, calculated and maximum velocity captions are yielded next to each
                // other, so a consumer that keeps this order gets the calculated value between its
                // two limits.
                yield return MinLegalAirVelocityId;
                yield return CalculatedAirVelocityId;
                yield return MaxLegalAirVelocityId;
                yield return RibResistanceId;
                yield return BulkheadResistanceId;
                yield return TotalResistanceId;
                // Calculated values and measured values have separate identifiers, so a calculated
                // pressure drop or air quantity can be labelled apart from its measured
                // counterpart.
                yield return TotalCalculatedPressureDropId;
                yield return BulkheadCalculatedPressureDropId;
                yield return QDeviationId;
                yield return MeasuredPressureDropId;
                yield return MeasuredQId;
                yield return AirTemperatureId;
                yield return GuaranteedQId;
                // From here to the end, the identifiers cover values taken at the measuring
                // station, ending with the seven gas concentrations.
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
            }
        }

        /// <summary>
        /// Finds the caption by testing textId against each known identifier in turn. The first
        /// match returns at once, so at most thirty-two comparisons run before the fallback at the
        /// end.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // flag is true only for the English language identifier. Any other value, including a
            // language that has no captions here, selects the Russian text. For example, TitleId
            // with the English identifier returns "Export Data", and TitleId with any other
            // identifier returns the Russian title.
            bool flag = languageId == EnglishUILanguage.IdValue;
            // Guid's == operator compares values, so a Guid parsed elsewhere from the same string
            // also matches, not only this static field.
            if (textId == TitleId)
            {
                // Every branch has the same shape: the Russian text when flag is false, the
                // English text otherwise.
                if (!flag)
                {
                    return "Экспорт параметров выработок";
                }
                return "Export Data";
            }
            if (textId == NameId)
            {
                if (!flag)
                {
                    return "Название";
                }
                return "Name";
            }
            if (textId == NumberId)
            {
                if (!flag)
                {
                    return "Номер";
                }
                return "Number";
            }
            if (textId == LengthId)
            {
                if (!flag)
                {
                    return "Длина";
                }
                return "Length";
            }
            if (textId == CrossSectionAreaId)
            {
                if (!flag)
                {
                    return "Площадь поперечного сечения";
                }
                return "Cross-sectional area";
            }
            if (textId == OrificeAreaId)
            {
                if (!flag)
                {
                    return "Площадь вентокна";
                }
                return "Cross-sectional area of the adjustable orifice";
            }
            // The English caption for this identifier reads "Friction factor", so code should
            // select captions by identifier and never by matching caption text.
            if (textId == KFactorId)
            {
                if (!flag)
                {
                    return "Коэффициент шероховатости стенок";
                }
                return "Friction factor";
            }
            if (textId == CalculatedQId)
            {
                if (!flag)
                {
                    return "Модельный расход воздуха";
                }
                return "Calculated air quantity";
            }
            if (textId == MinLegalAirVelocityId)
            {
                if (!flag)
                {
                    return "Минимальная допустимая скорость воздуха";
                }
                return "Min legal air velocity";
            }
            if (textId == CalculatedAirVelocityId)
            {
                if (!flag)
                {
                    return "Модельная скорость воздуха";
                }
                return "Calculated air velocity";
            }
            if (textId == MaxLegalAirVelocityId)
            {
                if (!flag)
                {
                    return "Максимальная допустимая скорость воздуха";
                }
                return "Max legal air velocity";
            }
            // Three resistance captions follow, for the airway, for the bulkheads and for the
            // total, each with its own identifier.
            if (textId == RibResistanceId)
            {
                if (!flag)
                {
                    return "Аэродинамическое сопротивление";
                }
                return "Aerodynamic resistance of the airway";
            }
            if (textId == BulkheadResistanceId)
            {
                if (!flag)
                {
                    return "Аэродинамическое сопротивление вентсооружений";
                }
                return "Aerodynamic resistance of the bulkheads";
            }
            if (textId == TotalResistanceId)
            {
                if (!flag)
                {
                    return "Полное аэродинамическое сопротивление";
                }
                return "Total aerodynamic resistance";
            }
            // The two calculated pressure drop captions distinguish the whole airway from its
            // bulkheads, in the same way as the resistance captions above.
            if (textId == TotalCalculatedPressureDropId)
            {
                if (!flag)
                {
                    return "Модельное падение давления в выработке";
                }
                return "Total calculated pressure drop";
            }
            if (textId == BulkheadCalculatedPressureDropId)
            {
                if (!flag)
                {
                    return "Модельное падение давления в вентсооружениях";
                }
                return "Calculated pressure drop on the bulkheads";
            }
            if (textId == QDeviationId)
            {
                if (!flag)
                {
                    return "Отклонение модельного расхода";
                }
                return "Deviation of calculated air quantity";
            }
            if (textId == MeasuredPressureDropId)
            {
                if (!flag)
                {
                    return "Фактическое падение давления";
                }
                return "Measured pressure drop";
            }
            if (textId == MeasuredQId)
            {
                if (!flag)
                {
                    return "Фактический расход воздуха";
                }
                return "Measured air quantity";
            }
            if (textId == AirTemperatureId)
            {
                if (!flag)
                {
                    return "Температура воздуха";
                }
                return "Air temperature";
            }
            // The guaranteed air quantity caption is the last one before the measuring station
            // captions.
            if (textId == GuaranteedQId)
            {
                if (!flag)
                {
                    return "Гарантированный расход";
                }
                return "Guaranteed air quantity";
            }
            if (textId == FlowRateStationId)
            {
                if (!flag)
                {
                    return "Расход на замерной станции";
                }
                return "Flow rate at measuring station";
            }
            if (textId == SpeedStationId)
            {
                if (!flag)
                {
                    return "Скорость на замерной станции";
                }
                return "Speed at the measuring station";
            }
            if (textId == SectionalAreaStationId)
            {
                if (!flag)
                {
                    return "Площадь сечения на замерной станции";
                }
                return "Sectional area at the measuring station";
            }
            if (textId == AirHumidityStationId)
            {
                if (!flag)
                {
                    return "Влажность воздуха на замерной станции";
                }
                return "Air humidity at the measuring station";
            }
            // The seven gas concentration captions share one pattern in both languages; only the
            // chemical formula differs.
            if (textId == ConcentrationCh4StationId)
            {
                if (!flag)
                {
                    return "Концентрация CH4 на замерной станции";
                }
                return "CH4 concentration at the measuring station";
            }
            if (textId == ConcentrationCoStationId)
            {
                if (!flag)
                {
                    return "Концентрация CO на замерной станции";
                }
                return "CO concentration at the measuring station";
            }
            if (textId == ConcentrationCo2StationId)
            {
                if (!flag)
                {
                    return "Концентрация CO2 на замерной станции";
                }
                return "CO2 concentration at the measuring station";
            }
            if (textId == ConcentrationH2sStationId)
            {
                if (!flag)
                {
                    return "Концентрация H2S на замерной станции";
                }
                return "H2S concentration at the measuring station";
            }
            if (textId == ConcentrationNoxStationId)
            {
                if (!flag)
                {
                    return "Концентрация NOx на замерной станции";
                }
                return "NOx concentration at the measuring station";
            }
            if (textId == ConcentrationO2StationId)
            {
                if (!flag)
                {
                    return "Концентрация O2 на замерной станции";
                }
                return "O2 concentration at the measuring station";
            }
            if (textId == ConcentrationSo2StationId)
            {
                if (!flag)
                {
                    return "Концентрация SO2 на замерной станции";
                }
                return "SO2 concentration at the measuring station";
            }
            // Reached only when textId matches none of the thirty-two identifiers, including
            // Guid.Empty. The empty string is returned for every language, so an unknown
            // identifier never throws here.
            return "";
        }

        /// <summary>
        /// Both TextIds and Text read these fields, so changing a string here changes the
        /// identifier in both places at once. Code still holding the old Guid value would then get
        /// an empty caption.
        /// </summary>
        public static readonly Guid TitleId = new Guid("f3166830-81cf-45f3-aa77-639658fca352");
        public static readonly Guid NameId = new Guid("344afa06-3b96-4b88-89c3-ee403d1dd116");
        public static readonly Guid NumberId = new Guid("18961784-f165-49ea-abf2-18fbd7d54ebd");
        public static readonly Guid LengthId = new Guid("ff25e91c-0def-4f45-b1a5-2cb4beefad50");
        public static readonly Guid CrossSectionAreaId = new Guid("71fe6332-e5cf-48a5-b64f-0e5f34c3c717");
        public static readonly Guid OrificeAreaId = new Guid("aaa1fab8-38af-4225-8906-c922a95d17d1");
        public static readonly Guid KFactorId = new Guid("da91afe3-6947-4584-a033-c39f662b6a89");
        public static readonly Guid CalculatedQId = new Guid("efb61d9c-a935-4941-8fe3-cc6717ad5f74");
        public static readonly Guid MinLegalAirVelocityId = new Guid("fa052ec3-8acb-4176-876e-73905bb0c838");
        public static readonly Guid CalculatedAirVelocityId = new Guid("4e809532-1ea2-444a-8b8a-06cf82e36ea9");
        public static readonly Guid MaxLegalAirVelocityId = new Guid("7caa8af9-f67f-42ac-b1de-7f45e833a60c");
        public static readonly Guid RibResistanceId = new Guid("3be2d21e-7f06-4a8d-9469-a4692dc41b98");
        public static readonly Guid BulkheadResistanceId = new Guid("b10aa28c-ccca-4ba4-909a-bc7347ccc4ca");
        public static readonly Guid TotalResistanceId = new Guid("9494ca55-599e-4837-b947-802da2892615");
        public static readonly Guid TotalCalculatedPressureDropId = new Guid("fa4ad123-fbd2-4bf3-a585-718476e10676");
        public static readonly Guid BulkheadCalculatedPressureDropId = new Guid("19ef2923-3fe2-4673-8365-82830a5f46df");
        public static readonly Guid QDeviationId = new Guid("8876cdb8-3c68-4827-bb02-6b04a0707c08");
        public static readonly Guid MeasuredPressureDropId = new Guid("e8800666-4dff-4152-8234-7ae23c419961");
        public static readonly Guid MeasuredQId = new Guid("11605147-2eff-4f3e-b491-84513d9e7318");
        public static readonly Guid AirTemperatureId = new Guid("e8542b11-914d-409e-8c78-929168fe4b06");
        public static readonly Guid GuaranteedQId = new Guid("38cfd68e-232d-4e0c-902b-30794d10740b");
        public static readonly Guid FlowRateStationId = new Guid("e61668bc-6de0-4d36-bb24-ed8858f63dbc");
        public static readonly Guid SpeedStationId = new Guid("a4b16b11-1788-4f79-be58-22fbab90e32a");
        public static readonly Guid SectionalAreaStationId = new Guid("cae8ec42-e3d7-4064-9da4-3d66e3274f19");
        public static readonly Guid AirHumidityStationId = new Guid("46e52f1b-465d-4674-887b-756ae6e2cc4b");
        public static readonly Guid ConcentrationCh4StationId = new Guid("14d9c72f-b8e6-4d1d-9a3d-faffcc78c7bf");
        public static readonly Guid ConcentrationCoStationId = new Guid("65f038c9-8b24-424d-9881-8798ee3a2719");
        public static readonly Guid ConcentrationCo2StationId = new Guid("33faa77c-eec3-4924-af74-adae3c52bf76");
        public static readonly Guid ConcentrationH2sStationId = new Guid("5fbc64cd-4e80-4662-b113-f0d03b4f73f5");
        public static readonly Guid ConcentrationNoxStationId = new Guid("f38736ef-1139-444a-a290-bc670b05839d");
        public static readonly Guid ConcentrationO2StationId = new Guid("6612e160-1336-4e69-a951-4b3b92d97300");
        /// <summary>
        /// This is also the last identifier yielded by TextIds and the last one Text checks, so the
        /// field list, the iterator and the checks line up one to one.
        /// </summary>
        public static readonly Guid ConcentrationSo2StationId = new Guid("835ee8da-a2d3-4f16-8a16-bb02a345f64b");
    }
}
