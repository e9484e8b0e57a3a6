/*
 * A text module that maps fourteen fixed Guid ids to short interface labels for duct and airway
 * properties, such as turn and fitting counts, cross-section, perimeter and leakage. TextIds lists
 * the ids, and Text returns an English or Russian string for one of them. English is used only
 * when the language id equals EnglishUILanguage.IdValue, and any other language id gets Russian.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATODuctPropsText : IUITextModule
    {
        /// <summary>
        /// Each Guid is a fixed key that other code uses to ask for a label, so changing one breaks
        /// every lookup made with the old value.
        /// </summary>
        public static readonly Guid RibCrossAreaId = new Guid("EB444B93-7BA0-48BD-A673-363C34F56D94");
        public static readonly Guid StopeDistanceId = new Guid("661FD2B8-8003-43D4-8DB0-9CDB78026A6D");
        public static readonly Guid Turns60Id = new Guid("F7499CF2-D9F0-4B0D-A56C-20906439375F");
        public static readonly Guid Turns30Id = new Guid("C113DD50-B28F-4EDA-A3A2-A5297C05E5F5");
        public static readonly Guid Taps45Id = new Guid("3B8E8CA6-F18A-4199-83C8-D6C16754AD7D");
        public static readonly Guid Tees60Id = new Guid("F292D9A1-A358-42DF-9D89-18805BE4E2DB");
        public static readonly Guid ModelId = new Guid("E9EB2C6C-EB2B-47E1-977B-16C340E45562");
        public static readonly Guid GostId = new Guid("0FFA8008-044B-47EB-8076-BAB9DA8826CE");
        public static readonly Guid HoleId = new Guid("6CB5B966-ED46-44B6-9F7D-8C8B1BFB2D2A");
        public static readonly Guid AirwayId = new Guid("40375B64-5108-40D4-AEB9-8D8455D0356D");
        public static readonly Guid CrossSectionId = new Guid("10130E84-F7C2-4DE2-9D99-195620F8EEDA");
        public static readonly Guid PerimeterId = new Guid("62F7B6C7-2634-43B8-816C-C0752F5EB038");
        public static readonly Guid KFactorId = new Guid("F69FA57F-F2AB-4985-83F2-58C1F4598AE3");
        public static readonly Guid LeakageId = new Guid("961678B8-C0AE-4EFB-AE39-B661E906759E");

        /// <summary>
        /// Yields all fourteen ids; the order here differs from the field order, with Turns30Id
        /// listed before Turns60Id.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RibCrossAreaId;
                yield return StopeDistanceId;
                yield return Turns30Id;
                yield return Turns60Id;
                yield return Taps45Id;
                yield return Tees60Id;
                yield return ModelId;
                yield return GostId;
                yield return HoleId;
                yield return AirwayId;
                yield return CrossSectionId;
                yield return PerimeterId;
                yield return KFactorId;
                yield return LeakageId;
            }
        }

        /// <summary>
        /// Compares the id against each field in turn and returns the first match. Because the
        /// ternaries test !isEnglish, the Russian string is the first branch in each line.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Anything other than exactly the English language id counts as non-English, so an
            // unknown language id yields Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == RibCrossAreaId)
            {
                return !isEnglish ? "S выработки:" : "Airway S:";
            }

            if (textId == Turns30Id)
            {
                return !isEnglish ? "Повороты на 30°:" : "30° turns:";
            }

            if (textId == Turns60Id)
            {
                return !isEnglish ? "Повороты на 60°:" : "60° turns:";
            }

            if (textId == Taps45Id)
            {
                return !isEnglish ? "Отводы под 45°:" : "45° taps:";
            }

            if (textId == Tees60Id)
            {
                return !isEnglish ? "Тройники на 60°:" : "60° tees:";
            }

            if (textId == StopeDistanceId)
            {
                return !isEnglish ? "L до забоя:" : "L to stope face:";
            }

            if (textId == ModelId)
            {
                return !isEnglish ? "Марка:" : "Model:";
            }

            if (textId == GostId)
            {
                return !isEnglish ? "ТУ 3146" : "Unknown";
            }

            if (textId == HoleId)
            {
                return !isEnglish ? "Скважина" : "Hole";
            }

            if (textId == AirwayId)
            {
                return !isEnglish ? "Выработка" : "Airway";
            }

            if (textId == CrossSectionId)
            {
                return !isEnglish ? "Сечение:" : "Cross-section:";
            }

            if (textId == PerimeterId)
            {
                return !isEnglish ? "Периметр:" : "Perimeter:";
            }

            if (textId == KFactorId)
            {
                return !isEnglish ? "Коэф-т α:" : "K-factor:";
            }

            if (textId == LeakageId)
            {
                return !isEnglish ? "Утечки воздуха через скважины" : "Leakage through old holes";
            }

            // Any id not listed gives an empty string, not an exception.
            return "";
        }
    }
}
