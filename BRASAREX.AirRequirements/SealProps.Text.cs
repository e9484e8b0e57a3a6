/*
 * Supplies English and Russian labels for the seal panel and its bulkhead list. TextIds yields
 * fourteen Guids in declaration order, and Text tests the requested id against each in turn. Text
 * returns the English string only for the English language id and the Russian string for any other
 * language. Ids it does not recognise give an empty string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    internal class SealPropsText : IUITextModule
    {
        /// <summary>
        /// SectionQuantity1Id and SectionQuantity2Id are two halves of one caption shown on two
        /// lines: "Mine section" / "air quantity:" in English and "Штатный расход" / "на участке:"
        /// in Russian.
        /// </summary>
        public static readonly Guid SectionQuantity1Id = new Guid("6c1d2c85-d7e9-4191-8d27-0746ad68051b");
        public static readonly Guid SectionQuantity2Id = new Guid("2da3a68c-00fe-40fd-ae3d-3f34832bb2b0");
        public static readonly Guid DefinedById = new Guid("3a9b527a-2126-477a-87b3-43da8d2a921c");
        public static readonly Guid PressureDropId = new Guid("c5ceb454-c2e9-4e9e-aabf-a8a51e7dab8f");
        public static readonly Guid AirQId = new Guid("7c7db7b2-c193-4a2a-bd1d-f3244ffdfa7b");
        /// <summary>
        /// SealAirQ1Id and SealAirQ2Id likewise split the seal air quantity caption into two
        /// pieces, and only the second piece carries the colon.
        /// </summary>
        public static readonly Guid SealAirQ1Id = new Guid("88ae7bce-321c-4cd2-a8af-6f3eb5cacf47");
        public static readonly Guid SealAirQ2Id = new Guid("c4f2dc6b-fab1-40c8-a0ea-a3dd3fe0c15d");
        public static readonly Guid SealPressureDropId = new Guid("e671a575-c3cb-49c1-af75-595af0e90060");
        public static readonly Guid SealTypeId = new Guid("aa5afc60-21ee-4605-9e09-44a71d5c14c6");
        /// <summary>
        /// AirlockId and CrossingId label names rather than fields, so their text has no trailing
        /// colon.
        /// </summary>
        public static readonly Guid AirlockId = new Guid("95dd61a2-d51f-4b7f-bc58-70cc53df7587");
        public static readonly Guid CrossingId = new Guid("f9ab6294-1d96-4fc6-bd6f-792042e4b488");
        public static readonly Guid SealWallNameId = new Guid("0450ce92-0872-49fb-ac26-46fa04c5d6f7");
        public static readonly Guid DeleteSealWallTooltipId = new Guid("2c0572f9-a355-48bb-8b6c-550c3cec913d");
        public static readonly Guid AddSealId = new Guid("73caf4b2-afe2-46c6-a4e8-c8d9a9c36c81");

        /// <summary>
        /// Every id yielded here has a matching branch in Text. An id added here without a branch
        /// would resolve to an empty label.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return SectionQuantity1Id;
                yield return SectionQuantity2Id;
                yield return DefinedById;
                yield return PressureDropId;
                yield return AirQId;
                yield return SealAirQ1Id;
                yield return SealAirQ2Id;
                yield return SealPressureDropId;
                yield return SealTypeId;
                yield return AirlockId;
                yield return CrossingId;
                yield return SealWallNameId;
                yield return DeleteSealWallTooltipId;
                yield return AddSealId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls to the Russian string in every branch below.
            bool eng = languageId == EnglishUILanguage.IdValue;
            if (textId == SectionQuantity1Id)
                return eng ? "Mine section" : "Штатный расход";
            if (textId == SectionQuantity2Id)
                return eng ? "air quantity:" : "на участке:";
            if (textId == DefinedById)
                return eng ? "Defined by:" : "Указывается:";
            if (textId == PressureDropId)
                return eng ? "Pressure drop" : "Падение давления";
            if (textId == AirQId)
                return eng ? "Air quantity" : "Расход воздуха";
            if (textId == SealAirQ1Id)
                return eng ? "Seal air" : "Расход на";
            if (textId == SealAirQ2Id)
                return eng ? "quantity:" : "перемычке:";
            if (textId == SealPressureDropId)
                return eng ? "Pressure drop:" : "Перепад P:";
            if (textId == SealTypeId)
                return eng ? "Seal type:" : "Тип перемычки:";
            if (textId == AirlockId)
                return eng ? "Airlock" : "Шлюз";
            if (textId == CrossingId)
                return eng ? "Crossing" : "Кроссинг";
            if (textId == SealWallNameId)
                return eng ? "Bulkhead Name" : "Название перемычки";
            if (textId == DeleteSealWallTooltipId)
                return eng ? "Delete the bulkhead." : "Удалить перемычку.";
            if (textId == AddSealId)
                return eng ? "Add Seal" : "Добавить перемычку";
            // Unknown ids yield an empty string rather than throwing.
            return "";
        }
    }
}
