/*
 * Wraps one VerificationItem so a rule's item list can bind to it; it rejects null and adds no
 * state or behavior of its own.
 */
namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class CheckupVerificationItemViewModel : NotifyObject
    {
        [NotNull]
        public VerificationItem VerificationItem { get; }

        public CheckupVerificationItemViewModel([NotNull] VerificationItem verificationItem)
        {
            VerificationItem = verificationItem ?? throw new ArgumentNullException(nameof(verificationItem));
        }
    }
}
