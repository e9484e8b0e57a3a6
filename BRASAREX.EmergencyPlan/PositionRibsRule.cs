/*
 * Verification rule whose check always returns a null result and whose fix command does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using BRASAREX.WelmeRen.Common;


namespace BRASAREX.EmergencyPlan
{
	internal class PositionRibsRule : IVerificationRule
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
