/*
 * Supplies English or Russian labels for a camera properties panel. TextIds lists three fixed GUID
 * keys, and Text maps a key plus a language id to its string. Any language other than English gets
 * the Russian text, and an unknown key gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal sealed class DalnoraCameraPropsText : IUITextModule
    {
        public static readonly Guid VolumeId = new Guid("327afd3b-5add-4772-9885-5db4aa51506e");
        public static readonly Guid KeroseneCutterId = new Guid("6b9d4f80-6c0c-4eba-8d40-1f0c6c2bfcb4");
        public static readonly Guid KeroseneCutterPostsId = new Guid("83adcd40-f917-4e32-beb1-16e652ba058d");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return VolumeId;
                yield return KeroseneCutterId;
                yield return KeroseneCutterPostsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match on the English language id selects English; every other id falls
            // through to Russian.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == VolumeId)
            {
                return isEnglish ? "Volume:" : "Объем:";
            }

            if (textId == KeroseneCutterId)
            {
                return isEnglish ? "Kerosene cutter" : "Керосинорезка";
            }

            if (textId == KeroseneCutterPostsId)
            {
                return isEnglish ? "Kerosene cutter posts" : "Посты керосинорезок";
            }

            return string.Empty;
        }
    }
}
