/*
 * Supplies one volume label for VolumeId, the sole key in TextIds. English is chosen only for the
 * English language id, Russian otherwise, and unknown keys yield an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaCameraPropsText : IUITextModule
    {
        public static readonly Guid VolumeId = new Guid("b761273f-ee98-47fe-940f-a04755151980");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return VolumeId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == VolumeId)
            {
                return isEnglish ? "Volume:" : "Объем:";
            }

            return "";
        }
    }
}
