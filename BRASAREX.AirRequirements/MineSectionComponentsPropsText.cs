/*
 * Supplies the localized UI strings for the section components panel in Russian or English.
 * TextIds lists the three ids this module answers for, and Text maps each id to its string for the
 * requested language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionComponentsPropsText: IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return NameId;
                yield return AddComponentId;
                yield return DeleteComponentTooltipId;
            }
        }

        public static readonly Guid NameId = new Guid("806e0d4a-d3ad-49cb-8383-33c564c7fb27");
        public static readonly Guid AddComponentId = new Guid("e8df4873-67ee-4f5a-9f0b-a1dc8dfd8d6d");
        public static readonly Guid DeleteComponentTooltipId = new Guid("c93b241c-3117-41e6-ada3-d9865ee61673");

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == NameId)
            {
                if (!isEnglish)
                    return "Название";
                else
                    return "Name";
            }

            if (textId == AddComponentId)
            {
                if (!isEnglish)
                    return "Добавить компонент";
                else
                    return "Add Component";
            }

            if (textId == DeleteComponentTooltipId)
            {
                if (!isEnglish)
                    return "Удалить компонент";
                else
                    return "Delete the component";
            }

            // An id this module does not know gives an empty string rather than an exception.
            return "";
        }
    }
}
