/*
 * Lets the user pick an item on a rib under the mouse as an interactive algorithm. Start saves the
 * status bar settings and shows a prompt, and FinishOrCancel restores those settings, so the two
 * always come as a pair. Mouse moves hit-test the visible rib item and move the highlight onto it
 * if it passes the optional RibItemSelector filter. A left click on a highlighted candidate stores
 * it in SelectedRibItem and finishes.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class SelectRibItemAlgorithm : ActionAlgorithm
    {
        public static readonly Guid IdValue = new Guid("cb15082e-4ee9-4b67-bafb-cadb8722d07f");

        public SelectRibItemAlgorithm()
        {
            SelectedRibItem = null;
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string Name
        {
            get { return IoC.LanguageIsEnglish ? "Selecting Equipment" : "Выбор объекта на выработке";}
        }

        /// <summary>
        /// Optional filter for rib items. When it is null, any hit item can be selected.
        /// </summary>
        public Func<IRibItem, bool> RibItemSelector { get; set; }

        public IRibItem SelectedRibItem { get; private set; }

        #region BaseCommand

        public override void Start()
        {
            if (IoC.StatusBar != null)
            {
                // The settings are saved before the message is overwritten, so RestoreSettings in
                // FinishOrCancel can bring back the previous status bar state.
                IoC.StatusBar.SaveCurrentSettings();
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click on the target airway to select it, press Escape to cancel" : "Щелкните объект на выработке, чтобы выбрать его (Escape - отмена)";
            }

            base.Start();
        }

        #endregion

        /// <summary>
        /// Holds the single highlighted item, or null. It is un-highlighted before it is replaced
        /// or cleared.
        /// </summary>
        private IRibItem _candidateForSelectionRibItem;

        private bool RibItemCanBeSelected(IRibItem ribItem)
        {
            if (RibItemSelector == null)
                return true;

            return RibItemSelector(ribItem);
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var ribItem = IoC.Navigator.HitTestVisibleRibItem(e);

            // Unlike rib selection, an item the filter rejects counts the same as empty space. It
            // drops and un-highlights the current candidate, so a later click selects nothing.
            if (ribItem != null && RibItemCanBeSelected(ribItem))
            {
                // Moving within the same item does nothing, which avoids re-rendering on every
                // mouse move.
                if (!ReferenceEquals(ribItem, _candidateForSelectionRibItem))
                {
                    if (_candidateForSelectionRibItem != null)
                    {
                        _candidateForSelectionRibItem.IsHighlighted = false;
                        _candidateForSelectionRibItem.Render();
                    }

                    _candidateForSelectionRibItem = ribItem;
                    _candidateForSelectionRibItem.IsHighlighted = true;
                    _candidateForSelectionRibItem.Render();
                }
            }
            else
            {
                if (_candidateForSelectionRibItem != null)
                {
                    _candidateForSelectionRibItem.IsHighlighted = false;
                    _candidateForSelectionRibItem.Render();
                } 

                _candidateForSelectionRibItem = null;
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The choice is committed only when a left press happens while a candidate is
            // highlighted.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && _candidateForSelectionRibItem != null)
            {
                SelectedRibItem = _candidateForSelectionRibItem;
                Finish();
            }
        }

        /// <summary>
        /// The highlight and the status bar are cleaned up whether the selection finished or was
        /// cancelled.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            if (_candidateForSelectionRibItem != null)
            {
                _candidateForSelectionRibItem.IsHighlighted = false;
                _candidateForSelectionRibItem.Render();
            }

            // The null check matches the one in Start, so restoring happens only when saving was
            // possible.
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.RestoreSettings();
            }

            base.FinishOrCancel();
        }
    }
}
