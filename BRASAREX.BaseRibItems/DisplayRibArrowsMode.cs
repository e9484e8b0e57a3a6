/*
 * Display mode that switches the drawing of airflow arrows on the schema. The airflow templates
 * check its ModeId for visibility and use it as their creation mode. It is on by default, returns
 * English or Russian text depending on the UI language, and reports a fixed exclusive token id.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal class DisplayRibArrowsMode : RibItemsDisplayMode
    {
        /// <summary>
        /// Airflow compares this id against the scene's enabled display modes before drawing any
        /// arrow.
        /// </summary>
        public static readonly Guid ModeId = new Guid("c793b094-0d32-4932-90ec-f456c3771731");
        public static readonly Guid ModeExclusiveTokenId = new Guid("fca85743-cc8f-4965-90c7-17f033de785f");

        public override bool IsEnabledByDefault => true;

        public override Guid Id => ModeId;

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Воздушные потоки";
                return "Airflow arrows";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Включение или отключение отображения воздушных потоков.";
                return "Displays airflow arrows on the schema.";
            }
        }

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;
    }
}
