/*
 * Draws the intake-leakage marker on a rib item: a white backing line, a red cap and three short
 * red dashes, all at a vertical offset. The side of the offset comes from _flowPos. That value is
 * loaded once from the item's stored air-flow position. While the item is selected and its
 * reversal state is steady, it is recomputed from the mouse and stored back only on change.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.BaseRibItems
{
    internal class InputLeakage : Airflow
    {
        private bool _prevRotateState;
        private bool _curRotateState;
        private bool? _cashe;
        private bool? _flowPos;

        public override double OrderIndex => 103;

        public override int Code => 82;

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Утечка воздуха входящая";
                else
                    return "Leakage on the intake airflow";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/input_leakage_16.png", UriKind.RelativeOrAbsolute);

        /// <summary>
        /// Returns true only when IsReversed matches both remembered readings. Suppose both start
        /// false and the item becomes reversed: the first call returns false and stores false,true,
        /// the second returns false and stores true,true, and only the third returns true.
        /// Mouse-driven repositioning therefore pauses for two renders after each reversal.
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
            // The old value is kept so the item's stored position is written only when it actually
            // changes.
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
            // This is the signed distance of the mouse from a line through the leftmost node at
            // RotationAngle degrees. At angle 0 it reduces to mouse Y minus node Y, so any mouse Y
            // at or beyond the node's Y gives true.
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

            // A null _flowPos equals neither true nor false, so it never flips the offset in any
            // branch.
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

            // Floating items ignore the flow position, and only IsReversed sets the sign.
            if (RibItem.LocationMode == RibItemLocationModes.Floating)
            {
                if (!RibItem.IsReversed) MoveVert = HeightOffset();
                else MoveVert = -HeightOffset();
            }
            
            var BackgroundLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 2);
            ctx.DrawLine(BackgroundLine, new Point(-12.5, MoveVert), new Point(9.5, MoveVert));

            var BlackContour = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 0.5);

            ctx.DrawGeometry(Brushes.Red, BlackContour, BuildCapGeometry(MoveVert));

            var ColorLine = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);
            // Each dash is 4.69 long and dashes start 7 apart: -11.5 to -6.81, -4.5 to 0.19, and
            // 2.5 to 7.19.
            for (int i = 0; i < 3; i++)
            {
                ctx.DrawLine(ColorLine, new Point(-11.5 + 4.69 * i + 2.31 * i, MoveVert), new Point(-11.5 + 4.69 * (i + 1) + 2.31 * i, MoveVert));
            }
        }

        public override IRibItemTemplate Copy() => new InputLeakage();
    }
}
