/*
 * Post-render template that overlays the explosion wave on a rib as a half-transparent red stroke,
 * five units wider than the rib. It draws only while both the emergency-plan display mode and the
 * wave flag are on. The wave is a range of fractions of the rib's total screen length. Render
 * walks the segments in order, keeps a running length, clips the range to each segment and draws
 * the overlapping piece.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    class ExplosionWaveRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return 6; }
        }

        private bool ExplosionWaveIsShown()
        {
            if (!Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId))
                return false;
            if (!ErPlan.DisplayExplosionWave)
                return false;

            return true;
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new System.ArgumentNullException("rib");
            if (ctx == null) throw new System.ArgumentNullException("ctx");

            if (!ExplosionWaveIsShown())
                return;

            double waveStart = RibProperties.ExplosionWaveStart(rib);
            double waveEnd = RibProperties.ExplosionWaveEnd(rib);
            double waveAlpha = 0.5;

            // An empty or inverted range draws nothing.
            if (waveStart >= waveEnd)
                return;

            Pen wavePen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, waveAlpha),
                rib.Thickness + 5, PenLineCap.Round, PenLineCap.Round);

            double ribLength = rib.ScreenLength();
            // A zero-length rib would cause a division by zero below.
            if (ribLength < double.Epsilon)
                return;

            double currLength = 0;
            var segs = rib.Segments;
            int l = segs.Count;
            for (int i = 0; i < l; i++)
            {
                IRibSegment seg = segs[i];
                double segLength = seg.ScreenLength();
                if (segLength < double.Epsilon)
                    continue;

                double firstPieceStart = currLength / ribLength;
                double firstPieceEnd = (currLength + segLength) / ribLength;
                currLength += segLength;

                if (waveEnd < firstPieceStart || waveStart > firstPieceEnd)
                    continue;

                // Rib fractions are rescaled to fractions of this segment. With segments of 30 and
                // 70 and a wave from 0.2 to 0.5, the first segment gets 0.667 to 1 and the second
                // gets 0 to 0.286, which is 20 to 30 and 0 to 20 screen units.
                double secondPieceStart =
                    (System.Math.Max(firstPieceStart, waveStart) - firstPieceStart) * ribLength / segLength;
                double secondPieceEnd =
                    (System.Math.Min(firstPieceEnd, waveEnd) - firstPieceStart) * ribLength / segLength;

                var firstPoint = seg.FromNode.Location;
                var secondPoint = seg.ToNode.Location;

                var px1 = firstPoint.CalculateMiddlePoint(secondPoint, secondPieceStart * segLength);
                var px2 = firstPoint.CalculateMiddlePoint(secondPoint, secondPieceEnd * segLength);

                ctx.DrawLine(wavePen, px1, px2);
            }
        }
    }
}
