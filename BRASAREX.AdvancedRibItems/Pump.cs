/*
 * Draws a stationary pump symbol: a circle whose lower band is black and whose upper part is white
 * with a horizontal line. It is shown only while the pipes display mode is on. The template sits
 * in the water-pipes category and reports the pump property unless disabled.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class Pump : RibItemTemplateBase
{
    public override bool IsVisible
    {
        get
        {
            // Hidden whenever the pipes mode is off, whatever the base rules say.
            if (IoC.Scene.HasDisplayModeEnabled(PipesDisplayModeId))
                return base.IsVisible;
            return false;
        }
    }

    public override int Code => 119;

    public override bool GOST => true;

    public override string OriginalDisplayName => "Насос и насосная станция стационарные";

    public override double OrderIndex => 10001.0;

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

    public override Guid? CreationModeId => PipesDisplayModeId;

    public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/pump.png");

    public override double Scale => 1.512;

    public override void OnRender(DrawingContext ctx)
    {
        // Clipping to the radius-15 circle trims the rectangles and the line to the round outline.
        // The white block covers y from -15 to 5 and the black band y from 5 to 15.
        ctx.PushClip(new EllipseGeometry(default(Point), 15.0, 15.0));
        ctx.DrawRectangle(Brushes.White, null, new Rect(-15.0, -15.0, 30.0, 20.0));
        ctx.DrawRectangle(Brushes.Black, null, new Rect(-15.0, 5.0, 30.0, 10.0));
        var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black));
        ctx.DrawLine(pen, new Point(-15.0, -5.0), new Point(15.0, -5.0));
        // The clip is removed before the outline is drawn, so the circle's stroke is not cut along
        // its own edge.
        ctx.Pop();
        ctx.DrawEllipse(null, pen, new Point(0.0, 0.0), 15.0, 15.0);
    }

    public override bool HasPropertyEnabled(string propertyName)
    {
        if (base.IsDisabled)
            return false;
        if (propertyName == IsPumpProperty)
            return true;
        return base.HasPropertyEnabled(propertyName);
    }

    public override Rect Perimeter()
    {
        // Matches the circle's 30 by 30 extent.
        return new Rect(-15.0, -15.0, 30.0, 30.0);
    }

    public override IRibItemTemplate Copy()
    {
        return new Pump();
    }
}
