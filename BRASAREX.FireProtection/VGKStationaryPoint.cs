/*
 * Composes its symbol in two layers inside one static, frozen group. The first layer is a circle
 * drawn directly with a white fill and a 1-wide black pen from IoC.RenderCache. The second is
 * three black paths built by the base helper CreateDrawingGroup and added after the circle.
 * OnRender replays this shared group for every instance. Visibility and creation are tied to the
 * coal fire protection display mode. GOST and HasPropertyEnabled are not overridden, so the base
 * class decides them. The icon is loaded from a bundled image rather than generated from the
 * drawing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection;

internal class VGKStationaryPoint : RibItemTemplateBase
{
    /// <summary>
    /// Holds both the circle and the path layer; built once and frozen so every instance and copy
    /// draws the same object.
    /// </summary>
    private static readonly DrawingGroup _drawingGroup;

    #region Static Constructor

    static VGKStationaryPoint()
    {
        _drawingGroup = new DrawingGroup();
        // The circle's coordinates already run from -10 to 10 on both axes around the origin, so
        // it needs no transform; "F1" selects the nonzero fill rule.
        GeometryDrawing circle = new()
        {
            Brush = Brushes.White,
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1),
            Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z"),
        };
        // Frozen before being added, so the shared drawing child can't be changed later.
        circle.Freeze();
        _drawingGroup.Children.Add(circle);
        DrawingGroup innerDrawingGroup = CreateDrawingGroup(new()
        {
            (Brushes.Black, "M1.68416 0C2.17399 0 2.58402 0.0793334 2.91425 0.238C3.24998 0.396667 3.5004 0.658 3.66552 1.022C3.83613 1.386 3.92144 1.87133 3.92144 2.478C3.92144 2.87 3.87741 3.22 3.78935 3.528C3.70679 3.82667 3.58021 4.07867 3.40959 4.284C3.24448 4.48 3.04084 4.61533 2.79867 4.69V4.76C3.04634 4.82533 3.26924 4.94667 3.46738 5.124C3.67102 5.30133 3.83063 5.55333 3.94621 5.88C4.06179 6.20667 4.11958 6.63133 4.11958 7.154C4.11958 7.76067 4.03702 8.27867 3.87191 8.708C3.70679 9.128 3.47013 9.45 3.16192 9.674C2.85921 9.88867 2.49596 9.996 2.07217 9.996H0V0H1.68416ZM1.83276 4.256C2.33911 4.256 2.68584 4.12067 2.87297 3.85C3.0601 3.57 3.15367 3.15933 3.15367 2.618C3.15367 2.06733 3.03809 1.67533 2.80693 1.442C2.58127 1.19933 2.21802 1.078 1.71718 1.078H0.74301V4.256H1.83276ZM0.74301 5.306V8.932H1.93183C2.45469 8.932 2.81793 8.75933 3.02157 8.414C3.22521 8.06867 3.32703 7.616 3.32703 7.056C3.32703 6.70133 3.28025 6.39333 3.18669 6.132C3.09863 5.87067 2.94727 5.67 2.73263 5.53C2.52348 5.38067 2.23729 5.306 1.87404 5.306H0.74301Z"),
            (Brushes.Black, "M8.69644 0V1.12H6.11242V9.996H5.36941V0H8.69644Z"),
            (Brushes.Black, "M14 9.996H13.1084L10.4418 4.928V9.996H9.6988V0H10.4418V4.844L13.0423 0H13.8844L11.3252 4.858L14 9.996Z"),
        }, -7, -5, 1, 1);
        // Added after the circle, so in the group's child order the paths come after the circle
        // fill.
        _drawingGroup.Children.Add(innerDrawingGroup);
        _drawingGroup.Freeze();
    }

    #endregion

    #region IRibItemTemplate Members

    public override double Scale => 1.512;

    /// <summary>
    /// Spans x from -7.5 to 7.5 and y from -5.5 to 9.5, which is narrower than the circle's -10..10
    /// extent.
    /// </summary>
    public override Rect Perimeter() => new(-7.5, -5.5, 15, 15);

    /// <summary>
    /// base.IsVisible is evaluated only when the coal fire protection display mode is enabled.
    /// </summary>
    public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

    public override void OnRender(DrawingContext ctx)
    {
        // A null context throws before the shared group is drawn.
        if (ctx == null)
            throw new ArgumentNullException(nameof(ctx));

        ctx.DrawDrawing(_drawingGroup);
    }

    /// <summary>
    /// All drawing state is static, so a new instance is a full copy.
    /// </summary>
    public override IRibItemTemplate Copy() => new VGKStationaryPoint();

    public override int Code => 212;

    #endregion

    #region IObjectConfigurationTemplate Members

    /// <summary>
    /// Chooses the English or Russian name from IoC.LanguageIsEnglish on every read.
    /// </summary>
    public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Stationary point of the VGK" : "Стационарный пункт ВГК";

    public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

    public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

    /// <summary>
    /// The pack URI points to an image resource inside the BRASAREX assembly, not to a file on
    /// disk.
    /// </summary>
    public override ImageSource? IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vgks.png", UriKind.RelativeOrAbsolute);

    #endregion
}
