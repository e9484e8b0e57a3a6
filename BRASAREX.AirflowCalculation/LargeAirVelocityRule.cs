/*
 * Flags visible ribs whose air velocity RibWithTooLargeAirVelocityTemplate judges too large, and
 * returns one verification entry per rib. VerifyInternalAsync filters the scene and writes the
 * match count to a property whose setter rebuilds the localized error text. Each entry carries an
 * action that highlights the rib and moves the view to it. The rule is required, runs
 * automatically, and is parented to NotSetupFanParametersRule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.AirflowCalculation
{
    public sealed class LargeAirVelocityRule : ModelingRule
    {
        private int _countOfRibsWithTooLargeAirVelocity;

        private int CountOfRibsWithTooLargeAirVelocity
        {
            get => _countOfRibsWithTooLargeAirVelocity;
            // Every write also rebuilds ErrorText in English or Russian, so the message always
            // carries the latest count.
            set
            {
                SetProperty(ref _countOfRibsWithTooLargeAirVelocity, value);
                ErrorText = IoC.LanguageIsEnglish ? $"Exceeding the maximum speed in {_countOfRibsWithTooLargeAirVelocity} ribs" :
                    $"Превышение максимальной скорости в ({_countOfRibsWithTooLargeAirVelocity}) выработках";
            }
        }

        public LargeAirVelocityRule()
        {
            CheckupType = CheckupType.Required;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "According to safety regulations, the maximum permissible speed in the workings is regulated."
                : "Согласно правил безопасности максимально допустимая скорость в выработках регламентирована.";
            ParentRuleType = nameof(NotSetupFanParametersRule);
        }

        /// <summary>
        /// Sets a generic message with no count; text that includes the count comes only from the
        /// counter's setter.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish? "Exceeding the maximum speed in ribs" : "Превышение максимальной скорости в выработках";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var ribs = IoC.Scene.VisibleRibs().ToArray().Where(RibWithTooLargeAirVelocityTemplate.AirVelocityIsTooLarge).ToArray();
            // No match gives a null result rather than an empty Verifications. The counter is not
            // written on this path, so ErrorText keeps whatever it held before.
            if (!ribs.Any())
            {
                return Task.FromResult((Verifications)null);
            }
            CountOfRibsWithTooLargeAirVelocity = ribs.Length;
            List<VerificationItem> verifications = new List<VerificationItem>();
            foreach (var rib in ribs)
            {
                var verification = new VerificationItem("Выработка " + rib.DisplayName, null, rib.Id,
                    () =>
                    {
                        // Turns the mode on only if it is off. It then narrows the selection to
                        // this rib, refreshes the scene, and moves the view to the rib's start
                        // node.
                        if (!IoC.Scene.HasDisplayModeEnabled(DisplayTooLargeRibAirVelocityMode.ModeId))
                        {
                            IoC.Scene.EnableDisplayMode(DisplayTooLargeRibAirVelocityMode.ModeId);
                        }
                        IoC.Scene.ClearSelection();
                        IoC.Scene.AddSelectedObject(rib);
                        new SetSelectedObjectCommand(rib).Execute();
                        IoC.Scene.Refresh();
                        IoC.Scene.MoveToLocation(rib.FromNode.Location);
                    });
                verifications.Add(verification);
            }

            return Task.FromResult(new Verifications(verifications.ToArray()));
        }
    }
}
