/*
 * Supplies the localized labels for the engine properties panel. TextIds enumerates seven keys,
 * and Text maps each one to an English string for the English UI language or a Russian one for any
 * other language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EnginePropsText : IUITextModule
    {
        public static readonly Guid PowerId = new Guid("af616001-204b-4acd-ba2e-bb448bd3ee2b");

        public static readonly Guid EngineTypeId = new Guid("fd934dea-d727-4be0-8cbc-e43b9076b9bf");
        public static readonly Guid DieselId = new Guid("1c3a639a-bc50-466c-a466-eddc40315b04");
        public static readonly Guid GasolineId = new Guid("10fffef3-e20f-4513-91de-6bf9ca4dfb3e");
        public static readonly Guid VentilatedId = new Guid("1a7fe6ee-77f7-40bd-8f0c-08beb752d89b");

        public static readonly Guid VolumeId = new Guid("d06fdb41-5d72-4437-9c2b-c5988849b7f8");

        public static readonly Guid DutyCycleId = new Guid("11ba067d-2086-4468-bd69-0564df34d09e");

        #region IUITextModule Members

        /// <summary>
        /// Yields each key that Text has a branch for, in a fixed order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PowerId;
                yield return EngineTypeId;
                yield return DieselId;
                yield return GasolineId;
                yield return VentilatedId;
                yield return VolumeId;
                yield return DutyCycleId;
            }
        }


        /// <summary>
        /// Keys are compared one after another and the first match returns; a key not listed in
        /// TextIds returns an empty string.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English UI language gets English strings; every other language id,
            // including unknown ones, falls through to the Russian text.
            bool englishText = languageId == EnglishUILanguage.IdValue;

            if (textId == PowerId)
            {
                if (!englishText)
                    return "Мощность:";
                return "Power:";
            }
            if (textId == EngineTypeId)
            {
                if (!englishText)
                    return "Тип двигателя:";
                return "Engine type:";
            }
            if (textId == GasolineId)
            {
                if (!englishText)
                    return "Бензиновый";
                return "Gasoline";
            }
            if (textId == DieselId)
            {
                if (!englishText)
                    return "Дизельный";
                return "Diesel";
            }
            // In English this key is labelled Polluted.
            if (textId == VentilatedId)
            {
                if (!englishText)
                    return "Загазованный";
                return "Polluted";
            }
            // The volume label starts in lowercase in both languages, unlike the other labels.
            if (textId == VolumeId)
            {
                if (!englishText)
                    return "объем:";
                return "volume:";
            }
            if (textId == DutyCycleId)
            {
                if (!englishText)
                    return "Цикл работы:";
                return "Duty cycle:";
            }
            return "";
        }

        #endregion IUITextModule Members
    }
}
