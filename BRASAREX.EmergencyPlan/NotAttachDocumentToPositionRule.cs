/*
 * Checks every position node in the scene for a blank DocumentId. When any are found, it puts
 * their count into the error text and returns one clickable finding per position; with none it
 * returns null. Each finding's action moves the scene view to that position, selects it and
 * refreshes the scene.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///     Ко всем позициям работ должны быть привязаны документы
    /// </summary>
    public sealed class NotAttachDocumentToPositionRule : EmergencyResponsePlanRule
    {
        /// <summary>
        /// Write-only: assigning the count rebuilds ErrorText. For example, 1 gives "У (1) позиции
        /// ..." and 3 gives "У (3) позиций ...", or the English text with the number when the UI
        /// language is English.
        /// </summary>
        private int PositionWithoutDocumentsCount
        {
            set
            {
                var word = value == 1 ? "позиции" : "позиций";
                ErrorText = IoC.LanguageIsEnglish ? $"The ({value}) positions has no operational part" : $"У ({value}) {word} отсутствует оперативная часть";
            }
        }

        public NotAttachDocumentToPositionRule()
        {
            CheckupType = BRASAREX.WelmeRen.Common.CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText =
                IoC.LanguageIsEnglish ? "The operational part of the accident management plan is a series of documents describing the actions that responsible persons will have to take in the event of an emergency." : "Оперативная часть плана ликвидации аварий представляет собой серию документов с описанием действий, которые должны будут предпринять ответственные лица в случае возникновения чрезвычайной ситуации.";
            // Links this rule to its parent by the parent's class name as a string.
            ParentRuleType = nameof(PositionMissingRule);
        }

        /// <summary>
        /// Message without a count; the count setter replaces it once a check finds positions.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "The position has no operational part" : "У позиции отсутствует оперативная часть";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var scene = IoC.Scene;
            // A DocumentId that is null, empty or only whitespace counts as no document.
            var positionsWithoutDocuments = scene.Nodes(Position.CodeValue)
                .Where(p => string.IsNullOrWhiteSpace(p.DocumentId)).ToArray();

            if (!positionsWithoutDocuments.Any())
                return Task.FromResult<Verifications>(null);

            // The number in the message is the number of findings returned below.
            PositionWithoutDocumentsCount = positionsWithoutDocuments.Length;
            var verificationItems = positionsWithoutDocuments.Select(position =>
                    new VerificationItem(position.DisplayName, null, position.Id,
                        () =>
                        {
                            // Runs only when the finding is activated, on the scene instance
                            // captured when the check ran.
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
