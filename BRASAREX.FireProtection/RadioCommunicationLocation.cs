/*
 * Passes three brush and path pairs, once, to the base helper CreateDrawingGroup in the static
 * constructor, then wraps the result in an outer group that is frozen and reused by every instance
 * for rendering. The toolbox icon is produced from that same rendering, not loaded from an image
 * file. The item shows only while the coal fire protection display mode is enabled. Unless
 * disabled, it exposes the general-purpose property on top of the base class's set.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection;

internal class RadioCommunicationLocation : RibItemTemplateBase
{
    /// <summary>
    /// Built once per type and frozen, so every instance and copy draws the same immutable group.
    /// </summary>
    private static readonly DrawingGroup _drawingGroup;

    #region Static Constructor

    static RadioCommunicationLocation()
    {
        _drawingGroup = new DrawingGroup();
        DrawingGroup innerDrawingGroup = CreateDrawingGroup(new()
        {
            (Brushes.White, "M14.0381 12.2838C14.0381 16.1603 10.8955 19.3028 7.01904 19.3028C3.14253 19.3028 0 16.1603 0 12.2838C0 8.4073 3.14253 5.26477 7.01904 5.26477C10.8955 5.26477 14.0381 8.4073 14.0381 12.2838Z"),
            (Brushes.Black, "M14.0381 12.2838C14.0381 16.1603 10.8955 19.3028 7.01904 19.3028C3.14253 19.3028 0 16.1603 0 12.2838C0 8.4073 3.14253 5.26477 7.01904 5.26477C10.8955 5.26477 14.0381 8.4073 14.0381 12.2838ZM0.702297 12.2838C0.702297 15.7724 3.5304 18.6005 7.01904 18.6005C10.5077 18.6005 13.3358 15.7724 13.3358 12.2838C13.3358 8.79517 10.5077 5.96707 7.01904 5.96707C3.5304 5.96707 0.702297 8.79517 0.702297 12.2838Z"),
            (Brushes.Red, "M11.7569 1.75476C11.7569 1.75476 14.3891 0 14.9155 0C15.4419 0 13.3362 3.33404 13.3362 3.33404L12.7424 2.77801L3.98034 11.9324L10.8796 11.9324C11.0197 11.9324 11.1464 12.0158 11.2019 12.1445C11.2573 12.2732 11.2309 12.4226 11.1346 12.5244L2.00984 22.1756C1.87668 22.3164 1.65456 22.3227 1.51371 22.1895C1.37287 22.0563 1.36664 21.8342 1.4998 21.6934L10.0648 12.6343L3.15863 12.6343C3.01808 12.6343 2.89109 12.5504 2.83588 12.4212C2.78068 12.2919 2.80791 12.1422 2.9051 12.0406L12.2353 2.29267L11.7569 1.75476Z"),
        }, -7, -12.3, 0.87, 0.87);
        _drawingGroup.Children.Add(innerDrawingGroup);
        // Freezing makes the shared static group immutable, so it can be drawn from any instance
        // or thread without being modified.
        _drawingGroup.Freeze();
    }

    #endregion

    #region IRibItemTemplate Members

    public override double Scale => 2.6;

    public override Rect Perimeter() => new(-2.5, 1, 4.5, 4.5);

    /// <summary>
    /// Throws ArgumentNullException when ctx is null; otherwise it replays the prebuilt group, so
    /// the output is the same for every instance.
    /// </summary>
    public override void OnRender(DrawingContext ctx)
    {
        if (ctx == null)
            throw new ArgumentNullException(nameof(ctx));

        ctx.DrawDrawing(_drawingGroup);
    }

    /// <summary>
    /// While disabled every name yields false; when enabled IsGeneralPurposeProperty yields true
    /// and any other name is decided by the base class.
    /// </summary>
    public override bool HasPropertyEnabled(string propertyName)
    {
        if (IsDisabled)
            return false;
        return propertyName == IsGeneralPurposeProperty || base.HasPropertyEnabled(propertyName);
    }

    /// <summary>
    /// A fresh instance is a complete copy because the class keeps only static drawing state.
    /// </summary>
    public override IRibItemTemplate Copy() => new RadioCommunicationLocation();

    public override int Code => 27;

    #endregion

    #region IObjectConfigurationTemplate Members

    public override bool GOST => true;

    public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Wireless post" : "Пункт радиосвязи";

    public override string? CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

    public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

    /// <summary>
    /// base.IsVisible is consulted only after the coal fire protection display mode is found
    /// enabled.
    /// </summary>
    public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

    /// <summary>
    /// The icon is derived from the same static drawing that OnRender uses.
    /// </summary>
    public override ImageSource? IconSource => CreateIconFromRendering();

    #endregion
}
