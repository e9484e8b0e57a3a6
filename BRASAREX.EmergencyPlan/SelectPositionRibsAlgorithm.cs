/*
 * Lets the user edit which ribs belong to a position node on the scene. Start highlights the
 * position's current ribs, and moving the mouse marks the rib under the cursor as selected. Each
 * left click toggles the clicked rib in or out of the position through add and remove commands.
 * Without Shift, a rib taken into this position is first removed from every other visible node
 * with item code 1001 that lists it. Enter finishes, and finishing or cancelling clears the
 * highlights and the hover mark.
 */
using System;
using System.Linq;
using System.Windows.Input;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class SelectPositionRibsAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Rib last marked as hovered by OnMouseMove, kept so its mark can be cleared when the
        /// cursor moves off it or the algorithm ends.
        /// </summary>
        private IRib _previouslySelectedRib;

        /// <summary>
        /// The position is required. allowUsingPositionColor only permits added ribs to take the
        /// position's color, and holding Shift still turns that off for a single click.
        /// </summary>
        public SelectPositionRibsAlgorithm(INode position, bool allowUsingPositionColor = true)
        {
            if (position == null)
            {
                throw new ArgumentNullException(nameof(position));
            }

            Position = position;
            AllowUsingPositionColor = allowUsingPositionColor;
        }

        public INode Position { get; private set; }

        public bool AllowUsingPositionColor { get; }

        public Guid IdValue = new Guid("0420c6f8-0410-464f-98f2-d5a7b6151a0d");

        public override string Name => IoC.LanguageIsEnglish ? "Selecting Hazard's Location" : "Выбор места действия позиции";

        public override Guid Id => IdValue;

        public override void Start()
        {
            base.Start();
            HighlightPositionRibs();
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ?
                    "Click on airways to mark the hazard' location (hold Shift to skip the changing of the color), click again to unset, Enter to finish" :

                    "Щелкните на выработках, которые относятся к позиции (shift - без цвета), повторный щелчок - отмена, Enter - завершить";
            }
        }

        /// <summary>
        /// Each rib stored for the position is looked up in the scene by id, and ids with no rib in
        /// the scene are skipped.
        /// </summary>
        private void HighlightPositionRibs()
        {
            foreach (var outletRib in PositionProperties.Ribs(Position))
            {
                var rib = IoC.Scene.Rib(outletRib.RibId);
                if (rib != null)
                {
                    rib.IsHighlighted = true;
                    rib.Render();
                }
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            UnhighlightPositionRibs();
            if (_previouslySelectedRib != null)
            {
                _previouslySelectedRib.IsSelected = false;
                _previouslySelectedRib.Render();
            }
            base.FinishOrCancel();
        }

        /// <summary>
        /// Also clears IsSelected, so a hover mark left on one of the position's ribs does not
        /// outlive the algorithm.
        /// </summary>
        private void UnhighlightPositionRibs()
        {
            foreach (var outletRib in PositionProperties.Ribs(Position))
            {
                var rib = IoC.Scene.Rib(outletRib.RibId);
                if (rib != null)
                {
                    rib.IsSelected = false;
                    rib.IsHighlighted = false;
                    rib.Render();
                }
            }
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var rib = IoC.Navigator.HitTestVisibleRib(e);

            // The same rib as before, including null after null, means nothing changed, so nothing
            // is rendered again.
            if (rib == _previouslySelectedRib)
            {
                return;
            }

            // The new rib is marked before the old one is cleared. If the cursor left all ribs,
            // rib is null and only the old mark is cleared.
            if (rib != null)
            {
                rib.IsSelected = true;
                rib.Render();
            }

            if (_previouslySelectedRib != null)
            {
                _previouslySelectedRib.IsSelected = false;
                _previouslySelectedRib.Render();
            }

            _previouslySelectedRib = rib;
        }

        /// <summary>
        /// ShiftIsPressed is compared with true, so a null reading counts as not pressed and the
        /// color is used whenever it is allowed.
        /// </summary>
        public bool UsePositionColor => AllowUsingPositionColor && IoC.Navigator.ShiftIsPressed != true;

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                INode[] positions = null;
                var rib = IoC.Navigator.HitTestVisibleRib(e);

                if (rib == null)
                {
                    return;
                }

                // Non-null when the clicked rib already belongs to this position, which turns the
                // click into a removal.
                var selectedRoute = PositionProperties.Ribs(Position).FirstOrDefault(l => l.RibId == rib.Id);
                // Other nodes are collected only without Shift. With Shift, positions stays null
                // and the rib is added without being taken from them.
                if (IoC.Navigator.ShiftIsPressed != true)
                {
                    positions = IoC.Scene.VisibleNodes().Where(item => item != null && item.ItemCode == 1001 && Position.Id != item.Id && PositionProperties.Ribs(item).Any(r => r.RibId == rib.Id)).ToArray();
                }

                if (selectedRoute != null)
                {
                    if (rib.IsHighlighted)
                    {
                        rib.IsHighlighted = false;
                    }

                    new RemovePositionRibCommand(selectedRoute.Position, selectedRoute.RibId).Execute().Register();
                }
                else
                {
                    // For example, a rib listed by two other such nodes gets two remove commands
                    // before the add command for this position runs.
                    if (positions != null && positions.Length > 0)
                    {
                        foreach (var position in positions)
                        {
                            new RemovePositionRibCommand(position, rib.Id).Execute().Register();
                        }
                    }

                    rib.IsHighlighted = true;
                    new AddPositionRibCommand(Position, rib) { UsePositionColor = UsePositionColor }.Execute().Register();
                }
            }
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Finish();

                return true;
            }

            return base.OnKeyDown(e);
        }
    }
}
