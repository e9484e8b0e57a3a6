/*
 * Supplies the captions and tooltips for the schema checkup panel through the IUITextModule
 * contract. TextIds announces the seven text ids, and Text maps one of those ids plus a language
 * id to a string. English text is returned only when the language id equals
 * EnglishUILanguage.IdValue, and every other language id gets the Russian text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class SchemaControlPanelText : IUITextModule
    {
        public static readonly Guid StartCheckId = new Guid("209f2512-b3a9-4ec4-b896-4944a9a66bc1");
        public static readonly Guid OptionsId = new Guid("3be501fb-2566-4c10-ae63-81435ff489ef");
        public static readonly Guid ButtonOptionsId = new Guid("08f7e5b8-79f2-458b-a324-051e1de94c9d");


        public static readonly Guid ToPendingId = new Guid("b9041be6-ec81-4399-bfb4-942b8e2989b4");

        public static readonly Guid ToPendingTooltipId = new Guid("a2e06924-ec5a-4fc9-a036-e32fae4a9ebb");


        public static readonly Guid ActivateId = new Guid("91c68f60-0dc1-4d82-a13e-3ceabc6fa089");

        public static readonly Guid ActivateTooltipId = new Guid("efb63cc2-1503-4558-b5ea-f6e36e1a9c0b");

        /// <summary>
        /// Yields the same seven ids that Text recognizes. The order here has no effect on the
        /// lookup in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return StartCheckId;
                yield return OptionsId;
                yield return ButtonOptionsId;

                yield return ToPendingId;
                yield return ActivateId;

                yield return ToPendingTooltipId;
                yield return ActivateTooltipId;
                
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Computed once, so every branch below chooses between the same two languages.
            var isEn = languageId == EnglishUILanguage.IdValue;

            if (textId == StartCheckId)
            {
                return isEn ? "Start check" : "Провести проверку";
            }

            if (textId == OptionsId)
            {
                return isEn ? "Configure validation settings" : "Настройка параметров проверки";
            }

            if (textId == ButtonOptionsId)
            {
                return isEn ? "Settings" : "Настройка";
            }

            if (textId == ToPendingId)
            {
                return isEn ? "Put off rule" : "Отложить правило";
                
            }

            if (textId == ActivateId)
            {
                return isEn ? "Activate rule" : "Активировать правило";
            }

            if (textId == ToPendingTooltipId)
            {
                return isEn ? "Mark selected rule as pending" : "Отметить выделенное правило как отложенное";
            }

            if (textId == ActivateTooltipId)
            {
                return isEn ? "Mark selected rule as active" : "Отметить выделенное правило как активное";
            }


            // Any id not matched above, such as one belonging to another module, gives an empty
            // string rather than an exception.
            return string.Empty;
        }
    }
}
