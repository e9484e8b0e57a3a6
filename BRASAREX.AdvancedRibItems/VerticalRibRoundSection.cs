/*
 * Draws the cross-section of a round vertical airway: a white circle of radius 7.5 with two
 * crossing diagonals, built once as a shared geometry. Visibility and creation mode both depend on
 * the vertical airways display mode, and the template is off by default.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class VerticalRibRoundSection : RibItemTemplateBase
{
    private static readonly StreamGeometry Geometry;

    public override bool IsVisible
    {
        get
        {
            // Hidden whenever the vertical airways mode is off, before the base rules are
            // consulted.
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId))
                return false;
            return base.IsVisible;
        }
    }

    public override double OrderIndex => 2007.0;

    public override void OnRender(DrawingContext ctx)
    {
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black));
        ctx.DrawGeometry(Brushes.White, pen, Geometry);
    }

    static VerticalRibRoundSection()
    {
        Geometry = new StreamGeometry();
        using (StreamGeometryContext streamGeometryContext = Geometry.Open())
        {
            // The circle is drawn as two half-circle arcs, because a single arc whose start and
            // end points coincide draws nothing.
            streamGeometryContext.BeginFigure(new Point(-7.5, 0.0), isFilled: true, isClosed: true);
            streamGeometryContext.ArcTo(new Point(7.5, 0.0), new Size(7.5, 7.5), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
            streamGeometryContext.ArcTo(new Point(-7.5, 0.0), new Size(7.5, 7.5), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
            // 7.5 / √2 ≈ 5.303 puts each diagonal end on the circle at 45 degrees, since √(5.303²
            // + 5.303²) = 7.5.
            double offset = 7.5 / Math.Sqrt(2.0);
            // The diagonals are open, unfilled figures, so they are only stroked and leave the
            // circle's fill unchanged.
            streamGeometryContext.BeginFigure(new Point(0.0 - offset, offset), isFilled: false, isClosed: false);
            streamGeometryContext.LineTo(new Point(offset, 0.0 - offset), isStroked: true, isSmoothJoin: false);
            streamGeometryContext.BeginFigure(new Point(offset, offset), isFilled: false, isClosed: false);
            streamGeometryContext.LineTo(new Point(0.0 - offset, 0.0 - offset), isStroked: true, isSmoothJoin: false);
        }
    }

    public override IRibItemTemplate Copy()
    {
        return new VerticalRibRoundSection();
    }

    public override int Code => 80;

    public override bool GOST => true;

    public override bool IsDisabledByDefault => true;

    public override string OriginalDisplayName => "Сечение вертикальной выработки (круглое)";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);

    public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/round_rib_section_16.png");
}
