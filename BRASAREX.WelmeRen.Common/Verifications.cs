namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// What a failed check found. A rule that passes returns no Verifications at all; an empty one
    /// still reports a failure.
    /// </summary>
    public class Verifications
    {
        public Verifications(VerificationItem[] items = null)
        {
            Items = items ?? new VerificationItem[0];
        }

        public VerificationItem[] Items { get; }
    }
}
