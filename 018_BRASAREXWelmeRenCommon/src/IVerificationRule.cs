using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Defines validation rule to apply
    /// </summary>
    public interface IVerificationRule
    {
        /// <summary>
        /// Runs the checks asynchronously and can be cancelled through the token.
        /// </summary>
        Task<Verifications> VerifyAsync(CancellationToken token = default) => Task.FromResult<Verifications>(null);

        /// <summary> Правило проверки схемы (панель контроля схемы) </summary>
        bool IsNewVerification => false;

        /// <summary> Идентификатор правила </summary>
        System.Guid RuleId => System.Guid.Empty;

        /// <summary> Тип правила </summary>
        VerificationRuleTypes? RuleType => null;

        /// <summary> Группа правила </summary>
        VerificationRuleGroups? RuleGroup => null;

        /// <summary> Проверка по правилам панели проверки схемы </summary>
        IEnumerable<VerificationResult> Verify() => new VerificationResult[0];

        /// <summary> Исправляет найденное нарушение </summary>
        void ExecuteCommand(object args = null)
        {
        }
    }
}
