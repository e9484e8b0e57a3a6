/*
 * Finds position nodes that have no escapeway link flagged as reserve, including positions with no
 * escapeways at all, and reports them as a recommendation with their count in the error text. With
 * none found the check returns null. Otherwise each finding carries the position's name and Id and
 * an action that moves the view to the position, selects it and refreshes the scene.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///      У позиции должны быть заданы запасные выходы.
    /// </summary>
    public sealed class NotSetupEmergencyExitOfPositionRule : EmergencyResponsePlanRule
    {
        /// <summary>
        /// Setting the count rewrites ErrorText; the Russian text uses "позиции" for exactly 1 and
        /// "позициям" otherwise, e.g. 4 gives "Не заданы запасные выходы для (4) позициям".
        /// </summary>
        private int NotSetupEmergencyExitOfPositionCount
        {
            set
            {
                var word = value == 1 ? "позиции" : "позициям";
                ErrorText = IoC.LanguageIsEnglish ? $"The emergency exit are not specified to ({value}) positions" : $"Не заданы запасные выходы для ({value}) {word}";
            }
        }

        public NotSetupEmergencyExitOfPositionRule()
        {
            CheckupType = BRASAREX.WelmeRen.Common.CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText =
                IoC.LanguageIsEnglish ? "To evacuate in the event of an accident, the position must be given emergency exit routes." : "Для эвакуации при возникновении аварии у позиции должны быть заданы пути запасных выходов.";
            ParentRuleType = nameof(PositionMissingRule);
        }

        public override void SetupPendingErrorName()
        {
            // Message without a count; the count setter replaces it once the check finds
            // positions.
            ErrorText = IoC.LanguageIsEnglish ? "The emergency exit are not specified to position" : "Не заданы запасные выходы для позиции";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var scene = IoC.Scene;
            var positionsWithoutDocuments = scene.Nodes(Position.CodeValue)
                .Where(p => !PositionProperties.Escapeways(p).Any(r => r.IsReserve)).ToArray();

            if (!positionsWithoutDocuments.Any())
                return Task.FromResult<Verifications>(null);

            NotSetupEmergencyExitOfPositionCount = positionsWithoutDocuments.Length;
            var verificationItems = positionsWithoutDocuments.Select(position =>
                    new VerificationItem(position.DisplayName, null, position.Id,
                        () =>
                        {
                            scene.MoveToLocation(position.Location);
                            var setSelectedObjectCommand = new SetSelectedObjectCommand(position);
                            setSelectedObjectCommand.Execute();
                            scene.Refresh();
                        }))
                .ToList();

            return Task.FromResult(new Verifications(verificationItems.ToArray()));
        }
    }
}
