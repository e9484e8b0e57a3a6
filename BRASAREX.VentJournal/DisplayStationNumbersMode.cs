/*
 * Defines an indicator display mode that, when activated, also enables a second scene display mode
 * identified by StationModeId. It supplies its own id, a Russian or English name and description,
 * the indicator subcategory name and an exclusive token id to the base display-mode machinery.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.VentJournal
{
    class DisplayStationNumbersMode : FanInputDataCategoryDisplayMode
    {
        public static readonly Guid ModeId = new Guid("7ec51823-f272-44d4-b39e-7e037543a43e");
        public static readonly Guid ModeExclusiveTokenId = new Guid("b3230657-1cb1-463a-9a12-5e118dda96fb");
        public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");

        public DisplayStationNumbersMode()
        {
            // The handler is attached once in the constructor, so every activation enables the
            // station mode again; nothing in this class disables it.
            OnActivation += (object o, EventArgs e) =>
            {
                IoC.Scene.EnableDisplayMode(StationModeId);
            };
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Station numbers" : "Номера замерных станций";

        public override string Description => IoC.LanguageIsEnglish ? "Displays measuring station numbers." :
            "Отображение номеров замерных станций.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => true;
    }
}
