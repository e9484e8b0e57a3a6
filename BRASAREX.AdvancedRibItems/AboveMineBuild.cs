/*
 * Draws a pithead symbol: a white trapezoid with crossed strokes inside, shown only while the
 * pitheads display mode is on. The static constructor builds the outline once for all instances,
 * and OnRender fills it and then adds the inner lines with the same pen. The same mode id hides
 * the item when the mode is off and is also its creation mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class AboveMineBuild : RibItemTemplateBase
{
    /// <summary>
    /// Built once in the static constructor and shared by every instance. The narrow edge is at y =
    /// -15 and the wide edge at y = 15, since WPF's y axis grows downward.
    /// </summary>
    private static readonly StreamGeometry OuterGeometry;

    public override int Code => 120;

    public override bool GOST => true;

    public override bool IsVisible
    {
        get
        {
            // The pitheads mode is checked first, so the base visibility rules apply only while
            // that mode is enabled.
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayPitheadsMode.ModeId))
                return false;
            return base.IsVisible;
        }
    }

    public override double OrderIndex => 2000.0;

    public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Pithead" : "Надшахтное здание";

    public override double Scale => 3.024;

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override Guid? CreationModeId => DisplayPitheadsMode.ModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/upper_building.png");

    static AboveMineBuild()
    {
        OuterGeometry = new StreamGeometry();
        using (StreamGeometryContext streamGeometryContext = OuterGeometry.Open())
        {
            streamGeometryContext.BeginFigure(new Point(-6.25, -15.0), isFilled: true, isClosed: true);
            streamGeometryContext.LineTo(new Point(6.25, -15.0), isStroked: true, isSmoothJoin: true);
            streamGeometryContext.LineTo(new Point(12.5, 15.0), isStroked: true, isSmoothJoin: true);
            streamGeometryContext.LineTo(new Point(-12.5, 15.0), isStroked: true, isSmoothJoin: true);
            streamGeometryContext.LineTo(new Point(-6.25, -15.0), isStroked: true, isSmoothJoin: true);
        }
    }

    public override void OnRender(DrawingContext ctx)
    {
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 0.5, PenLineCap.Round, PenLineCap.Round);
        ctx.DrawGeometry(Brushes.White, pen, OuterGeometry);
        // ±9.375 is where the slanted sides cross y = 0. Going from (6.25, -15) to (12.5, 15),
        // halfway down gives x = 6.25 + 6.25 / 2 = 9.375, so this bar meets both sides exactly.
        ctx.DrawLine(pen, new Point(-9.375, 0.0), new Point(9.375, 0.0));
        // These four strokes run from the ends of the middle bar to the opposite corners, crossing
        // in both halves of the shape.
        ctx.DrawLine(pen, new Point(-9.375, 0.0), new Point(6.25, -15.0));
        ctx.DrawLine(pen, new Point(9.375, 0.0), new Point(-6.25, -15.0));
        ctx.DrawLine(pen, new Point(-9.375, 0.0), new Point(12.5, 15.0));
        ctx.DrawLine(pen, new Point(9.375, 0.0), new Point(-12.5, 15.0));
    }

    public override bool HasPropertyEnabled(string propertyName)
    {
        return base.HasPropertyEnabled(propertyName);
    }

    public override Rect Perimeter()
    {
        // A fixed 32 by 32 box around the origin, enclosing the ±12.5 by ±15 trapezoid.
        return new Rect(-16.0, -16.0, 32.0, 32.0);
    }

    public override IRibItemTemplate Copy()
    {
        return new AboveMineBuild();
    }
}
