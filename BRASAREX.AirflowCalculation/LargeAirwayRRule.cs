/*
 * Verification rule that carries the public MaxR airway resistance threshold, the same value as
 * the bulkhead rule's MaxResistance. Its check returns null and its fix does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.AirflowCalculation
{
    class LargeAirwayRRule : IVerificationRule
    {
        /// <summary>
        /// Порог для определения того, что сопротивление выработки слишком большое (кг/м7)
        /// </summary>
        public const double MaxR = 152.95743194668924;

        public async Task<Verifications> VerifyAsync(CancellationToken token = default(CancellationToken))
        {
            return null;
        }

        public void FixCommand(object args = null)
        {
        }
    }
}
