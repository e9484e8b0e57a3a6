/*
 * Draws a pressure reducing valve symbol for water pipes as a rib item template. A static
 * constructor builds a rotated, frozen geometry that all instances share, and OnRender draws it at
 * the origin in black with a white fill and no offset. Visibility and creation both use
 * PipesDisplayModeId, and HasPropertyEnabled exposes exactly two properties.
 */
using System;
using System.Windows;
using System.Windows.Media;    
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    public class WaterReducerTemplate : RibItemTemplateBase
    {
        private static readonly StreamGeometry Geometry;
        public override double OrderIndex => 10002;


        static WaterReducerTemplate()
        {
            Geometry = new StreamGeometry();
            using (var gc = Geometry.Open())
            {
                // This closed, filled rectangle is 18 wide and 15 high, running from (-9,-7.5) to
                // (9,7.5).
                gc.BeginFigure(new Point(-9.0, -7.5), true, true);
                gc.LineTo(new Point(-9.0, 7.5), true, true);
                gc.LineTo(new Point(9.0, 7.5), true, true);
                gc.LineTo(new Point(9.0, -7.5), true, true);

                // Two open lines start at the middle of the left edge, (-9,0), and run to the
                // right corners (9,7.5) and (9,-7.5), drawing a wedge inside the box.
                gc.BeginFigure(new Point(-9.0, 0), false, false);
                gc.LineTo(new Point(9.0, 7.5), true, false);

                gc.BeginFigure(new Point(-9.0, 0), false, false);
                gc.LineTo(new Point(9.0, -7.5), true, false);
            }

            // The 180-degree rotation about the origin mirrors the shape, so the wedge's point
            // moves to (9,0) and it opens toward the left corners. The transform must be set
            // before Freeze, because a frozen geometry can no longer be changed.
            Geometry.Transform = new RotateTransform(180);
            Geometry.Freeze();
        }


        public override bool IsVisible
        {
            get
            {
                return IoC.Scene.HasDisplayModeEnabled(PipesDisplayModeId) && base.IsVisible;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1.0), 1.0);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }


        public override double Scale
        {
            get
            {
                return 1.5;
            }
        }

        
        public override IRibItemTemplate Copy()
        {
            return new WaterReducerTemplate();
        }

        public override int Code
        {
            get
            {
                return 210;
            }
        }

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
                    return "Клапан редукционный";
                return "Pressure reducing valve";
            }
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.WaterPipesId);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return PipesDisplayModeId;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                // The icon comes from CreateIconFromRendering rather than from an image file.
                return CreateIconFromRendering();
            }
        }

        /// <summary>
        /// Any name other than the two below yields false, with no fallback to the base class.
        /// propertyName must not be null, since Equals is called on it.
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled)
                return false;

            if (propertyName.Equals(IsAlignedAlongSegmentProperty))
            {
                return true;
            }

            if (propertyName.Equals(IsWaterReducerProperty))
            {
                return true;
            }

            return false;
        }
    }
}
