/*
 * Builds a white 90 by 40 panel with a red outline and red path marks once, in the static
 * constructor, then freezes it and shares it with every instance. OnRender only replays that
 * prebuilt drawing, so each instance holds no drawing state of its own. The item is visible only
 * while the coal fire protection display mode is on, and it starts disabled by default. While
 * disabled it reports every property as off; otherwise it adds the aligned-along-segment property
 * to what the base class allows.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection;

internal class ConnectionPointFireExtinguishingTechnique : RibItemTemplateBase
{
    /// <summary>
    /// Static and frozen, so one immutable drawing is shared by all instances, including those made
    /// by Copy.
    /// </summary>
    private static readonly DrawingGroup _drawingGroup;

    #region Static Constructor

    static ConnectionPointFireExtinguishingTechnique()
    {
        _drawingGroup = new DrawingGroup();
        DrawingGroup innerDrawingGroup = new();

        GeometryDrawing backgroundGeometry = new()
        {
            Brush = Brushes.White,
            Geometry = Geometry.Parse("M90 0H0V40H90V0Z"),
        };
        backgroundGeometry.Freeze();
        innerDrawingGroup.Children.Add(backgroundGeometry);

        // The inset rectangle runs from 1 to 89 and from 1 to 39, and the 2-wide pen straddles it
        // by 1 on each side, so the outline's outer edge lands exactly on the 0..90 by 0..40
        // background.
        GeometryDrawing rectangleGeometry = new()
        {
            Pen = new(RenderCache.SolidColorBrush(Color.FromRgb(0xfb, 0, 0), 1), 2),
            Geometry = Geometry.Parse("M89 1H1V39H89V1Z"),
        };
        rectangleGeometry.Freeze();
        innerDrawingGroup.Children.Add(rectangleGeometry);

        GeometryDrawing textGeometry = new()
        {
            Brush = RenderCache.SolidColorBrush(Color.FromRgb(0xfb, 0, 0), 1),
            Geometry = Geometry.Parse("M21.875 10.8203H35.3867V28H33.1016V12.8477H24.1484V28H21.875V10.8203ZM39.125 10.8203H52.6367V28H50.3516V12.8477H41.3984V28H39.125V10.8203ZM60.7227 28V12.8477H55.0625V10.8203H68.6797V12.8477H62.9961V28H60.7227Z"),
        };
        textGeometry.Freeze();
        innerDrawingGroup.Children.Add(textGeometry);

        // Translate followed by Scale maps a point to ((x-45)*0.52, (y-20)*0.52), so (0,0) becomes
        // (-23.4,-10.4) and (90,40) becomes (23.4,10.4), which centres the panel on the origin.
        Matrix transform = new();
        transform.Translate(-45, -20);
        transform.Scale(0.52, 0.52);
        innerDrawingGroup.Transform = new MatrixTransform(transform);
        innerDrawingGroup.Freeze();
        _drawingGroup.Children.Add(innerDrawingGroup);
        _drawingGroup.Freeze();
    }
    #endregion

    #region IRibItemTemplate Members

    public override double Scale => 1.512;

    public override IRibItemTemplate Copy() => new ConnectionPointFireExtinguishingTechnique();

    public override int Code => 215;

    #endregion

    #region IObjectConfigurationTemplate Members

    public override bool GOST => false;
    public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Connection point for fire extinguishing technique" : "Пункт подключения пожаротушащей техники";
    public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
    public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;
    public override ImageSource? IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/ppt.png", UriKind.RelativeOrAbsolute);
    /// <summary>
    /// The display mode check runs first, so base.IsVisible is evaluated only while that mode is
    /// enabled.
    /// </summary>
    public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;
    public override bool IsDisabledByDefault => true;

    /// <summary>
    /// While IsDisabled is true, even IsAlignedAlongSegmentProperty returns false; when enabled,
    /// that name returns true and any other name is left to the base class.
    /// </summary>
    public override bool HasPropertyEnabled(string propertyName)
    {
        if (IsDisabled)
            return false;
        return propertyName == IsAlignedAlongSegmentProperty || base.HasPropertyEnabled(propertyName);
    }

    public override Rect Perimeter() => new(-22, -34, 44, 44);
    public override void OnRender(DrawingContext ctx)
    {
        // Throws before drawing if ctx is null; otherwise the frozen static group is drawn
        // unchanged.
        if (ctx == null)
            throw new ArgumentNullException(nameof(ctx));

        ctx.DrawDrawing(_drawingGroup);
    }

    #endregion
}
