/*
 * Draws a tubular crossing mark: a bar across the rib thickness with two outward diagonal strokes
 * at each end. Perimeter bounds those strokes using the rib thickness, or returns the base bounds
 * when the item has no rib. The template is off by default and, unless disabled, reports segment
 * alignment and general purpose.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class TubularCrossing : RibItemTemplateBase
{
    public override int Code => 118;

    public override bool GOST => true;

    public override bool IsDisabledByDefault => true;

    public override string OriginalDisplayName => "Кроссинг трубчатый участковый";

    public override double OrderIndex => 2021.0;

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override Guid? CreationModeId => GeneralObjectDisplayModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/tube_crossing.png");

    public override double Scale => 1.512;

    public override void OnRender(DrawingContext ctx)
    {
        var ribThickness = RibThickness();
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 1.5, PenLineCap.Round, PenLineCap.Round);
        // With t = 4 the bar runs from (0, -2) to (0, 2). The four strokes end at (±10, -12) and
        // (±10, 12), each reaching 10 units along both axes.
        ctx.DrawLine(pen, new Point(0.0, (0.0 - ribThickness) / 2.0), new Point(0.0, ribThickness / 2.0));
        ctx.DrawLine(pen, new Point(0.0, (0.0 - ribThickness) / 2.0), new Point(-10.0, (0.0 - ribThickness) / 2.0 - 10.0));
        ctx.DrawLine(pen, new Point(0.0, (0.0 - ribThickness) / 2.0), new Point(10.0, (0.0 - ribThickness) / 2.0 - 10.0));
        ctx.DrawLine(pen, new Point(0.0, ribThickness / 2.0), new Point(-10.0, ribThickness / 2.0 + 10.0));
        ctx.DrawLine(pen, new Point(0.0, ribThickness / 2.0), new Point(10.0, ribThickness / 2.0 + 10.0));
    }

    public override Rect Perimeter()
    {
        if (base.RibItem == null || base.RibItem.Rib == null)
            return base.Perimeter();
        // Thickness is Rib.Thickness / (Scale × RibItem.Scale). The box spans x from -10 to 10,
        // and y from -t/2 - 10 with height t + 20, so for t = 4 it covers -12 to 12, exactly the
        // stroke end points.
        double thickness = base.RibItem.Rib.Thickness * 2.0 / Scale / (2.0 * base.RibItem.Scale);
        return new Rect(-10.0, (0.0 - thickness) / 2.0 - 10.0, 20.0, thickness + 20.0);
    }

    public override bool HasPropertyEnabled(string propertyName)
    {
        // A disabled template reports no property.
        if (base.IsDisabled)
            return false;
        if (propertyName == IsAlignedAlongSegmentProperty)
            return true;
        if (propertyName == IsGeneralPurposeProperty)
            return true;
        return base.HasPropertyEnabled(propertyName);
    }

    public override IRibItemTemplate Copy()
    {
        return new TubularCrossing();
    }
}
