/*
 * Intake airflow arrow: a red line with a white outline and a red arrowhead, drawn on one side of
 * its rib. The side is kept per rib item in a custom field. OnRenderInternal loads the side on
 * first render. While the item is selected and its reversal has stayed steady, it recomputes the
 * side from where the mouse lies relative to the segment. The side, the reversal and the along-Q
 * flag then set the sign of the height offset, and floating items ignore the side.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal class FreshAirflow : Airflow
    {
        /// <summary>
        /// The last two observed IsReversed values, shifted by CompareRotateState whenever reversal
        /// changes.
        /// </summary>
        private bool _prevRotateState = false;
        private bool _curRotateState = false;
        private bool? _cashe = null;
        /// <summary>
        /// The side of the rib as true or false; it stays null until it is loaded from the rib item
        /// or computed from the mouse.
        /// </summary>
        private bool? _flowPos = null;

        public override double OrderIndex => 102;

        public override int Code => 22; 
        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Струя вентиляционная входящая";
                return "Intake airflow";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/input_air_16.png");

        /// <summary>
        /// Returns true only when the current IsReversed equals both remembered states. Otherwise
        /// it shifts the history and returns false. After a flip from false to true, the next call
        /// returns false (history becomes false, true), the one after also returns false (true,
        /// true), and only the third returns true. So the mouse-driven recompute waits two renders.
        /// </summary>
        private bool CompareRotateState()
        {
            if (this.RibItem.IsReversed == _curRotateState && _curRotateState == _prevRotateState)
            {
                return true;
            }

            _prevRotateState = _curRotateState; 
            _curRotateState = this.RibItem.IsReversed;
            return false;
        }

        /// <summary>
        /// The rib item's custom field is written only when the new side differs from the previous
        /// one, so an unchanged side causes no store on each render.
        /// </summary>
        private void SetFlowPosition(bool? value)
        {
            _cashe = _flowPos;
            _flowPos = value;
            if (_cashe != _flowPos)
            {
                this.RibItem.SetAirFlowPosition(_flowPos);
            }
        }


        /// <summary>
        /// Takes the segment end with the smaller X as the origin. It then projects the mouse
        /// offset onto the normal of the item's rotation angle: pos = -dx·sin(a) + dy·cos(a). At
        /// angle 0, pos is simply the mouse Y minus the origin Y; a mouse 3 units further along Y
        /// gives 3 and the side true. A pos of exactly 0 also counts as true.
        /// </summary>
        protected void FlowPosition()
        {
            var startPoint = this.RibItem.RibSegment.FromNode.Location;
            var endPoint = this.RibItem.RibSegment.ToNode.Location;

            var minLocX = startPoint;
            if(startPoint.X > endPoint.X)
            {
                minLocX = endPoint;
            }

            var pos = -(IoC.Navigator.MouseLocation.X - minLocX.X) * Math.Sin(this.RibItem.RotationAngle * Math.PI / 180) + (IoC.Navigator.MouseLocation.Y - minLocX.Y) * Math.Cos(this.RibItem.RotationAngle * Math.PI / 180);
            if (pos >= 0)
            {
                SetFlowPosition(true);
            }
            else
            {
                SetFlowPosition(false);
            }
        }

        protected override void OnRenderInternal(DrawingContext ctx)
        {
            var heightOffset = HeightOffset();
            if (this.RibItem != null)
            {
                // A stored side is adopted only while the field is still null. After that, the
                // side changes only through the mouse while the item is selected and its reversal
                // is steady.
                if (_flowPos == null && this.RibItem.GetAirFlowPosition() != null)
                {
                    _flowPos = this.RibItem.GetAirFlowPosition();
                }
                else if (CompareRotateState() && this.RibItem.IsSelected)
                {
                    FlowPosition();
                }
                
                // Items directed along Q and non-reversed items move to the opposite side when the
                // side is false. Reversed items move when the side is true. A null side never
                // flips the offset.
                if (RibItem?.DirectedAlongQ() == true)
                {
                    if (_flowPos == false)
                    {
                        heightOffset = -heightOffset;
                    }
                }
                else if (this.RibItem.IsReversed)
                {
                    if (_flowPos == true)
                    {
                        heightOffset = -heightOffset;
                    }
                }
                else if(this.RibItem.IsReversed == false)
                {
                    if (_flowPos == false)
                    {
                        heightOffset = -heightOffset;
                    }
                }

                // Floating placement ignores the chosen side. The offset follows reversal
                // alone.
                if (this.RibItem.LocationMode == RibItemLocationModes.Floating)
                {
                    if (this.RibItem.IsReversed == false)
                    {
                        heightOffset = HeightOffset();
                    }
                    else
                    {
                        heightOffset = -HeightOffset();
                    }
                }
            }

            var solidWhite1Px = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 2);
            // The 2-wide white line lies under the 1-wide red line to form an outline. It starts
            // one unit further left. Both lines stop at 11.5 - 2·2 = 7.5, past the arrowhead base
            // at 6.5, so they meet the cap without a gap.
            ctx.DrawLine(solidWhite1Px, new Point(-(HalfArrowLength + ArrowThickness), heightOffset), new Point(HalfArrowLength - 2 * HalfCapSize, heightOffset));
            var solidWhite1Px05Px = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 0.5);
            ctx.DrawGeometry(Brushes.Red, solidWhite1Px05Px, BuildCapGeometry(heightOffset));
            var solidRed1Px = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), ArrowThickness);
            ctx.DrawLine(solidRed1Px, new Point(-HalfArrowLength, heightOffset), new Point(HalfArrowLength - 2 * HalfCapSize, heightOffset));
        }

        public override IRibItemTemplate Copy() => new FreshAirflow();

        
        
    }
}
