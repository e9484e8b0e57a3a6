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
        Task<Verifications> VerifyAsync(CancellationToken token = default);
    }
}
