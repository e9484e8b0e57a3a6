/*
 * Copies each rib's current smoke start and end into its accident smoke start and end, then
 * refreshes the scene once. ClearSmokeFromSchemeCommand zeroes these same accident values. The
 * command is available only while the dynamic smoke display mode is on.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Сохранение текущих результатов задымления в схему.
    /// </summary>
    internal class SaveSmokeToSchemeCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("22b7318b-0fb0-4c0f-babf-8836981ea200");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Сохранение результатов задымления в схему" : "Save smoke results to scheme";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // Execute repeats the CanExecute check, so a direct call while the mode is off changes
            // nothing and skips base.Execute.
            if (!CanExecute(args)) return;

            foreach (IRib rib in IoC.Scene.Ribs())
            {
                double smokeStart = RibProperties.SmokeStart(rib);
                double smokeEnd = RibProperties.SmokeEnd(rib);

                RibProperties.SetAccidentSmokeStart(rib, smokeStart);
                RibProperties.SetAccidentSmokeEnd(rib, smokeEnd);
            }

            // Refresh runs once after all ribs are updated, not once for each rib.
            IoC.Scene.Refresh();

            base.Execute(args);
        }

        public override bool CanExecute(object args)
        {
            // Tests for the same mode identifier that DisplaySmokeCommand enables.
            return IoC.Scene.HasDisplayModeEnabled(DisplayDynamicSmokeMode.ModeId);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
