using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// Rules of the shell's schema-control panel: run by Verify when IsNewVerification and chosen in its options.
        /// </summary>
        bool IsNewVerification => false;

        Guid RuleId => Guid.Empty;

        VerificationRuleTypes? RuleType => null;

        VerificationRuleGroups? RuleGroup => null;

        IEnumerable<VerificationResult> Verify() => Enumerable.Empty<VerificationResult>();

        void ExecuteCommand(object args = null) { }
    }
}
