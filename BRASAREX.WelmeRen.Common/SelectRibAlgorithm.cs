/*
 * Lets the user pick a rib under the mouse as an interactive algorithm. On each mouse move it
 * hit-tests the visible rib and moves the highlight onto it. It does this only when the rib
 * differs from the current candidate and passes the optional RibSelector filter. A left click
 * while a candidate exists stores that candidate in SelectedRib and finishes. Finishing or
 * cancelling clears the highlight of the remaining candidate.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class SelectRibAlgorithm : ActionAlgorithm
    {
        public static readonly Guid IdValue = new Guid("9c1ff93e-e03a-4201-9179-a824be1d7ac8");

        public SelectRibAlgorithm()
        {
            SelectedRib = null;
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string Name
        {
             get { return IoC.LanguageIsEnglish ? "Selecting Airway" : "Выбор выработки";}
        }

        #region IRibSelector

        public IRib SelectedRib { get; private set; }

        /// <summary>
        /// Optional filter applied to ribs under the mouse. When it is null, every rib can be
        /// picked.
        /// </summary>
        public Func<IRib, bool> RibSelector { get; set; }

        #endregion

        /// <summary>
        /// The one rib this algorithm currently highlights, or null. Every path that replaces or
        /// drops it turns its highlight off first.
        /// </summary>
        private IRib _candidateForSelectionRib;

        private bool RibItemCanBeSelected(IRib rib)
        {
            if (RibSelector == null)
                return true;

            return RibSelector(rib);
        }

        #region Overrides

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var rib = IoC.Navigator.HitTestVisibleRib(e);

            if (rib != null)
            {
                // A rib the filter rejects leaves the current candidate highlighted. For example,
                // moving from selectable rib A onto rejected rib B keeps A as the candidate.
                if (!ReferenceEquals(rib, _candidateForSelectionRib) && RibItemCanBeSelected(rib))
                {
                    if (_candidateForSelectionRib != null)
                    {
                        _candidateForSelectionRib.IsHighlighted = false;
                        _candidateForSelectionRib.Render();
                    }

                    _candidateForSelectionRib = rib;
                    _candidateForSelectionRib.IsHighlighted = true;
                    _candidateForSelectionRib.Render();
                }
            }
            else
            {
                // Empty space under the mouse drops the candidate, so a click there selects
                // nothing.
                if (_candidateForSelectionRib != null)
                {
                    _candidateForSelectionRib.IsHighlighted = false;
                    _candidateForSelectionRib.Render();
                }

                _candidateForSelectionRib = null;
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only a left press commits the choice. Other buttons are passed to the base handler
            // and ignored here.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && _candidateForSelectionRib != null)
            {
                SelectedRib = _candidateForSelectionRib;
                Finish();
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            // Runs on both finish and cancel, so no rib is left highlighted once the algorithm
            // ends.
            if (_candidateForSelectionRib != null)
            {
                _candidateForSelectionRib.IsHighlighted = false;
                _candidateForSelectionRib.Render();
            }

            base.FinishOrCancel();
        }

        #endregion
    }
}
