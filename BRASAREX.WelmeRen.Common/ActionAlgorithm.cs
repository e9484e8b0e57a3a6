namespace BRASAREX.WelmeRen.Common
{
    using System.Windows.Input;

    /// <summary>
    /// One-off scene tool: Escape cancels it, and once it is finished or cancelled (not replaced
    /// by another algorithm) the default algorithm takes over again.
    /// </summary>
    public abstract class ActionAlgorithm : AlgorithmBase
    {
        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Cancel();
                return true;
            }

            return base.OnKeyDown(e);
        }

        public override void Finish()
        {
            base.Finish();
            ReturnToDefaultAlgorithm();
        }

        public override void Cancel(IAlgorithm newAlgo = null)
        {
            base.Cancel(newAlgo);
            if (newAlgo == null)
                ReturnToDefaultAlgorithm();
        }

        /// <summary>
        /// Only while this is still the current algorithm: a temporary one is given back to the
        /// algorithm it replaced by the manager itself.
        /// </summary>
        private void ReturnToDefaultAlgorithm()
        {
            if (IoC.Algorithm != null && IoC.Algorithm.Current == this)
                IoC.Algorithm.SetDefaultAlgorithm();
        }
    }
}
