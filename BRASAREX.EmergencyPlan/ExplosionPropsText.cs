/*
 * Supplies the labels for the explosion parameters panel in English or Russian. Each label is
 * looked up by a fixed Guid. TextIds lists eleven ids, and Text matches each of them to a pair of
 * strings.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class ExplosionPropsText : IUITextModule
    {
        /// <summary>
        /// The order of the ids here differs from the order of the checks in Text. This does not
        /// matter, because every id is distinct and each one is matched on its own.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ExplosionTypeId;
                yield return TitleId;
                yield return ByInitialPressureId;
                yield return ConsiderNotUserRibsId;
                yield return RecalculateCombustibleMixtureId;
                yield return CombustibleMixtureAirDistanceId;
                yield return ExplosiveMixtureTypeNameId;
                yield return ExplosivesMass;
                yield return KgText;
                yield return SpecificHeatOfCombustionText;
                yield return SetupExplosionEnergyTypeText;
            }
        }

        /// <summary>
        /// Only the English language id gives the English string. Any other language id gives the
        /// Russian one. An id that no branch matches returns an empty string, so a label whose
        /// branch was never added shows as blank rather than failing.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // The language is compared once, and every branch below reuses the result.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == ExplosiveMixtureTypeNameId)
                return isEnglish ? "Explosive mixture type name:" : "Тип взрывной смеси:";
            if (textId == CombustibleMixtureAirDistanceId)
                return isEnglish ? "The distance to the interface between the \"combustible mixture - air\":" : "Расстояние до границы раздела \"горючая смесь - воздух\":";
            if (textId == ExplosionTypeId)
                return isEnglish ? "Algorithm:" : "Алгоритм:";
            if (textId == KgText)
                return isEnglish ? "Kg" : "Кг";
            if (textId == TitleId)
                return isEnglish ? "Parameters" : "Параметры";
            if (textId == SetupExplosionEnergyTypeText)
                return isEnglish ? "Energy explosion:" : "Задание энергии взрыва:";
            if (textId == ByInitialPressureId)
                return isEnglish ? "By initial pressure:" : "По начальному давлению:";
            if (textId == ConsiderNotUserRibsId)
                return isEnglish ? "Consider unused airways" : "Учитывать неиспользуемые выработки";
            if (textId == RecalculateCombustibleMixtureId)
                return isEnglish ? "Recalculate to a combustible mixture" : "Пересчитывать на горючую смесь";
            if (textId == ExplosivesMass)
                return isEnglish ? "Explosives mass:" : "Масса взрывчатого вещества:";
            if (textId == SpecificHeatOfCombustionText)
                return isEnglish ? "Specific heat of combustion:" : "Удельная теплота сгорания:";
            // This is the fallback for ids that are not among the eleven yielded by TextIds.
            return string.Empty;
        }

        /// <summary>
        /// These ids are public and static, so other code can ask for a label without holding an
        /// instance. A new label needs three things: an id here, a yield in TextIds and a branch in
        /// Text.
        /// </summary>
        public static readonly Guid TitleId = new Guid("436c4bb9-50a4-412a-a95e-b6df64bbd5b4");
        public static readonly Guid ByInitialPressureId = new Guid("f3424dd1-0e6b-4b0a-9188-e7a14b008e6c");
        public static readonly Guid ExplosionTypeId = new Guid("594f5dcf-9824-4158-8e3a-f96f5b8fd947");
        public static readonly Guid ConsiderNotUserRibsId = new Guid("9d1dc651-011c-4f2a-a8da-3d53bea5639c");
        public static readonly Guid RecalculateCombustibleMixtureId = new Guid("f909e88e-c187-4580-b531-7b5249249f92");
        public static readonly Guid CombustibleMixtureAirDistanceId = new Guid("d05cbc48-c615-4ac2-8842-5a8d51ee1dba");
        public static readonly Guid ExplosiveMixtureTypeNameId = new Guid("FC1CDAED-2C8B-499C-8080-C7CD820F9E35");
        public static readonly Guid ExplosivesMass = new Guid("1923b02b-9883-4cc1-ad19-06ec64e71bcf");
        public static readonly Guid KgText = new Guid("6d6fdbe6-ae72-4842-b2fa-09cb59ce9969");
        public static readonly Guid SpecificHeatOfCombustionText = new Guid("2cd78cd3-f999-4153-b1ad-79dad8527965");
        public static readonly Guid SetupExplosionEnergyTypeText = new Guid("b5075864-cbc3-47c3-85e1-96fb723cb21d");
    }
}
