/*
 * Supplies the user-interface labels for blasting and ventilation inputs in two languages, each
 * keyed by a fixed Guid. TextIds hands a caller the full set of keys this module answers for, and
 * Text turns one key plus a language id into a display string. The Guid fields are the only state,
 * and they are shared by both members, so a label exists only if its key appears in both places.
 * There is no required call order: Text can be called with any key, listed or not, and simply
 * returns an empty string for keys it does not know.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Stateless text provider: both members read only the static Guid fields, so one instance can
    /// be used anywhere without setup or cleanup.
    /// </summary>
    internal class EVDATOBlastingPropsText : IUITextModule
    {
        /// <summary>
        /// Keys for the explosive charge group: its heading, the charge mass, the fume emission and
        /// the ventilation time. The Guid literals must not change, since Text compares against
        /// these exact values.
        /// </summary>
        public static readonly Guid ExplosiveId = new Guid("d326b192-f4c4-4f8f-b905-222b373b1fac");
        public static readonly Guid MassId = new Guid("11c405b9-9bd9-4ba1-b236-e7a7b9274168");
        public static readonly Guid FumeEmissionId = new Guid("bd8269e6-0b4f-48f5-8f74-d43919bdbf20");
        public static readonly Guid VentilationId = new Guid("a1fdd5ae-c278-45db-86a9-7b8e3495a53d");
        public static readonly Guid PeriodId = new Guid("f924559b-1ab3-4110-bcbf-7c3473f79b26");

        /// <summary>
        /// Keys for the blasting type choice and its four options. ThroughAirwayId resolves in Text
        /// to the "Secondary breakage" wording, so the label shown comes from Text, not from the
        /// field name.
        /// </summary>
        public static readonly Guid BlastingTypeId = new Guid("c4ddc109-ebf1-4f1f-8a9e-d3ec3973b2ee");
        public static readonly Guid HorizontalStopeId = new Guid("4c9ce646-e003-41e2-b750-c2893208f1d7");
        public static readonly Guid RaiseId = new Guid("e87d4a9e-f8d0-4f45-ba23-e5d98ea6a813");
        public static readonly Guid FrontOreDischargeId = new Guid("6551cdc2-c621-425c-97ce-869b38d2a9cc");
        public static readonly Guid ThroughAirwayId = new Guid("25975764-abcb-44c5-ab51-686b9ed8b865");

        /// <summary>
        /// Keys for the ventilation method choice between force fan, exhaust fan and combined.
        /// </summary>
        public static readonly Guid VentilationMethodId = new Guid("d1a9a542-166f-41c8-832f-6da343a23934");
        public static readonly Guid ForceFanId = new Guid("d2bef2b1-2666-4645-acaf-ea0f711b2788");
        public static readonly Guid ExhaustFanId = new Guid("dabe9b86-756b-4d27-bc08-24afc18fe5bc");
        public static readonly Guid CombinedId = new Guid("87505750-f239-4c2e-af2d-7fc5b292912e");

        /// <summary>
        /// Keys for the airway heading and its length and cross-section fields.
        /// </summary>
        public static readonly Guid AirwayId = new Guid("19054214-8a0d-49b8-bdee-93f025c44ed2");
        public static readonly Guid LengthId = new Guid("56770c0a-7a1c-4f2f-b6de-de2a974599b6");
        public static readonly Guid CrossSectionId = new Guid("7d34baa2-9cb8-4e5f-91b0-f2ef55a975b4");

        /// <summary>
        /// Keys for the force fan duct: its heading, the mounting position with its center and
        /// corner options, the duct diameter and the leakage.
        /// </summary>
        public static readonly Guid ForceFanDuctId = new Guid("1f333cf2-0fae-4cda-a5c3-c5117ff9e54f");
        public static readonly Guid DuctLocationId = new Guid("f7adb66c-497b-4947-8bd4-e6c4772f87fe");
        public static readonly Guid CenterId = new Guid("5a3f2824-f95b-432a-9e3e-b1b6ceeb727d");
        public static readonly Guid CornerId = new Guid("a7180a02-d119-440d-addd-f2c25d383373");
        public static readonly Guid DiameterId = new Guid("c1783308-5e8d-4d90-bf29-7c29638f3abd");
        public static readonly Guid LeakageId = new Guid("9a9789fb-3457-43d2-949d-921ff54eabc9");

        /// <summary>
        /// Key for the label about the volume of polluted airways on the return side; the Russian
        /// text is much longer than the English one, so any layout showing it must allow for that.
        /// </summary>
        public static readonly Guid ReturnAirwaysVolumeId = new Guid("0b9da05a-0f1b-40be-bcad-12aa63a37fd5");

        /// <summary>
        /// Generic volume and height field labels.
        /// </summary>
        public static readonly Guid VolumeId = new Guid("6ef22c6e-a124-4d72-a7c8-ecb875db1e25");
        public static readonly Guid HeightId = new Guid("a8544a58-90b1-46c6-b49a-110c4fb87c2f");

        /// <summary>
        /// Keys for the construction method choice, its options, and the rock density, face advance
        /// per cycle and exhaust duct distance fields.
        /// </summary>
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

        /// <summary>
        /// Keys for the distance from the duct end to the face and for the blind heading option.
        /// </summary>
        public static readonly Guid ForceFanEndDistanceId = new Guid("bc510e54-c8e1-4ac6-8071-bb5e7846d80b");
        public static readonly Guid BlindHeadingId = new Guid("a74bbebb-cff2-419d-990d-0b7c6e3c6e2e");

        /// <summary>
        /// Lists every key Text can resolve: each of the 38 Guid fields is yielded exactly once, so
        /// a caller can enumerate this and call Text for each without getting an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The iterator is lazy and restarts on each enumeration, so every foreach walks the
            // whole list again and nothing is cached.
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
                // DiameterId and LeakageId are declared with the duct group but yielded here;
                // anyone relying on the order of TextIds sees them after ExhaustFanEndDistanceId,
                // not after CornerId.
                yield return DiameterId;
                yield return LeakageId;

                yield return ForceFanEndDistanceId;
                yield return BlindHeadingId;
            }
        }

        /// <summary>
        /// Resolves a label by testing textId against each key in turn and returning the first
        /// match in the chosen language. For example, MassId with the English id gives "Mass:" and
        /// with any other id gives "Масса:". An id that matches no key falls through to "".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other value, including
            // Guid.Empty or an unknown language, selects Russian, so Russian is the fallback.
            bool isRussian = languageId != EnglishUILanguage.IdValue;
            // The chained conditional compares each key in turn, so a lookup costs one comparison
            // per key until the match, at most 38 for a known id. A new key needs its own branch
            // here before the final empty string and an entry in TextIds, or it will not show up
            // in the list or will come back empty.
            return
                textId == ExplosiveId ? (isRussian ? "Взрывчатое вещество" : "Explosive")
                : textId == MassId ? (isRussian ? "Масса:" : "Mass:")
                : textId == FumeEmissionId ? (isRussian ? "Газовость:" : "Fume emission:")
                : textId == VentilationId ? (isRussian ? "Проветривание" : "Ventilation")
                : textId == PeriodId ? (isRussian ? "Время:" : "Period:")

                : textId == BlastingTypeId ? (isRussian ? "Тип взрывных работ:" : "Blasting type:")
                : textId == HorizontalStopeId ? (isRussian ? "Горизонтальная тупиковая выработка" : "Horizontal stope")
                : textId == RaiseId ? (isRussian ? "Восстающая выработка" : "Raise")
                : textId == FrontOreDischargeId ? (isRussian ? "Фронтальный выпуск руды" : "Front ore discharge")
                : textId == ThroughAirwayId ? (isRussian ? "Вторичное дробление" : "Secondary breakage")

                : textId == VentilationMethodId ? (isRussian ? "Способ проветривания:" : "Ventilation method:")
                : textId == ForceFanId ? (isRussian ? "Нагнетательный" : "Force fan")
                : textId == ExhaustFanId ? (isRussian ? "Всасывающий" : "Exhaust fan")
                : textId == CombinedId ? (isRussian ? "Комбинированный" : "Combined")

                : textId == AirwayId ? (isRussian ? "Выработка" : "Airway")
                : textId == LengthId ? (isRussian ? "Длина:" : "Length:")
                : textId == CrossSectionId ? (isRussian ? "Сечение:" : "Cross-section:")

                : textId == ForceFanDuctId ? (isRussian ? "Нагнетательный трубопровод:" : "Force fan's duct:")
                : textId == DuctLocationId ? (isRussian ? "Крепление:" : "Location:")
                : textId == CenterId ? (isRussian ? "В центре" : "Center")
                : textId == CornerId ? (isRussian ? "В углу" : "Corner")
                : textId == DiameterId ? (isRussian ? "Диаметр:" : "Diameter:")
                : textId == LeakageId ? (isRussian ? "Утечки:" : "Leakage:")

                : textId == ReturnAirwaysVolumeId ? (isRussian ? "Объем загазованных выработок в сторону исходящей струи:" : "Volume of polluted airways:")

                : textId == VolumeId ? (isRussian ? "Объем:" : "Volume:")
                : textId == HeightId ? (isRussian ? "Высота:" : "Height:")

                : textId == ConstructionId ? (isRussian ? "Проходка:" : "Construction:")
                : textId == UsualMethodId ? (isRussian ? "Обычный способ" : "Usual method")
                : textId == OldDrillingRigId ? (isRussian ? "Советский КПВ" : "Soviet drilling rig")
                : textId == NewDrillingRigId ? (isRussian ? "Современный КПВ" : "Modern drilling rig")
                : textId == ForcingAirThroughDuctId ? (isRussian ? "Нагнетание воздуха по трубам" : "Forcing air through duct")
                : textId == AirWaterMixtureId ? (isRussian ? "Проветривание воздушно-водяной смесью" : "Air water mixture")
                : textId == ExhaustingAirThroughHoleId ? (isRussian ? "Всасывание воздуха через опережающую скважину" : "Exhausting air through hole")
                : textId == RockDensityId ? (isRussian ? "Плотность породы" : "Rock density")
                : textId == StopeFaceMovementId ? (isRussian ? "Подвигание забоя за один цикл" : "Stope face movement per cycle")
                : textId == ExhaustFanEndDistanceId ? (isRussian ? "Расстояние от забоя до всасывающего трубопровода" : "Distance from the exhaust duct end to the stope face")

                : textId == ForceFanEndDistanceId ? (isRussian ? "Расстояние от забоя до трубопровода" : "Distance from the duct end to the stope face")
                : textId == BlindHeadingId ? (isRussian ? "Тупиковая" : "Blind heading")

                : "";
        }
    }
}
