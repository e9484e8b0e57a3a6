/*
 * Draws a shut-off valve symbol on a water pipe rib item. A bow-tie shape with a stem and a
 * crossbar is built once, frozen and shared by all instances. On each render it is shifted down by
 * an offset and stroked in a colour chosen from the rib's plumbing field. Unless compare-schemes
 * mode is on, a translucent halo shows whether the valve is open. The other members give fixed
 * catalogue data, a selection offset and perimeter, visibility tied to the pipes display mode, and
 * the properties the item exposes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.FireProtection
{
    class WaterDuctValve : RibItemTemplateBase
    {
        public static readonly Guid CompareSchemesModeId = new Guid("e06e73ba-d16b-4816-847c-13f3cd261de8");
        /// <summary>
        /// Filled once by the static constructor and then frozen, so every instance renders the
        /// same read-only shape.
        /// </summary>
        private static readonly StreamGeometry Geometry = new StreamGeometry();

        static WaterDuctValve()
        {
            using (var ctx = Geometry.Open())
            {
                // The segments (-10,-15)→(10,-5) and (10,-15)→(-10,-5) cross at (0,-10), giving
                // two filled triangles that meet at that point.
                ctx.BeginFigure(new Point(-10.0, -15.0), isFilled: true, isClosed: true);
                ctx.LineTo(new Point(10.0, -5.0), isStroked: true, isSmoothJoin: true);
                ctx.LineTo(new Point(10.0, -15.0), isStroked: true, isSmoothJoin: true);
                ctx.LineTo(new Point(-10.0, -5.0), isStroked: true, isSmoothJoin: true);

                // A stem from the bow-tie centre down to (0,0), then a 10-unit crossbar at its
                // foot, forming an upside-down T.
                ctx.BeginFigure(new Point(0.0, -10.0), isFilled: false, isClosed: false);
                ctx.LineTo(new Point(0.0, 0.0), isStroked: true, isSmoothJoin: true);

                ctx.BeginFigure(new Point(5.0, 0.0), isFilled: false, isClosed: false);
                ctx.LineTo(new Point(-5.0, 0.0), isStroked: true, isSmoothJoin: true);
            }

            Geometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            // Uses 7.5 units unless rib properties are checked, in which case the rib supplies the
            // offset.
            var yOffsetFromStart = 7.5;
            if (this.CheckRibProperties)
            {
                yOffsetFromStart = RibProperties.WaterPipeObjectOffset(this.RibItem);
            }

            var color = Colors.Blue;
            // Stays blue unless the rib's "HasPlumbing" field is exactly "True"; a null RibItem or
            // Rib also keeps blue.
            if (this.RibItem?.Rib != null && ((IObjectWithCustomFields)this.RibItem.Rib).CustomFields["HasPlumbing"] == "True")
            {
                color = PipeOptions.Default.ColorWaterPipes;
            }
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(color, 1.0), 1.0);

            // Pushed before both draws, so the shape and the halo move together; the Pop at the
            // end balances it.
            var trans = new TranslateTransform(0, yOffsetFromStart);
            trans.Freeze();
            ctx.PushTransform(trans);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);

            if (!IoC.Scene.HasDisplayModeEnabled(CompareSchemesModeId))
            {
                // Red when open, blue when closed, drawn at 30% opacity with no outline. The
                // radius of 13.5 centred at (0,-8.5) covers the whole symbol.
                var valveColor = RibItemProperties.ValveIsOpen(RibItem) ? StandardColors.DesignerRed : StandardColors.DesignerBlue;
                ctx.DrawEllipse(RenderCache.SolidColorBrush(valveColor, 0.3), null, new Point(0, -8.5), 13.5, 13.5);
            }



            ctx.Pop();
        }

        public override Point SelectionAreaOffset()
        {
            // Reversed items move the selection anchor 3 units closer to the origin.
            if (!RibItem.IsReversed)
            {
                return new Point(0, -10);
            }
            return new Point(0, -7);
        }

        public override IRibItemTemplate Copy()
        {
            // A new bare instance is enough because the class keeps no per-instance fields.
            return new WaterDuctValve();
        }

        public override int Code
        {
            get { return 46; }
        }

        public override bool GOST
        {
            get { return true; }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Valve (water pipe)" : "Вентиль запорный (на водопроводе)";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.WaterPipesId); }
        }

        public override double OrderIndex
        {
            get { return 10002; }
        }

        public override Guid? CreationModeId
        {
            get { return DisplayPipesMode.ModeId; }
        }

        public override Rect Perimeter()
        {
            // Spans x from -9 to 8 and y from -17 to 0, around the untranslated shape.
            return new Rect(-9, -17, 17, 17);
        }

        public override bool IsVisible
        {
            // Hidden whenever the pipes display mode is off, whatever the base class says.
            get { return IoC.Scene.HasDisplayModeEnabled(DisplayPipesMode.ModeId) && base.IsVisible; }
        }

        public override double Scale
        {
            get
            {
                return 2.512;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a12.png", UriKind.RelativeOrAbsolute);
            }
        }


        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item enables no property. Otherwise alignment and valve are always
            // enabled, and every other property is left to the base class.
            if (IsDisabled)
            {
                return false;
            }

            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }
            if (propertyName == IsValveProperty)
            {
                return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
