/*
 * Draws a rib item as a vertical black line centred on the origin, with horizontal ticks to its
 * right that alternate long and short. The ticks are mirrored above and below the centre.
 * Perimeter reports a fixed-width box whose height comes from the attached rib.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.ContourLines;

internal class Бергштрихи : RibItemTemplateBase
{
    public override void OnRender(DrawingContext ctx)
    {
        var h = RibThickness();
        const double StrokeDeltaH = 1.5;
        const double LongStrokeLength = 7;
        const double ShortStrokeLength = 3;
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1d), 0.3);
        ctx.DrawLine(pen, new Point(0, -h / 2), new Point(0, h / 2));
        double a = 0;
        int i = 0;
        // Ticks step outward from zero by 1.5 while below half the thickness. For example, h = 6
        // gives offsets 0, 1.5, 3 and 4.5 with lengths 7, 3, 7 and 3. The two ticks at offset 0
        // coincide.
        while (a < h / 2)
        {
            var len = i % 2 == 0 ? LongStrokeLength : ShortStrokeLength;
            ctx.DrawLine(pen, new Point(0, a), new Point(len, a));
            ctx.DrawLine(pen, new Point(0, -a), new Point(len, -a));
            a += StrokeDeltaH;
            i++;
        }
    }
    public override Rect Perimeter()
    {
        // Without an attached rib there is no thickness to size from, so the base box is used.
        if (RibItem == null || RibItem.Rib == null) return base.Perimeter();
        var h = RibItem.Rib.Thickness * 2 / Scale / (2 * RibItem.Scale);
        return new Rect(-5, -h / 2, 10, h);
    }
    public override double OrderIndex => 2029d;
    public override int Code => 65;
    public override string OriginalDisplayName => "Бергштрихи";
    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);
    public override Guid? CreationModeId => GeneralObjectDisplayModeId;
    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a65.png", UriKind.RelativeOrAbsolute);
    public override bool HasPropertyEnabled(string propertyName)
    {
        // Both properties are switched on here in addition to whatever the base enables.
        if (propertyName == IsAlignedAlongSegmentProperty) return true;
        if (propertyName == IsGeneralPurposeProperty) return true;
        return base.HasPropertyEnabled(propertyName);
    }
    public override IRibItemTemplate Copy() => new Бергштрихи();
    public override double Scale => 1.512;
}
