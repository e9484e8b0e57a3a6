/*
 * Supplies the single volume label keyed by VolumeId, which is the only key TextIds lists. Any
 * non-English language id gets the Russian text, and any other key returns an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOCameraPropsText : IUITextModule
    {
        public static readonly Guid VolumeId = new Guid("f9485d9a-58ab-4dd6-9c6c-f272631119ad");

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
