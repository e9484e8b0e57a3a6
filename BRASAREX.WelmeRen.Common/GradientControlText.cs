/*
 * Supplies the English and Russian captions for the gradient control's Apply and Change Color
 * buttons, keyed by two fixed Guids.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class GradientControlText: IUITextModule
    {
        public static readonly Guid ApplyId = new Guid("57722732-1610-431f-a29e-1e481c47bb22");
        public static readonly Guid ChangeColorSchemaId = new Guid("adc9b957-4088-47ce-93c7-e42b868777f7");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ApplyId;
                yield return ChangeColorSchemaId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // The Russian caption is returned for every language id except the English one. An
            // unknown textId gives an empty string.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if(textId == ApplyId)
            {
                if (isEnglish)
                    return "Apply";
                else
                    return "Применить";
            }
            else if(textId == ChangeColorSchemaId)
            {
                if (isEnglish)
                    return "Change Color";
                else
                    return "Сменить цвет";
            }

            return "";
        }
    }
}
