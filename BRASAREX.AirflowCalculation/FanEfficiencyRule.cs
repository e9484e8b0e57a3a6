/*
 * Verification rule whose check always completes with a null Verifications result and whose fix
 * command does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.AirflowCalculation
{
    class FanEfficiencyRule : IVerificationRule
    {
        public async Task<Verifications> VerifyAsync(CancellationToken token = default(CancellationToken))
        {
            return null;
        }

        public void FixCommand(object args = null)
        {
        }
    }
}
