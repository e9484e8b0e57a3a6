/*
 * Draws a rupture mark across an airway: a vertical line through the rib with a short zigzag in
 * the middle, sized from the rib thickness. Perimeter uses the same reach of 10 units past each
 * rib edge, and uses the base bounds when no rib is attached. The template is off by default and,
 * unless disabled, reports segment alignment, rib rupture and general purpose.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class RibCliff : RibItemTemplateBase
{
    public override void OnRender(DrawingContext ctx)
    {
        var ribThickness = RibThickness();
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 1.0, PenLineCap.Round, PenLineCap.Round);
        // With thickness t = 10 the path runs (0, -15), (0, -3), (-3.7, -1.5), (3.7, 1.5), (0, 3),
        // (0, 15). It reaches 10 units past each rib edge, and the zigzag stays within the middle
        // 60 percent of the thickness.
        ctx.DrawLine(pen, new Point(0.0, (0.0 - ribThickness) / 2.0 - 10.0), new Point(0.0, -0.6 * ribThickness / 2.0));
        ctx.DrawLine(pen, new Point(0.0, -0.6 * ribThickness / 2.0), new Point(-0.37 * ribThickness, -0.3 * ribThickness / 2.0));
        ctx.DrawLine(pen, new Point(-0.37 * ribThickness, -0.3 * ribThickness / 2.0), new Point(0.37 * ribThickness, 0.3 * ribThickness / 2.0));
        ctx.DrawLine(pen, new Point(0.37 * ribThickness, 0.3 * ribThickness / 2.0), new Point(0.0, 0.6 * ribThickness / 2.0));
        ctx.DrawLine(pen, new Point(0.0, 0.6 * ribThickness / 2.0), new Point(0.0, ribThickness / 2.0 + 10.0));
    }

    public override double OrderIndex => 2009.0;

    public override Rect Perimeter()
    {
        if (base.RibItem == null || base.RibItem.Rib == null)
            return base.Perimeter();
        // This equals Rib.Thickness / (Scale × RibItem.Scale). The box is 20 wide and extends 10
        // beyond each rib edge, matching the overshoot drawn in OnRender.
        double thickness = base.RibItem.Rib.Thickness * 2.0 / Scale / (2.0 * base.RibItem.Scale);
        return new Rect(-10.0, (0.0 - thickness) / 2.0 - 10.0, 20.0, thickness + 20.0);
    }

    public override IRibItemTemplate Copy()
    {
        return new RibCliff();
    }

    public override int Code => 25;

    public override bool IsDisabledByDefault => true;

    public override string OriginalDisplayName => "Обрыв выработки";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override Guid? CreationModeId => GeneralObjectDisplayModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a21.png");

    public override bool HasPropertyEnabled(string propertyName)
    {
        // A disabled template reports no property, whatever the name.
        if (base.IsDisabled)
            return false;
        if (propertyName == IsAlignedAlongSegmentProperty)
            return true;
        if (propertyName == IsRibRuptureProperty)
            return true;
        if (propertyName == IsGeneralPurposeProperty)
            return true;
        return base.HasPropertyEnabled(propertyName);
    }

    public override double Scale => 1.512;
}
