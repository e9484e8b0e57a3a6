/*
 * Verification rule whose check always returns null, meaning no findings, and whose fix command
 * does nothing with any arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionDocsRule : IVerificationRule
    {
        public async Task<Verifications> VerifyAsync(CancellationToken token = new CancellationToken())
        {
            return null;
        }

        public void FixCommand(object args = null)
        {

        }
    }
}
