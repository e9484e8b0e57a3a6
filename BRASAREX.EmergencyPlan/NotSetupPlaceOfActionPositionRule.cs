/*
 * Flags positions that are neither marked as applying to all ribs nor linked to any rib, that is,
 * positions with no place of action. Unlike the exit, rescue and document rules, this one is
 * automatic and uses the Default checkup type rather than Recommendation. Findings follow the same
 * pattern: the count goes into the error text and there is one navigable item per position, or
 * null when every position passes.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///     Ко всем позициям ликвидации аварий должны быть привязаны выработки
    /// </summary>
    public sealed class NotSetupPlaceOfActionPositionRule : EmergencyResponsePlanRule
    {
        /// <summary>
        /// Word forms as in the exit rules: "позиции" for 1 and "позициям" otherwise.
        /// </summary>
        private int NotSetupPlaceOfActionPositionsCount
        {
            set
            {
                var word = value == 1 ? "позиции" : "позициям";
                ErrorText = IoC.LanguageIsEnglish ? $"No locales specified ({value}) for positions" : $"Не заданы места действия ({value}) {word}";
            }
        }

        public NotSetupPlaceOfActionPositionRule()
        {
            CheckupType = BRASAREX.WelmeRen.Common.CheckupType.Default;
            IsAutoRule = true;
            TooltipText =
                IoC.LanguageIsEnglish ? $"All positions of the accident management plan should be linked to the ribs." : $"Ко всем позициям плана ликвидации аварий должны быть привязаны выработки.";
            ParentRuleType = nameof(PositionMissingRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "No locales specified for position" : "Не заданы места действия позиции";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var positionsWithoutRibs =
                IoC.Scene.Nodes(Position.CodeValue)
                    .Where(p => !PositionProperties.IsForAllRibs(p) && !PositionProperties.Ribs(p).Any()).ToArray();

            if (!positionsWithoutRibs.Any())
                return Task.FromResult<Verifications>(null);

            NotSetupPlaceOfActionPositionsCount = positionsWithoutRibs.Length;
            var verificationItems = positionsWithoutRibs.Select(position =>
                    new VerificationItem(position.DisplayName, null, position.Id,
                        () =>
                        {
                            // IoC.Scene is read again when the action runs, so the action uses
                            // whatever scene is current at that moment.
                            IoC.Scene.MoveToLocation(position.Location);
                            var setSelectedObjectCommand = new SetSelectedObjectCommand(position);
                            setSelectedObjectCommand.Execute();
                            IoC.Scene.Refresh();
                        }))
                .ToList();


            return Task.FromResult(new Verifications(verificationItems.ToArray()));
        }
    }

}
