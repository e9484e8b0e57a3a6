/*
 * Builds its symbol once from three brush and path pairs through the base helper
 * CreateDrawingGroup, wraps it in an outer group, freezes it, and shares it with every instance.
 * Unlike the templates tied to the coal fire protection mode, it is created under the general
 * object display mode and keeps the base visibility rule. Its display name is one fixed string
 * whatever the language setting, and its icon is generated from its own rendering.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection;

internal class RespiratorsStorage : RibItemTemplateBase
{
    /// <summary>
    /// Static and frozen after construction, so all instances and copies share one immutable
    /// drawing.
    /// </summary>
    private static readonly DrawingGroup _drawingGroup;

    #region Static Constructor

    static RespiratorsStorage()
    {
        _drawingGroup = new DrawingGroup();
        DrawingGroup innerDrawingGroup = CreateDrawingGroup(new()
        {
            (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
            (Brushes.Red, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
            (Brushes.Black, "M7.99336 18.0001V5.97437H12.5297C13.3281 5.97437 13.9379 6.01265 14.359 6.08921C14.9496 6.18765 15.4445 6.37632 15.8437 6.65522C16.243 6.92866 16.5629 7.31421 16.8035 7.81187C17.0496 8.30952 17.1727 8.8564 17.1727 9.45249C17.1727 10.4751 16.8473 11.3419 16.1965 12.0529C15.5457 12.7583 14.3699 13.1111 12.6691 13.1111H9.58477V18.0001H7.99336ZM9.58477 11.6919H12.6937C13.7219 11.6919 14.452 11.5005 14.884 11.1177C15.316 10.7349 15.532 10.1962 15.532 9.50171C15.532 8.99858 15.4035 8.56929 15.1465 8.21382C14.8949 7.85288 14.5613 7.61499 14.1457 7.50015C13.8777 7.42905 13.3828 7.39351 12.6609 7.39351H9.58477V11.6919Z"),
        }, -12, -12, 0.87, 0.87);
        _drawingGroup.Children.Add(innerDrawingGroup);
        _drawingGroup.Freeze();
    }

    #endregion

    #region IRibItemTemplate Members

    /// <summary>
    /// One above the 2012 that SelfRescuersStorage returns.
    /// </summary>
    public override double OrderIndex => 2013;
    public override double Scale => 1.512;
    public override void OnRender(DrawingContext ctx)
    {
        // A null context throws before anything is drawn.
        if (ctx == null)
            throw new ArgumentNullException(nameof(ctx));

        ctx.DrawDrawing(_drawingGroup);
    }
    /// <summary>
    /// While disabled every property is off; when enabled IsGeneralPurposeProperty is on and other
    /// names fall to the base class.
    /// </summary>
    public override bool HasPropertyEnabled(string propertyName)
    {
        if (IsDisabled)
            return false;
        return propertyName == IsGeneralPurposeProperty || base.HasPropertyEnabled(propertyName);
    }
    /// <summary>
    /// Needs no state transfer, since the only field is static.
    /// </summary>
    public override IRibItemTemplate Copy() => new RespiratorsStorage();
    public override int Code => 33;

    #endregion

    #region IObjectConfigurationTemplate Members

    public override bool GOST => true;
    /// <summary>
    /// Spans x from -7.5 to 7.5 and y from -5.5 to 9.5.
    /// </summary>
    public override Rect Perimeter() => new(-7.5, -5.5, 15, 15);
    /// <summary>
    /// Returned unchanged for every language, unlike templates that branch on
    /// IoC.LanguageIsEnglish.
    /// </summary>
    public override string OriginalDisplayName => "Место хранения респираторов";
    public override string? CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
    public override Guid? CreationModeId => GeneralObjectDisplayModeId;
    public override ImageSource? IconSource => CreateIconFromRendering();

    #endregion
}
