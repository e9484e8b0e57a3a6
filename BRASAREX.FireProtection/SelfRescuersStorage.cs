/*
 * Creates one frozen drawing for all instances in the static constructor, by handing three brush
 * and path pairs to the base helper CreateDrawingGroup and wrapping the result in an outer group.
 * OnRender draws that shared group, and the icon is generated from the same rendering. The item
 * belongs to the general object display mode, so it keeps the base visibility rule. Its display
 * name is a single string that does not vary with the language setting. Unless disabled, the
 * general-purpose property is enabled alongside whatever the base class allows.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection;

internal class SelfRescuersStorage : RibItemTemplateBase
{
    /// <summary>
    /// Shared by every instance; frozen at the end of the static constructor so it can't be changed
    /// afterwards.
    /// </summary>
    private static readonly DrawingGroup _drawingGroup;

    #region Static Costructor

    static SelfRescuersStorage()
    {
        _drawingGroup = new DrawingGroup();
        DrawingGroup innerDrawingGroup = CreateDrawingGroup(new()
        {
            (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
            (Brushes.Red, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
            (Brushes.Black, "M16.1063 13.7837L17.6977 14.1857C17.3641 15.4927 16.7625 16.4908 15.893 17.1798C15.0289 17.8634 13.9707 18.2052 12.7184 18.2052C11.4223 18.2052 10.3668 17.9427 9.55195 17.4177C8.74258 16.8873 8.12461 16.1216 7.69805 15.1208C7.27695 14.1201 7.06641 13.0455 7.06641 11.897C7.06641 10.6447 7.3043 9.55366 7.78008 8.62397C8.26133 7.68882 8.94219 6.98062 9.82266 6.49937C10.7086 6.01265 11.682 5.76929 12.743 5.76929C13.9461 5.76929 14.9578 6.07554 15.7781 6.68804C16.5984 7.30054 17.1699 8.16187 17.4926 9.27202L15.9258 9.64116C15.6469 8.76616 15.2422 8.12905 14.7117 7.72983C14.1813 7.33062 13.5141 7.13101 12.7102 7.13101C11.7859 7.13101 11.0121 7.35249 10.3887 7.79546C9.7707 8.23843 9.33594 8.83452 9.08438 9.58374C8.83281 10.3275 8.70703 11.0958 8.70703 11.8888C8.70703 12.9115 8.85469 13.8056 9.15 14.5712C9.45078 15.3314 9.91563 15.9001 10.5445 16.2775C11.1734 16.6548 11.8543 16.8435 12.5871 16.8435C13.4785 16.8435 14.2332 16.5865 14.8512 16.0724C15.4691 15.5584 15.8875 14.7955 16.1063 13.7837Z"),
        }, -12, -12, 0.87, 0.87);
        _drawingGroup.Children.Add(innerDrawingGroup);
        // Freezing the outer group makes the whole shared drawing immutable and usable across
        // threads.
        _drawingGroup.Freeze();
    }

    #endregion
    
    #region IRibItemTemplate Members

    /// <summary>
    /// One below the 2013 returned by RespiratorsStorage.
    /// </summary>
    public override double OrderIndex => 2012;
    public override double Scale => 1.512;
    public override void OnRender(DrawingContext ctx)
    {
        // Rejects a null context with ArgumentNullException before drawing.
        if (ctx == null)
            throw new ArgumentNullException(nameof(ctx));

        ctx.DrawDrawing(_drawingGroup);
    }
    /// <summary>
    /// Disabled instances report false for every property name; enabled ones report true for
    /// IsGeneralPurposeProperty and defer to the base class for the rest.
    /// </summary>
    public override bool HasPropertyEnabled(string propertyName)
    {
        if (IsDisabled)
            return false;
        return propertyName == IsGeneralPurposeProperty || base.HasPropertyEnabled(propertyName);
    }
    /// <summary>
    /// The new instance is equivalent to this one because all drawing state is static.
    /// </summary>
    public override IRibItemTemplate Copy() => new SelfRescuersStorage();
    public override int Code => 1;

    #endregion

    #region IObjectConfigurationTemplate Members

    public override bool GOST => true;
    /// <summary>
    /// Same text for every language setting.
    /// </summary>
    public override string OriginalDisplayName => "Место хранения самоспасателей";
    public override string? CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
    public override Guid? CreationModeId => GeneralObjectDisplayModeId;
    public override ImageSource? IconSource => CreateIconFromRendering();
    /// <summary>
    /// Covers x from -7.5 to 7.5 and y from -5.5 to 9.5.
    /// </summary>
    public override Rect Perimeter() => new(-7.5, -5.5, 15, 15);

    #endregion
}
