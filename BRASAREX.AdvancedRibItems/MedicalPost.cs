/*
 * Draws an aid-post symbol from three vector path layers. The layers are built once into a frozen
 * drawing that every render replays. The icon is made from this rendering, not from an image file.
 * Unless disabled, the template reports the general-purpose property.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems;

internal class MedicalPost : RibItemTemplateBase
{
    /// <summary>
    /// Shared by all instances. It is filled and frozen in the static constructor, so it cannot be
    /// changed afterwards.
    /// </summary>
    private static DrawingGroup _drawingGroup;

    public override int Code => 28;

    public override bool GOST => true;

    /// <summary>
    /// The box is 15 square but not centred: x runs from -7.5 to 7.5 and y from -5.5 to 9.5.
    /// </summary>
    public override Rect Perimeter() => new Rect(-7.5, -5.5, 15.0, 15.0);

    public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Aid post" : "Медицинский пункт";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override Guid? CreationModeId => GeneralObjectDisplayModeId;

    public override double OrderIndex => 2014.0;

    public override ImageSource IconSource => CreateIconFromRendering();

    public override double Scale => 1.512;

    static MedicalPost()
    {
        _drawingGroup = new DrawingGroup();
        // Three layers, each a brush with its path data, are passed to CreateDrawingGroup along
        // with the -12.0 offsets and 0.87 factors.
        DrawingGroup drawingGroup = CreateDrawingGroup(new System.Collections.Generic.List<(SolidColorBrush, string)>
        {
            (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
            (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
            (Brushes.Red, "M11.4 11.3997V2.69971H12.6V11.3997H21.3V12.5997H12.6V21.2997H11.4V12.5997H2.7V11.3997H11.4Z")
        }, -12.0, -12.0, 0.87, 0.87);
        _drawingGroup.Children.Add(drawingGroup);
        // Freezing makes the shared drawing read-only, which lets WPF use it across threads
        // without tracking changes.
        _drawingGroup.Freeze();
    }

    public override void OnRender(DrawingContext ctx)
    {
        // A null context fails here with ArgumentNullException rather than deeper inside the
        // drawing call.
        if (ctx == null) throw new ArgumentNullException(nameof(ctx));
        ctx.DrawDrawing(_drawingGroup);
    }

    public override bool HasPropertyEnabled(string propertyName)
    {
        if (base.IsDisabled)
            return false;
        if (propertyName == IsGeneralPurposeProperty)
            return true;
        return base.HasPropertyEnabled(propertyName);
    }

    public override IRibItemTemplate Copy()
    {
        return new MedicalPost();
    }
}
