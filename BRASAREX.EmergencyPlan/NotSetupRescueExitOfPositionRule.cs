/*
 * Reports position nodes with no rescue routes; this is a recommendation-level rule that does not
 * run automatically. The check builds the error text from the count of such positions and returns
 * one finding per position. Each finding's action moves the view there, selects the position
 * through SetSelectedObjectCommand and refreshes the scene. With no such positions the check
 * returns null.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///      У позиции должны быть заданы пути ходов спасателей.
    /// </summary>
    public sealed class NotSetupRescueExitOfPositionRule : EmergencyResponsePlanRule
    {
        /// <summary>
        /// Assigning the count sets ErrorText, e.g. 1 gives "Не заданы пути подхода спасателей для
        /// (1) позиции" and 5 ends in "(5) позициям".
        /// </summary>
        private int NotSetupRescueExitOfPositionCount
        {
            set
            {
                var word = value == 1 ? "позиции" : "позициям";
                ErrorText = IoC.LanguageIsEnglish ? $"The ways of the rescuers approach are not specified to ({value}) positions" : $"Не заданы пути подхода спасателей для ({value}) {word}";
            }
        }

        public NotSetupRescueExitOfPositionRule()
        {
            CheckupType = BRASAREX.WelmeRen.Common.CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText =
                IoC.LanguageIsEnglish ? "The position must have the paths of the rescuers approaches." : "У позиции должны быть заданы пути подходов спасателей.";
            ParentRuleType = nameof(PositionMissingRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "The ways of the rescuers approach are not specified for position" : "Не заданы пути подхода спасателей для  позиции";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var scene = IoC.Scene;
            var positionsWithoutDocuments = scene.Nodes(Position.CodeValue)
                .Where(p => !PositionProperties.RescueRoutes(p).Any()).ToArray();

            // Null, not an empty Verifications, signals that every position passed.
            if (!positionsWithoutDocuments.Any())
                return Task.FromResult<Verifications>(null);

            NotSetupRescueExitOfPositionCount = positionsWithoutDocuments.Length;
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
