/*
 * Verification rule whose VerifyAsync always returns null, which reports no error, and whose
 * FixCommand does nothing.
 */
#region

using System.Threading;
using System.Threading.Tasks;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class SequantialVentilationRule : IVerificationRule
 {
  public async Task<Verifications> VerifyAsync(CancellationToken token = default)
  {
   return null;
  }

  public void FixCommand(object args = null)
  {
  }
 }
}
