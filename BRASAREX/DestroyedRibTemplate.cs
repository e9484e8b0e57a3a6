/*
 * Draws black X marks along every segment of a rib flagged as destroyed. For each segment it
 * shifts drawing to the segment's start node and rotates about that node, so the crosses run along
 * the local y axis, and then it removes both transforms.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX {
    internal class DestroyedRibTemplate : RibPostRenderTemplateBase {
        public override double OrderIndex => 3;
        public override void Render(IRib rib, DrawingContext ctx) {
            if (rib == null) {
                throw new ArgumentNullException(nameof(rib));
            }
            if (!rib.IsDestroyed) {
                return;
            }
            // Each cross is this many units wide and tall.
            double radius = rib.Thickness - rib.BorderThickness;
            foreach (IRibSegment segment in rib.Segments) {
                var transformRotate = new RotateTransform(segment.RotationAngle, segment.FromNode.Location.X, segment.FromNode.Location.Y);
                transformRotate.Freeze();
                ctx.PushTransform(transformRotate);
                var transformOffset = new TranslateTransform(segment.FromNode.Location.X, segment.FromNode.Location.Y);
                transformOffset.Freeze();
                ctx.PushTransform(transformOffset);
                // A cross starts every three sizes and is drawn only if it fits. With size 2 and
                // length 10, crosses start at 0 and 6.
                for (double seg = 0; seg + radius <= segment.Length; seg += radius * 3) {
                    System.Windows.Media.Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 0.755, DashStyles.Solid, PenLineCap.Round, PenLineCap.Round);
                    ctx.DrawLine(pen, new Point(radius / 2, seg), new Point(-radius / 2, seg + radius));
                    ctx.DrawLine(pen, new Point(radius / 2, seg + radius), new Point(-radius / 2, seg));
                }
                // These two pops undo both pushes, so the next segment starts from untransformed
                // coordinates.
                ctx.Pop();
                ctx.Pop();
            }
        }
    }
}
