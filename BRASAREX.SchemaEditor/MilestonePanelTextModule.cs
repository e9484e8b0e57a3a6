/*
 * Supplies the milestone panel's interface strings in English and Russian, keyed by four fixed
 * Guid ids. TextIds announces which ids this module can answer, and Text checks the requested id
 * against each one in turn and returns the wording for the given language. MilestonePanel's
 * constructor reads MilestonesIsEmptyId this way for its empty-list message.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class MilestonePanelTextModule: IUITextModule
    {
        /// <summary>
        /// These Guids are the lookup keys callers pass to Text, so changing one breaks any caller
        /// still holding the old value.
        /// </summary>
        public static readonly Guid VentModeId = new Guid("2473b11d-2f72-469b-8211-8c5eb0717497");
        public static readonly Guid MilestonesIsEmptyId = new Guid("17b39775-5386-4f32-beb2-660fe3357f6b");
        public static readonly Guid DateAndTimeId = new Guid("6af1ece0-2e8f-48f1-baf9-93463c862482");
        public static readonly Guid ObjectsCountId = new Guid("e845308d-e5a3-4283-84c8-d1c08c3a2928");

        #region Implementation of IUITextProvider

        /// <summary>
        /// Every id listed here must have a case in Text; unknown ids return an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return VentModeId;
                yield return MilestonesIsEmptyId;
                yield return DateAndTimeId;
                yield return ObjectsCountId;
            }
        }

        /// <summary>
        /// Example: MilestonesIsEmptyId with the English language id returns "Milestones is not
        /// found"; with any other language id it returns "Этапы не найдены".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var engLang = languageId == EnglishUILanguage.IdValue;

            if (textId == VentModeId)
                return engLang ? "Ventilation mode:" : "Режим проветривания:";
            if (textId == MilestonesIsEmptyId)
                return engLang ? "Milestones is not found" : "Этапы не найдены";
            if (textId == DateAndTimeId)
                return engLang ? "Date and time:" : "Дата и время:";
            if (textId == ObjectsCountId)
                return engLang ? "Objects count:" : "Кол-во объектов:";

            return "";
        }

        #endregion
    }
}
