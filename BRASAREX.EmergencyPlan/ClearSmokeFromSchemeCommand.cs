/*
 * Sets the accident smoke start and end to zero on every rib of the current scene, then calls
 * base.Execute.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Удаление результатов задымления из схемы.
    /// </summary>
    internal class ClearSmokeFromSchemeCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("80ea535a-fdc4-428d-a4b4-f329627d3d22");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Удаление результатов задымления из схемы" : "Clear smoke results from scheme";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // Both the start and the end are zeroed on each rib, so no rib is left with only one
            // of the two values cleared.
            foreach (IRib rib in IoC.Scene.Ribs())
            {
                RibProperties.SetAccidentSmokeStart(rib, 0);
                RibProperties.SetAccidentSmokeEnd(rib, 0);
            }

            base.Execute(args);
        }

        /// <summary>
        /// Always enabled; on a scene with no ribs the loop just does nothing.
        /// </summary>
        public override bool CanExecute(object args)
        {
            return true;
        }

        public override bool CanBeAutoRepeated => false;
    }
}
