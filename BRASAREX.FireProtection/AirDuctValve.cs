/*
 * Draws a shut-off valve symbol for air ducts as a rib item template. A static constructor builds
 * one frozen geometry that every instance shares. OnRender shifts that geometry off the rib by an
 * offset and takes its stroke colour from the rib's custom fields before drawing it. Creation and
 * visibility are both tied to DisplayCoalFireProtectionMode, so the symbol shows only while that
 * mode is enabled.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.FireProtection
{
    internal class AirDuctValve : RibItemTemplateBase
    {
        private static readonly StreamGeometry Geometry;

        static AirDuctValve()
        {
            Geometry = new StreamGeometry();
            using (StreamGeometryContext gc = Geometry.Open())
            {
                // The first figure is closed and filled. Its edges from (-10,-15) to (10,-5) and
                // from (10,-15) to (-10,-5) cross at (0,-10), which forms two triangles meeting
                // point to point.
                gc.BeginFigure(new Point(-10, -15), true, true);
                gc.LineTo(new Point(10, -5), true, true);
                gc.LineTo(new Point(10, -15), true, true);
                gc.LineTo(new Point(-10, -5), true, true);
                // The two open figures are stroke-only: a stem from the crossing point (0,-10)
                // down to the origin, then a bar from (5,0) to (-5,0). Before OnRender shifts it,
                // the whole shape spans x -10..10 and y -15..0.
                gc.BeginFigure(new Point(0, -10), false, false);
                gc.LineTo(new Point(0, 0), true, true);
                gc.BeginFigure(new Point(5, 0), false, false);
                gc.LineTo(new Point(-5, 0), true, true);
            }
            // Freezing makes the shared geometry immutable, which lets WPF render it from any
            // thread without tracking changes.
            Geometry.Freeze();
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled template reports every property as off before any name is checked.
            if (IsDisabled)
                return false;

            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }

            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            // The default shift of 7.5 moves the symbol from y -15..0 to y -7.5..7.5, so it stays
            // inside Perimeter's -15..15 box. When CheckRibProperties is set, the offset computed
            // for this rib item replaces the default.
            var offsettingValue = 7.5;
            if (CheckRibProperties)
                offsettingValue = RibProperties.AirDuctObjectOffset(RibItem);

            var color = Colors.Red;

            // The cast requires Rib to implement IObjectWithCustomFields. The match is an exact,
            // case-sensitive string comparison, so a value such as "true" keeps the default red.
            if (RibItem?.Rib != null && ((IObjectWithCustomFields)RibItem.Rib).CustomFields["HasDuctwork"] == "True")
            {
                color = PipeOptions.Default.ColorAirDuct;
            }

            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(color, 1.0), 1.0);

            // The pushed transform applies only until Pop. Without Pop, the shift would carry into
            // whatever is drawn next in this context.
            var translate = new TranslateTransform(0, offsettingValue);
            translate.Freeze();
            ctx.PushTransform(translate);

            ctx.DrawGeometry(Brushes.White, pen, Geometry);

            ctx.Pop();
        }

        /// <summary>
        /// Creates a new valve through the parameterless constructor; no state from this instance
        /// is passed along.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new AirDuctValve();
        }


        public override int Code { get { return 12; } }

        public override bool GOST
        {
            get
            {
                return true;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Вентиль запорный (на воздухопроводе)";
                return "Valve (air duct)";
            }
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(FireProtectionText.FireProtectionId);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return DisplayCoalFireProtectionMode.ModeId;
            }
        }

        public override bool IsVisible
        {
            get
            {
                // Both the coal fire-protection display mode and the base visibility must hold,
                // and && skips base.IsVisible when the mode is off.
                return IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;
            }
        }

        public override Rect Perimeter()
        {
            return new Rect(-15.0, -15.0, 30.0, 30.0);
        }

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a46.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
