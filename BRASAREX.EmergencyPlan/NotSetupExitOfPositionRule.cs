/*
 * Reports position nodes lacking any escapeway marked as main; it is the main-exit counterpart of
 * the reserve-exit rule. The check writes the count of such positions into the error text and
 * returns one finding per position, whose action moves the view to it, selects it and refreshes
 * the scene. An empty result is returned as null rather than as an empty Verifications.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///      У позиции должны быть заданы выходы.
    /// </summary>
    public sealed class NotSetupExitOfPositionRule : EmergencyResponsePlanRule
    {
        /// <summary>
        /// Word form: "позиции" for 1 and "позициям" for any other count, so 2 gives "Не заданы
        /// выходы для (2) позициям".
        /// </summary>
        private int NotSetupExitOfPositionCount
        {
            set
            {
                var word = value == 1 ? "позиции" : "позициям";
                ErrorText = IoC.LanguageIsEnglish ? $"No outputs specified for ({value}) positions" : $"Не заданы выходы для ({value}) {word}";
            }
        }

        public NotSetupExitOfPositionRule()
        {
            CheckupType = BRASAREX.WelmeRen.Common.CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText =
                IoC.LanguageIsEnglish ? "To evacuate in case of an accident, the position must be given exit routes." : "Для эвакуации при возникновении аварии у позиции должны быть заданы пути выходов.";
            // Ties this rule to PositionMissingRule by name, as the other position rules here do.
            ParentRuleType = nameof(PositionMissingRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "No outputs specified for position" : "Не заданы выходы для позиции";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var scene = IoC.Scene;
            var positionsWithoutDocuments = scene.Nodes(Position.CodeValue)
                .Where(p => !PositionProperties.Escapeways(p).Any(r => r.IsMain)).ToArray();

            if (!positionsWithoutDocuments.Any())
                return Task.FromResult<Verifications>(null);

            NotSetupExitOfPositionCount = positionsWithoutDocuments.Length;
            var verificationItems = positionsWithoutDocuments.Select(position =>
                    new VerificationItem(position.DisplayName, null, position.Id,
                        () =>
                        {
                            // The lambda captures scene and position, so it acts on those objects
                            // even if it is activated much later.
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
