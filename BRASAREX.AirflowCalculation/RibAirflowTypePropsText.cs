/*
 * Supplies three captions for the rib airflow type UI: English when languageId is the English
 * language identifier, Russian for any other. TextIds yields the three identifiers, in the same
 * order in which Text checks them.
 */
namespace BRASAREX.AirflowCalculation
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    internal class RibAirflowTypePropsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirflowTypeId;
                yield return AutoDetectedId;
                yield return AlwaysFreshId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // flag selects English only for that one language identifier.
            bool flag = languageId == EnglishUILanguage.IdValue;
            if (textId == AirflowTypeId)
            {
                if (!flag)
                {
                    return "Тип:";
                }
                return "Type:";
            }
            if (textId == AutoDetectedId)
            {
                if (!flag)
                {
                    return "По умолчанию";
                }
                return "Auto-detected";
            }
            if (textId == AlwaysFreshId)
            {
                if (!flag)
                {
                    return "Всегда свежая";
                }
                return "Always fresh";
            }
            // Any other identifier gives an empty string in every language.
            return "";
        }

        public static readonly Guid AirflowTypeId = new Guid("1f94e1b7-a203-4983-ace2-76af8498100b");
        public static readonly Guid AutoDetectedId = new Guid("2970213a-aed0-4742-b316-31ded6df4248");
        public static readonly Guid AlwaysFreshId = new Guid("9fc3debe-9ed8-4c57-87fb-3f5a3ebe71cd");
    }
}
