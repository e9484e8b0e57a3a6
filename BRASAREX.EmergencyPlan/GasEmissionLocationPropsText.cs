/*
 * Supplies the labels for the gas emission panel in English or Russian, each looked up by a fixed
 * Guid. The labels cover the gas choice between methane, carbon monoxide and hydrogen, and how the
 * emission is defined, either by intensity or from measurements, with the matching input labels.
 * TextIds yields ten ids, and Text matches each of them.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class GasEmissionLocationPropsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return GasTypeId;
                yield return MethaneId;
                yield return CarbonMonoxideId;
                yield return HydrogenId;
                yield return DefinedId;
                yield return ByIntensityId;
                yield return ByMeasurementsId;
                yield return IntensityId;
                yield return ConsumptionRibId;
                yield return ConcentrationId;
            }
        }

        /// <summary>
        /// The English language id is the only one that gives English text; every other language id
        /// gives Russian. An unmatched id falls through to the final return.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            // Each branch returns at once, and since the ids are distinct, the order of the checks
            // has no effect on the result.
            if (textId == GasTypeId)
                return isEnglish ? "Gas:" : "Газ:";
            if (textId == MethaneId)
                return isEnglish ? "Methane" : "Метан";
            if (textId == CarbonMonoxideId)
                return isEnglish ? "Carbon monoxide" : "Угарный газ";
            if (textId == HydrogenId)
                return isEnglish ? "Hydrogen" : "Водород";
            if (textId == DefinedId)
                return isEnglish ? "Defined:" : "Задается:";
            if (textId == ByIntensityId)
                return isEnglish ? "By intensity" : "Интенсивностью";
            if (textId == ByMeasurementsId)
                return isEnglish ? "Based on measurements" : "На основании замеров";
            if (textId == IntensityId)
                return isEnglish ? "Intensity:" : "Интенсивность:";
            if (textId == ConsumptionRibId)
                return isEnglish ? "Consumption in rib:" : "Расход в выработке:";
            if (textId == ConcentrationId)
                return isEnglish ? "Measured concentration:" : "Замеренная концентрация:";

            // This returns an empty string for any id outside the ten listed.
            return "";
        }

        /// <summary>
        /// These ids are public and static so other code can request the texts by id. Adding a
        /// label means adding its id here, a yield in TextIds and a branch in Text.
        /// </summary>
        public static readonly Guid GasTypeId = new Guid("7f002e1f-5d35-420d-bd50-ead69f3dfa7d");
        public static readonly Guid MethaneId = new Guid("1eaf9f47-f4fc-42a2-aff5-722df912a615");
        public static readonly Guid CarbonMonoxideId = new Guid("ab00db53-46c1-4f13-916b-bf664e607f53");
        public static readonly Guid HydrogenId = new Guid("d04e07d1-b32a-4eb5-b293-9ba1ec85608c");
        public static readonly Guid DefinedId = new Guid("314c3b50-5bb2-4304-826f-3543efd30d6d");
        public static readonly Guid ByIntensityId = new Guid("9902b75d-3edf-45b1-a1d4-6b683bc189a6");
        public static readonly Guid ByMeasurementsId = new Guid("aaccb35b-2696-4bdd-a36a-5ae80e45bfdc");
        public static readonly Guid IntensityId = new Guid("364262d4-1f14-43f4-98d7-d4428445a0d3");
        public static readonly Guid ConsumptionRibId = new Guid("a5501ecc-859b-4ce6-b7e8-10dd6c005c6c");
        public static readonly Guid ConcentrationId = new Guid("9ad11f18-84be-4051-a206-8374e4005c94");
    }

}
