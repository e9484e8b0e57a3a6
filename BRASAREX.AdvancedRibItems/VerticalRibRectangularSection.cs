/*
 * Draws the cross-section of a square vertical airway: a white 15 by 15 square with both
 * diagonals. The shape is built once as a shared geometry and drawn with a black pen. It is
 * visible only while the vertical airways display mode is on, which is also its creation mode, and
 * it is off by default. Its bounds come from the base Perimeter.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class VerticalRibRectangularSection : RibItemTemplateBase
{
    /// <summary>
    /// Built in the static constructor. It holds three figures: the filled square and two open
    /// diagonals.
    /// </summary>
    private static readonly StreamGeometry Geometry;

    public override double OrderIndex => 2008.0;

    public override void OnRender(DrawingContext ctx)
    {
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black));
        ctx.DrawGeometry(Brushes.White, pen, Geometry);
    }

    static VerticalRibRectangularSection()
    {
        Geometry = new StreamGeometry();
        using (StreamGeometryContext streamGeometryContext = Geometry.Open())
        {
            // isClosed adds the fourth side from (7.5, -7.5) back to the start, so three LineTo
            // calls complete the square.
            streamGeometryContext.BeginFigure(new Point(-7.5, -7.5), isFilled: true, isClosed: true);
            streamGeometryContext.LineTo(new Point(-7.5, 7.5), isStroked: true, isSmoothJoin: true);
            streamGeometryContext.LineTo(new Point(7.5, 7.5), isStroked: true, isSmoothJoin: true);
            streamGeometryContext.LineTo(new Point(7.5, -7.5), isStroked: true, isSmoothJoin: true);
            // The diagonals are separate open, unfilled figures, so they are only stroked and do
            // not join the square's outline or change its fill.
            streamGeometryContext.BeginFigure(new Point(-7.5, -7.5), isFilled: false, isClosed: false);
            streamGeometryContext.LineTo(new Point(7.5, 7.5), isStroked: true, isSmoothJoin: false);
            streamGeometryContext.BeginFigure(new Point(-7.5, 7.5), isFilled: false, isClosed: false);
            streamGeometryContext.LineTo(new Point(7.5, -7.5), isStroked: true, isSmoothJoin: false);
        }
    }

    public override IRibItemTemplate Copy()
    {
        return new VerticalRibRectangularSection();
    }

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

    public override int Code => 79;

    public override bool GOST => true;

    public override bool IsDisabledByDefault => true;

    public override string OriginalDisplayName => "Сечение вертикальной выработки (квадратное)";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);

    public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/square_rib_section_16.png");
}
