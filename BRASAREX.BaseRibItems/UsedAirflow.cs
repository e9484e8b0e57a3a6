/*
 * Draws the return-airflow marker on a rib item: a white backing line, a blue cap and one solid
 * blue line, raised or lowered by a signed vertical offset. The offset's sign comes from _flowPos,
 * which is read from the item's stored air-flow position when not yet known. It is re-derived from
 * the mouse while the item is selected and its reversal state is steady. When there is no rib
 * item, the marker is still drawn with the unflipped offset.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.BaseRibItems
{
    internal class UsedAirflow : Airflow
    {
        private bool _prevRotateState;
        private bool _curRotateState;
        private bool? _cashe;
        private bool? _flowPos;

        public override double OrderIndex => 104;

        public override int Code => 24;

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Струя вентиляционная исходящая";
                else
                    return "Return airflow";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/output_air_16.png", UriKind.RelativeOrAbsolute);

        /// <summary>
        /// Returns true only after IsReversed has matched both remembered readings. A single
        /// reversal therefore yields two false results before the mouse is consulted again.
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
            // Comparing against the saved old value avoids rewriting the item's stored position
            // when nothing changed.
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
            // The sign of the mouse's offset from the rotated line through the leftmost node picks
            // the side. At angle 0 the expression is mouse Y minus node Y, so equal Y already
            // counts as true.
            if (-(IoC.Navigator.MouseLocation.X - AirfNode.X) * Math.Sin(RibItem.RotationAngle * Math.PI / 180) + (IoC.Navigator.MouseLocation.Y - AirfNode.Y) * Math.Cos(RibItem.RotationAngle * Math.PI / 180) >= 0) SetFlowPosition(true);
            else SetFlowPosition(false);
        }

        protected override void OnRenderInternal(DrawingContext ctx)
        {
            double MoveVert = HeightOffset();
            // All flow-position logic needs the item, so without one MoveVert stays at
            // HeightOffset().
            if (RibItem != null)
            {
                if (!_flowPos.HasValue && RibItemAirFlowProps.GetAirFlowPosition(RibItem).HasValue)
                    _flowPos = RibItemAirFlowProps.GetAirFlowPosition(RibItem);
                else if (CompareRotateState() && RibItem.IsSelected) FlowPosition();

                // A null _flowPos matches neither comparison, so it leaves the offset positive.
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

                // For floating items the sign depends on IsReversed alone, replacing the choice
                // made above.
                if (RibItem.LocationMode == RibItemLocationModes.Floating)
                {
                    if (!RibItem.IsReversed) MoveVert = HeightOffset();
                    else MoveVert = -HeightOffset();
                }
            } 
            
            var BackgroundLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 2);
            ctx.DrawLine(BackgroundLine, new Point(-12.5, MoveVert), new Point(9.5, MoveVert));

            var BlackContour = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 0.5);

            ctx.DrawGeometry(Brushes.Blue, BlackContour, BuildCapGeometry(MoveVert));

            var ColorLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Blue), 1);
            // A single continuous stroke from -11.5 to 7.5 sits inside the wider backing line,
            // which runs from -12.5 to 9.5.
            ctx.DrawLine(ColorLine, new Point(-11.5, MoveVert), new Point(7.5, MoveVert));
        }

        public override IRibItemTemplate Copy() => new UsedAirflow();
    }
}
