/*
 * Declares a display mode that, by its description text, highlights water reducers pointing
 * against the simulated flow. It only supplies an id, localized names, a sub-category and an
 * exclusive token; the highlighting happens wherever ModeId is checked.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class DisplayClosedWaterReducersMode : PipeOutputDataDisplayMode
    {
        public static readonly Guid ModeId = new Guid("0CE4F23A-1582-40EE-BF44-54C8146D1ACD");
        /// <summary>
        /// Returned by ExclusiveTokenId and kept apart from ModeId.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("0c14b281-86eb-44c8-ac05-4999b6f63c23");

        public override Guid Id => ModeId;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Закрытые редукционные клапаны" : "Closed water reducers";

        public override string Description => !IoC.LanguageIsEnglish ? "Подсветка тех редукционных клапанов, которые направлены против течения по результатам моделирования течения воды." : "Highlights those water reducers that are directed against the current based on the results of modeling the flow of water.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False marks this mode as not tied to an indicator.
        /// </summary>
        public override bool IsForIndicator => false;

        public DisplayClosedWaterReducersMode()
        {
        }
    }
}
