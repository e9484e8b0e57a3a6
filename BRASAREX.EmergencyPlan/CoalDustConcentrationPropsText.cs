/*
 * Supplies the English and Russian interface strings for the coal-dust label, its tooltip and the
 * presence check box, keyed by the three fixed GUIDs that TextIds yields.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal sealed class CoalDustConcentrationPropsText : IUITextModule
    {
        public static readonly Guid CoalDustConcentrationId = new Guid("e12d70c8-c01f-42c6-b49c-9ac2da10e19b");
        public static readonly Guid CoalDustConcentrationTooltipId = new Guid("a5179911-f4b0-4f71-8f8f-ebfb0654a646");
        public static readonly Guid CoalDustConcentrationIsSetId = new Guid("a1ef157f-039d-4e69-9aee-189c276bfd0e");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CoalDustConcentrationId;
                yield return CoalDustConcentrationTooltipId;
                yield return CoalDustConcentrationIsSetId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CoalDustConcentrationId)
                return isEnglish ? "Volatile matter release" : "Выход летучих веществ";

            if (textId == CoalDustConcentrationTooltipId)
                return isEnglish ? "Setting the value of coal dust concentration in exavation automatically." : "Задание концентрации угольной пыли в выработке";

            if (textId == CoalDustConcentrationIsSetId)
                return isEnglish ? "The presence of coal dust" : "Наличие угольной пыли";
            // An id not listed in TextIds yields an empty string rather than an exception.
            return "";
        }
    }
}
