/*
 * Declares a display mode for showing reserve escapeways. Besides identity, bilingual texts and an
 * exclusivity token, it reacts to activation by rebuilding rib geometry.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DisplayReserveEscapewaysMode : ErPlanDisplayMode
    {
        public static readonly Guid ModeId = new Guid("76e5cfb1-c16a-4a14-899a-1b96e7648adf");
        public static readonly Guid ModeExclusiveTokenId = new Guid("ac1d4b5d-4937-48a2-80cb-9e3b18a54e62");

        public override void Initialize()
        {
            // Every rib's geometry is rebuilt when the mode activates, because how escapeways look
            // depends on it. ToList takes a snapshot before ForEach runs. Initialize must run
            // before the first activation, and each call adds one more handler.
            OnActivation += (o, e) => { Scene.Ribs().ToList().ForEach(r => r.UpdateGeometry()); };
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Reserve escapeways" : "Запасные выходы";

        public override string Description => IoC.LanguageIsEnglish
            ? "Displays reserve escapeways on the schema."
            : "Включение или отключение отображения запасных эвакуационных выходов.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;
    }
}
