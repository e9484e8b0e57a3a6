/*
 * Overlays X marks along ribs flagged as not passable, but only while the destroyed-ribs display
 * mode is on. For each segment the context is first rotated about the segment's start node and
 * then moved to it. In that local frame the segment runs along the y axis from 0 to its length.
 * Both transforms are popped afterwards so the next segment and later renderers start from the
 * original context.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DestroyedRibTemplate: RibPostRenderTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 3;
            }
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));


            if (!Scene.HasDisplayModeEnabled(DisplayDestroyedRibsMode.ModeId)) return;

            if (!RibProperties.IsNotPassable(rib)) return;

            // Each mark is as wide as the rib's inner thickness, which excludes its border.
            double ribThickness = rib.Thickness - rib.BorderThickness;

            foreach (var segment in rib.Segments)
            {
                

                var rotation = new RotateTransform(segment.RotationAngle, segment.FromNode.Location.X, segment.FromNode.Location.Y);
                rotation.Freeze();
                ctx.PushTransform(rotation);

                var translate = new TranslateTransform(segment.FromNode.Location.X, segment.FromNode.Location.Y);
                translate.Freeze();
                ctx.PushTransform(translate);
                
                // Each X is ribThickness tall and one starts every 3*ribThickness. For thickness 2
                // on a length of 10, crosses start at 0 and 6; none starts at 12, because 12+2
                // exceeds 10.
                for (double x = 0; x + ribThickness <= segment.Length; x += 3 * ribThickness)
                {
                    var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 0.755, System.Windows.Media.DashStyles.Solid, System.Windows.Media.PenLineCap.Round, System.Windows.Media.PenLineCap.Round);
                    ctx.DrawLine(pen, new Point(ribThickness / 2, x), new Point(-ribThickness / 2, x + ribThickness));
                    ctx.DrawLine(pen, new Point(ribThickness / 2, x + ribThickness), new Point(-ribThickness / 2, x));
                }


                // These two pops match the two pushes above; leaving one out would keep a
                // transform applied to all later drawing.
                ctx.Pop();
                ctx.Pop();

            }


        }


    }
}
