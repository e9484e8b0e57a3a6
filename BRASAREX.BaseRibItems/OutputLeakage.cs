/*
 * Draws the return-side leakage marker on a rib item: a white backing line, a blue cap and three
 * blue dashes at a signed vertical offset. _flowPos picks the side. It is read once from the
 * item's stored air-flow position. After that, while the item is selected and IsReversed has held
 * for two renders, it is recalculated from the mouse location, and the item is updated only when
 * the result differs.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.BaseRibItems
{
    internal class OutputLeakage : Airflow
    {
        private bool _prevRotateState;
        private bool _curRotateState;
        private bool? _cashe;
        private bool? _flowPos;

        public override double OrderIndex => 105;

        public override int Code => 81;

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Утечка воздуха исходящая";
                else
                    return "Leakage on the return airflow";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/output_leakage_16.png", UriKind.RelativeOrAbsolute);

        /// <summary>
        /// Shifts the two remembered IsReversed readings and returns false until the current
        /// reading has matched both. After a change from false to true, two calls return false and
        /// the third returns true.
        /// </summary>
        private bool CompareRotateState()
        {
            if (RibItem.IsReversed == _curRotateState && _curRotateState == _prevRotateState) return true;
            else
            {
                _prevRotateState = _curRotateState;
                _curRotateState = RibItem.IsReversed;
                return false;
            }
        }

        private void SetFlowPosition(bool? value)
        {
            // The previous value is kept in _cashe so SetAirFlowPosition runs only on a real
            // change.
            _cashe = _flowPos;
            _flowPos = value;
            if (_cashe != _flowPos) RibItemAirFlowProps.SetAirFlowPosition(RibItem, _flowPos);
        }

        protected void FlowPosition()
        {
            Point FNode = RibItem.RibSegment.FromNode.Location;
            Point TNode = RibItem.RibSegment.ToNode.Location;
            Point AirfNode = FNode;
            if (FNode.X > TNode.X) AirfNode = TNode;
            // The test is which side of a line through the node with the smaller X, turned by
            // RotationAngle degrees, the mouse lies on. At 90 degrees it becomes node X minus
            // mouse X, so a mouse at or left of the node gives true.
            if (-(IoC.Navigator.MouseLocation.X - AirfNode.X) * Math.Sin(RibItem.RotationAngle * Math.PI / 180) + (IoC.Navigator.MouseLocation.Y - AirfNode.Y) * Math.Cos(RibItem.RotationAngle * Math.PI / 180) >= 0) SetFlowPosition(true);
            else SetFlowPosition(false);
        }

        protected override void OnRenderInternal(DrawingContext ctx)
        {
            if (RibItem == null) return;
            double MoveVert = HeightOffset();
            if (!_flowPos.HasValue && RibItemAirFlowProps.GetAirFlowPosition(RibItem).HasValue)
                _flowPos = RibItemAirFlowProps.GetAirFlowPosition(RibItem);
            else if (CompareRotateState() && RibItem.IsSelected) FlowPosition();

            // When the arrow follows the calculated quantity, the result is the same as for a
            // non-reversed item; a null _flowPos never flips.
            if (RibItem != null && RibItemProps.DirectedAlongQ(RibItem))
            {
                if (_flowPos == false) MoveVert = -MoveVert;
            }
            else if (RibItem.IsReversed)
            {
                if (_flowPos == true) MoveVert = -MoveVert;
            }
            else if (!RibItem.IsReversed)
            {
                if (_flowPos == false) MoveVert = -MoveVert;
            }

            // Floating location overrides the earlier choice: non-reversed gives +HeightOffset,
            // reversed gives the negative.
            if (RibItem.LocationMode == RibItemLocationModes.Floating)
            {
                if (!RibItem.IsReversed) MoveVert = HeightOffset();
                else MoveVert = -HeightOffset();
            }

            var BackgroundLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 2);
            ctx.DrawLine(BackgroundLine, new Point(-12.5, MoveVert), new Point(9.5, MoveVert));

            var BlackContour = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 0.5);

            ctx.DrawGeometry(Brushes.Blue, BlackContour, BuildCapGeometry(MoveVert));

            var ColorLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Blue), 1);
            // The three dashes run -11.5 to -6.81, -4.5 to 0.19, and 2.5 to 7.19.
            for (int i = 0; i < 3; i++)
            {
                ctx.DrawLine(ColorLine, new Point(-11.5 + 4.69 * i + 2.31 * i, MoveVert), new Point(-11.5 + 4.69 * (i + 1) + 2.31 * i, MoveVert));
            }
        }

        public override IRibItemTemplate Copy() => new OutputLeakage();
    }
}
