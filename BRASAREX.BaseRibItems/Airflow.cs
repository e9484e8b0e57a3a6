/*
 * Base for the airflow arrow templates. Derived classes draw the arrow through OnRenderInternal.
 * This base supplies the scale, the offset that lifts an arrow off its rib, the arrowhead
 * geometry, and visibility tied to the rib arrows display mode. OnRender decides from the rib's Q
 * sign and the item's reversal whether to turn the drawing by 180 degrees. It pushes that
 * transform before the derived drawing and pops it afterwards.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal abstract class Airflow : RibItemTemplateBase
    {
        public const double HalfCapSize = 2;
        public const double HalfArrowLength = 11.5;
        public const double ArrowThickness = 1;
            
        protected abstract void OnRenderInternal(DrawingContext ctx);

        public override double Scale => 2;

        public override bool GOST => true;

        public override bool IsDisabledByDefault => true;

        /// <summary>
        /// Returns 0 when rib property checks are off, when there is no rib item or rib, or when
        /// the option to place arrows above ribs is off. Otherwise it returns half the rib
        /// thickness plus ArrowThickness plus HalfCapSize. For example, a rib 6 thick gives 3 + 1 +
        /// 2 = 6.
        /// </summary>
        protected double HeightOffset()
        {
            if (!CheckRibProperties || this.RibItem == null || this.RibItem.Rib == null) return 0;

            if (!RibItemOptions.Default.AirflowArrowAreAboveRibs) return 0;

            return this.RibItem.Rib.Thickness / 2 + ArrowThickness + HalfCapSize;
        }

        /// <summary>
        /// Builds a filled triangle whose tip is at (11.5, heightOffset) and whose base stands at x
        /// 6.5, two units above and below that line. The figure returns to its tip. A new frozen
        /// geometry is made on each call because it depends on the offset.
        /// </summary>
        protected StreamGeometry BuildCapGeometry(double heightOffset)
        {
            var result = new StreamGeometry();
            using (var ctx = result.Open())
            {
                ctx.BeginFigure(new Point(HalfArrowLength, heightOffset), true, false);
                ctx.LineTo(new Point(6.5, heightOffset + 2.0), true, false);
                ctx.LineTo(new Point(6.5, heightOffset - 2.0), true, false);
                ctx.LineTo(new Point(HalfArrowLength, heightOffset), true, false);
            }
            result.Freeze();
            return result;
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.AirflowId);

        public override Guid? CreationModeId => DisplayRibArrowsMode.ModeId;

        public override bool IsVisible
        {
            get
            {
                // While the rib arrows display mode is off, every airflow arrow is hidden before
                // the base visibility rules are even consulted.
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibArrowsMode.ModeId)) return false;

                return base.IsVisible;
            }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled) return false;
            if (propertyName == IsAlignedAlongSegmentProperty) return true;
            if (propertyName == IsAirflowArrowProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            bool rotate = false;
            // Only items directed along Q can rotate. A normal item turns when the rib's Q is
            // negative, and a reversed one turns when Q is positive. A Q of exactly zero never
            // rotates.
            if (this.RibItem?.DirectedAlongQ() == true)
            {
                rotate = RibItem.IsReversed ? (RibItem.Rib.Q > 0) : (RibItem.Rib.Q < 0);
            }

            if (rotate)
            {
                var tr = new RotateTransform(rotate ? 180 : 0);
                tr.Freeze();
                ctx.PushTransform(tr);
            }

            // The transform is pushed before this call and popped after it, so each push is
            // matched by exactly one Pop.
            OnRenderInternal(ctx);

            if (rotate)
            {
                ctx.Pop();
            }
        }

        
    }
}
