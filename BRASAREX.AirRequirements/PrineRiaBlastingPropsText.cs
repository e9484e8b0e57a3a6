/*
 * Provides English and Russian captions for the explosive, ventilation, airway, duct and drilling
 * properties of a blasting setup by implementing IUITextModule. Each caption is keyed by a public
 * static GUID. TextIds lists all 38 keys, and Text resolves one key for one UI language. English
 * is returned only when the language GUID equals EnglishUILanguage.IdValue; every other language
 * gets the Russian string, and an unknown key gets string.Empty. The class keeps no instance
 * state.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Unlike BlastingDalnoraPropsText this class is not sealed, but its members are not virtual,
    /// so a derived class inherits the same keys and strings.
    /// </summary>
    internal class PrineRiaBlastingPropsText : IUITextModule
    {
        #region Static fields

        /// <summary>
        /// ExplosiveId, MassId and LengthId carry the same English and Russian text as the
        /// same-named fields of BlastingDalnoraPropsText, but they have their own GUID values. Each
        /// module therefore answers only for its own keys.
        /// </summary>
        public static readonly Guid ExplosiveId = new Guid("d326b192-f4c4-4f8f-b905-222b373b1fac");
        public static readonly Guid MassId = new Guid("11c405b9-9bd9-4ba1-b236-e7a7b9274168");
        public static readonly Guid FumeEmissionId = new Guid("bd8269e6-0b4f-48f5-8f74-d43919bdbf20");
        public static readonly Guid VentilationId = new Guid("a1fdd5ae-c278-45db-86a9-7b8e3495a53d");
        public static readonly Guid PeriodId = new Guid("f924559b-1ab3-4110-bcbf-7c3473f79b26");
        public static readonly Guid BlastingTypeId = new Guid("c4ddc109-ebf1-4f1f-8a9e-d3ec3973b2ee");
        public static readonly Guid HorizontalStopeId = new Guid("4c9ce646-e003-41e2-b750-c2893208f1d7");
        public static readonly Guid RaiseId = new Guid("e87d4a9e-f8d0-4f45-ba23-e5d98ea6a813");
        public static readonly Guid FrontOreDischargeId = new Guid("6551cdc2-c621-425c-97ce-869b38d2a9cc");
        public static readonly Guid ThroughAirwayId = new Guid("25975764-abcb-44c5-ab51-686b9ed8b865");
        public static readonly Guid VentilationMethodId = new Guid("d1a9a542-166f-41c8-832f-6da343a23934");
        public static readonly Guid ForceFanId = new Guid("d2bef2b1-2666-4645-acaf-ea0f711b2788");
        public static readonly Guid ExhaustFanId = new Guid("dabe9b86-756b-4d27-bc08-24afc18fe5bc");
        public static readonly Guid CombinedId = new Guid("87505750-f239-4c2e-af2d-7fc5b292912e");
        public static readonly Guid AirwayId = new Guid("19054214-8a0d-49b8-bdee-93f025c44ed2");
        public static readonly Guid LengthId = new Guid("56770c0a-7a1c-4f2f-b6de-de2a974599b6");
        public static readonly Guid CrossSectionId = new Guid("7d34baa2-9cb8-4e5f-91b0-f2ef55a975b4");
        public static readonly Guid ForceFanDuctId = new Guid("1f333cf2-0fae-4cda-a5c3-c5117ff9e54f");
        public static readonly Guid DuctLocationId = new Guid("f7adb66c-497b-4947-8bd4-e6c4772f87fe");
        public static readonly Guid CenterId = new Guid("5a3f2824-f95b-432a-9e3e-b1b6ceeb727d");
        public static readonly Guid CornerId = new Guid("a7180a02-d119-440d-addd-f2c25d383373");
        /// <summary>
        /// Each of the 38 GUID values must stay distinct. Text tests them in a fixed sequence, so a
        /// duplicate value would always resolve to the earlier branch, and the later caption could
        /// never be returned.
        /// </summary>
        public static readonly Guid DiameterId = new Guid("c1783308-5e8d-4d90-bf29-7c29638f3abd");
        public static readonly Guid LeakageId = new Guid("9a9789fb-3457-43d2-949d-921ff54eabc9");
        public static readonly Guid ReturnAirwaysVolumeId = new Guid("0b9da05a-0f1b-40be-bcad-12aa63a37fd5");
        public static readonly Guid VolumeId = new Guid("6ef22c6e-a124-4d72-a7c8-ecb875db1e25");
        public static readonly Guid HeightId = new Guid("a8544a58-90b1-46c6-b49a-110c4fb87c2f");
        public static readonly Guid ConstructionId = new Guid("a57418a5-4900-4ae9-988f-87a36d23c297");
        public static readonly Guid UsualMethodId = new Guid("81452a58-81f0-48d5-ba34-e3765ebea5d5");
        public static readonly Guid OldDrillingRigId = new Guid("1061f88e-19fb-4d32-98d2-fbdb74b1c18a");
        public static readonly Guid NewDrillingRigId = new Guid("a4f31228-1875-4b17-a6d8-448d18350d3b");
        public static readonly Guid ForcingAirThroughDuctId = new Guid("1298880e-9525-4643-b7bd-307fc2215a72");
        public static readonly Guid AirWaterMixtureId = new Guid("7288df73-cbae-48bf-92c8-cc379b9b995f");
        public static readonly Guid ExhaustingAirThroughHoleId = new Guid("8890e1fe-4311-4af7-afff-698151bb0d26");
        public static readonly Guid RockDensityId = new Guid("95cc361c-e934-4df3-9211-c878dcee049a");
        public static readonly Guid StopeFaceMovementId = new Guid("e0e30c98-1c3a-4133-baf8-82d3cb7a786e");
        public static readonly Guid ExhaustFanEndDistanceId = new Guid("eb544a07-5132-46ee-8e0b-96a7347e7930");
        public static readonly Guid ForceFanEndDistanceId = new Guid("bc510e54-c8e1-4ac6-8071-bb5e7846d80b");
        public static readonly Guid BlindHeadingId = new Guid("a74bbebb-cff2-419d-990d-0b7c6e3c6e2e");
        #endregion

        #region IUITextModule members

        /// <summary>
        /// An iterator property: each enumeration runs the yield sequence afresh and produces every
        /// one of the 38 keys exactly once.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ExplosiveId;
                yield return MassId;
                yield return FumeEmissionId;
                yield return VentilationId;
                yield return PeriodId;
                yield return BlastingTypeId;
                yield return HorizontalStopeId;
                yield return RaiseId;
                yield return FrontOreDischargeId;
                yield return ThroughAirwayId;
                yield return VentilationMethodId;
                yield return ForceFanId;
                yield return ExhaustFanId;
                yield return CombinedId;
                yield return AirwayId;
                yield return LengthId;
                yield return CrossSectionId;
                yield return ForceFanDuctId;
                yield return DuctLocationId;
                yield return CenterId;
                yield return CornerId;
                yield return ReturnAirwaysVolumeId;
                yield return VolumeId;
                yield return HeightId;
                yield return ConstructionId;
                yield return UsualMethodId;
                yield return OldDrillingRigId;
                yield return NewDrillingRigId;
                yield return ForcingAirThroughDuctId;
                yield return AirWaterMixtureId;
                yield return ExhaustingAirThroughHoleId;
                yield return RockDensityId;
                yield return StopeFaceMovementId;
                yield return ExhaustFanEndDistanceId;
                // DiameterId and LeakageId are yielded here, after ExhaustFanEndDistanceId,
                // although they are declared next to CornerId. They are the only two keys whose
                // TextIds position differs from declaration order, and any consumer that lists
                // captions in TextIds order sees this order.
                yield return DiameterId;
                yield return LeakageId;
                yield return ForceFanEndDistanceId;
                yield return BlindHeadingId;
            }
        }

        /// <summary>
        /// A linear chain of equality tests over the keys in which the first matching branch wins,
        /// and the number of comparisons grows with a key's position. For example, Text(CornerId,
        /// EnglishUILanguage.IdValue) returns "Corner", and with any other language GUID it returns
        /// "В углу".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Evaluated once so that each branch only chooses between two literals. Any language
            // GUID other than the English one, whatever language it stands for, falls through to
            // the Russian text.
            bool isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == ExplosiveId) return isEnglishLanguage ? "Explosive" : "Взрывчатое вещество";
            if (textId == MassId) return isEnglishLanguage ? "Mass:" : "Масса:";
            if (textId == FumeEmissionId) return isEnglishLanguage ? "Fume emission:" : "Газовость:";
            if (textId == VentilationId) return isEnglishLanguage ? "Ventilation" : "Проветривание";
            if (textId == PeriodId) return isEnglishLanguage ? "Period:" : "Время:";
            if (textId == BlastingTypeId) return isEnglishLanguage ? "Blasting type:" : "Тип взрывных работ:";
            if (textId == HorizontalStopeId) return isEnglishLanguage ? "Horizontal stope" : "Горизонтальная тупиковая выработка";
            if (textId == RaiseId) return isEnglishLanguage ? "Raise" : "Восстающая выработка";
            if (textId == FrontOreDischargeId) return isEnglishLanguage ? "Front ore discharge" : "Фронтальный выпуск руды";
            if (textId == ThroughAirwayId) return isEnglishLanguage ? "Secondary breakage" : "Вторичное дробление";
            if (textId == VentilationMethodId) return isEnglishLanguage ? "Ventilation method:" : "Способ проветривания:";
            if (textId == ForceFanId) return isEnglishLanguage ? "Force fan" : "Нагнетательный";
            if (textId == ExhaustFanId) return isEnglishLanguage ? "Exhaust fan" : "Всасывающий";
            if (textId == CombinedId) return isEnglishLanguage ? "Combined" : "Комбинированный";
            if (textId == AirwayId) return isEnglishLanguage ? "Airway" : "Выработка";
            if (textId == LengthId) return isEnglishLanguage ? "Length:" : "Длина:";
            if (textId == CrossSectionId) return isEnglishLanguage ? "Cross-section:" : "Сечение:";
            if (textId == ForceFanDuctId) return isEnglishLanguage ? "Force fan's duct:" : "Нагнетательный трубопровод:";
            if (textId == DuctLocationId) return isEnglishLanguage ? "Location:" : "Крепление:";
            if (textId == CenterId) return isEnglishLanguage ? "Center" : "В центре";
            if (textId == CornerId) return isEnglishLanguage ? "Corner" : "В углу";
            // The two variants are not word-for-word equivalents: the Russian caption also names
            // the direction of the outgoing air stream, which the English one leaves out.
            if (textId == ReturnAirwaysVolumeId) return isEnglishLanguage ? "Volume of polluted airways:" : "Объем загазованных выработок в сторону исходящей струи:";
            if (textId == VolumeId) return isEnglishLanguage ? "Volume:" : "Объем:";
            if (textId == HeightId) return isEnglishLanguage ? "Height:" : "Высота:";
            if (textId == ConstructionId) return isEnglishLanguage ? "Construction:" : "Проходка:";
            if (textId == UsualMethodId) return isEnglishLanguage ? "Usual method" : "Обычный способ";
            if (textId == OldDrillingRigId) return isEnglishLanguage ? "Soviet drilling rig" : "Советский КПВ";
            if (textId == NewDrillingRigId) return isEnglishLanguage ? "Modern drilling rig" : "Современный КПВ";
            if (textId == ForcingAirThroughDuctId) return isEnglishLanguage ? "Forcing air through duct" : "Нагнетание воздуха по трубам";
            if (textId == AirWaterMixtureId) return isEnglishLanguage ? "Air water mixture" : "Проветривание воздушно-водяной смесью";
            if (textId == ExhaustingAirThroughHoleId) return isEnglishLanguage ? "Exhausting air through hole" : "Всасывание воздуха через опережающую скважину";
            if (textId == RockDensityId) return isEnglishLanguage ? "Rock density" : "Плотность породы";
            if (textId == StopeFaceMovementId) return isEnglishLanguage ? "Stope face movement per cycle" : "Подвигание забоя за один цикл";
            // This caption nearly duplicates the ForceFanEndDistanceId caption and differs only in
            // naming the exhaust duct. The two keys still yield distinct strings in both
            // languages.
            if (textId == ExhaustFanEndDistanceId) return isEnglishLanguage ? "Distance from the exhaust duct end to the stope face" : "Расстояние от забоя до всасывающего трубопровода";
            if (textId == DiameterId) return isEnglishLanguage ? "Diameter:" : "Диаметр:";
            if (textId == LeakageId) return isEnglishLanguage ? "Leakage:" : "Утечки:";
            if (textId == ForceFanEndDistanceId) return isEnglishLanguage ? "Distance from the duct end to the stope face" : "Расстояние от забоя до трубопровода";
            // BlindHeadingId is last in both TextIds and this chain, so a lookup for it runs all
            // 38 comparisons.
            if (textId == BlindHeadingId) return isEnglishLanguage ? "Blind heading" : "Тупиковая";

            // Unknown keys end here, including keys that belong to other IUITextModule
            // implementations, and they yield string.Empty rather than null or an exception.
            return string.Empty;
        }

        #endregion
    }
}
