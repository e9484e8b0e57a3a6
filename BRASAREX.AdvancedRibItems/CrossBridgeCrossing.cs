/*
 * Draws a crossing symbol as four diagonal arms. The arms start at the corners of a square sized
 * by the rib's thickness, so the mark grows with the airway it sits on. Perimeter bounds the shape
 * with the same arm length, and uses the base bounds when no rib is attached. The template is off
 * by default and, unless disabled, reports the segment-alignment and general-purpose properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class CrossBridgeCrossing : RibItemTemplateBase
{
    public override int Code => 42;

    public override bool GOST => true;

    public override bool IsDisabledByDefault => true;

    public override string OriginalDisplayName => "Кроссинг типа \"перекрестный мост\", общешахтный";

    public override double OrderIndex => 2020.0;

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override Guid? CreationModeId => GeneralObjectDisplayModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/crossing.png");

    public override double Scale => 1.512;

    public override void OnRender(DrawingContext ctx)
    {
        var ribThickness = RibThickness();
        // 10√2 ≈ 14.14 is the offset on each axis, so every arm runs at 45 degrees and ends 14.14
        // units further out in both x and y.
        double armLength = 10.0 * Math.Sqrt(2.0);
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 2.0, PenLineCap.Round, PenLineCap.Round);
        ctx.DrawLine(pen, new Point(ribThickness / 2.0, ribThickness / 2.0), new Point(ribThickness / 2.0 + armLength, ribThickness / 2.0 + armLength));
        ctx.DrawLine(pen, new Point(-ribThickness / 2.0, -ribThickness / 2.0), new Point(-ribThickness / 2.0 - armLength, -ribThickness / 2.0 - armLength));
        ctx.DrawLine(pen, new Point(-ribThickness / 2.0, ribThickness / 2.0), new Point(-ribThickness / 2.0 - armLength, ribThickness / 2.0 + armLength));
        ctx.DrawLine(pen, new Point(ribThickness / 2.0, -ribThickness / 2.0), new Point(ribThickness / 2.0 + armLength, -ribThickness / 2.0 - armLength));
    }

    public override Rect Perimeter()
    {
        if (base.RibItem == null || base.RibItem.Rib == null)
            return base.Perimeter();
        // This reduces to Rib.Thickness / (Scale × RibItem.Scale). For example, thickness 3.024,
        // Scale 1.512 and item scale 1 give 2. The box then starts at -1 - 14.14 = -15.14 and is 2
        // + 28.28 = 30.28 wide.
        double thickness = base.RibItem.Rib.Thickness * 2.0 / Scale / (2.0 * base.RibItem.Scale);
        double armLength = 10.0 * Math.Sqrt(2.0);
        return new Rect((0.0 - thickness) / 2.0 - armLength, (0.0 - thickness) / 2.0 - armLength, thickness + 2.0 * armLength, thickness + 2.0 * armLength);
    }

    public override bool HasPropertyEnabled(string propertyName)
    {
        // A disabled template reports no property at all, and this is checked before any name is
        // matched.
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
        return new CrossBridgeCrossing();
    }
}
