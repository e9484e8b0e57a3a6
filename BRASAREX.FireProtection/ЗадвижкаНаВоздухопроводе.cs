/*
 * Template for a shut-off valve on an air duct. It is shown only while the pipes-and-ducts display
 * mode is enabled and is created in that mode. OnRender shifts a frozen static bow-tie valve
 * symbol vertically by an offset from RibProperties and takes its colour from the rib's custom
 * fields. It then pops the transform so later drawing is unaffected. The item supports alignment
 * along a segment.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Вентиль. ЭЛ13э, пункт 2,12.
    /// </summary>
    class ЗадвижкаНаВоздухопроводе : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry Geometry;

        static ЗадвижкаНаВоздухопроводе()
        {
            Geometry = new StreamGeometry();
            using (var context = Geometry.Open())
            {
                // Closed, filled crossing figure made of two triangles meeting at (0,-10),
                // followed by an open stem down to y=0 and a 10-wide base bar. The whole symbol
                // spans y -15..0 above the anchor.
                context.BeginFigure(new Point(-10, -15), true, true);
                context.LineTo(new Point(10, -5), true, true);
                context.LineTo(new Point(10, -15), true, true);
                context.LineTo(new Point(-10, -5), true, true);
                context.BeginFigure(new Point(0, -10), false, false);
                context.LineTo(new Point(0, 0), true, true);
                context.BeginFigure(new Point(5, 0), false, false);
                context.LineTo(new Point(-5, 0), true, true);
            }
            Geometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            // The default of 7.5 moves the symbol from y -15..0 to -7.5..7.5, centring it on the
            // anchor when rib properties are not checked.
            double heightTranslation = 7.5;
            if (CheckRibProperties)
            {
                heightTranslation = RibProperties.AirDuctObjectOffset(RibItem);
            }

            Color strokeColor = Colors.Blue;
            // Only the exact string "True" in the rib's HasDuctwork field switches the stroke from
            // blue to the configured air-duct colour.
            if (RibItem?.Rib != null && ((IObjectWithCustomFields)RibItem.Rib).CustomFields["HasDuctwork"] == "True")
            {
                strokeColor = PipeOptions.Default.ColorAirDuct;
            }
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(strokeColor), 1);

            var translate = new TranslateTransform(0, heightTranslation);
            translate.Freeze();
            ctx.PushTransform(translate);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);
            ctx.Pop();
        }
        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ЗадвижкаНаВоздухопроводе();
        }

        public override int Code => 12;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Valve (air duct)" : "Вентиль запорный (на воздухопроводе)";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => DisplayPipesAndDuctsMode.ModeId;

        public override bool IsVisible
        {
            get
            {
                // Hidden whenever the pipes-and-ducts mode is off, whatever the base visibility
                // says.
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayPipesAndDuctsMode.ModeId))
                    return false;
                return base.IsVisible;
            }
        }

        public override Rect Perimeter()
        {
            return new Rect(-15, -15, 30, 30);
        }

        public override double Scale => 1.512;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a12.png", UriKind.RelativeOrAbsolute);

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsAlignedAlongSegmentProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
