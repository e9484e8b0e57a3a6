/*
 * Rib item template drawn as a half-circle arc that bulges to one side of the rib, with a vertical
 * line stub running outward past each rib edge. It enables the bulkhead, seal and not-passable
 * properties and is created in the bulkhead mode. It computes its air permeability instead of
 * storing it. OnRender sizes the shape from RibThickness(), while Perimeter derives its own height
 * from the rib's thickness and the two scales.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    internal class ВентиляционныйПарус : RibItemTemplateBase
    {
        /// <summary>
        /// Same value as ПеремычкаБарьерная and ПеремычкаСПроемом. Perimeter divides the rib
        /// thickness by it.
        /// </summary>
        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        /// <summary>
        /// Adds alignment, bulkhead, seal and not-passable to the base set. Any other name falls
        /// through to the base.
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            if (propertyName == IsBulkheadProperty)
                return true;

            if (propertyName == IsSealProperty)
                return true;

            if (propertyName == IsNotPassableProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            // Every y coordinate below is offset from ±h/2, so the shape keeps spanning the rib
            // whatever its thickness.
            double h = RibThickness();
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(
                    System.Windows.Media.Colors.Black,
                1),
                1.5);

            PathGeometry g = new PathGeometry();
            // Open figure whose endpoints are exactly a diameter (h) apart with radius h/2, so it
            // is a half circle centred at (-0.75, 0). Sweeping clockwise from the top point, it
            // reaches x = -0.75 + h/2 on the right. For example, h = 20 reaches x = 9.25.
            g.Figures.Add(new PathFigure(
                new System.Windows.Point(-0.75, -h / 2),
                new List<PathSegment>() {
                    new ArcSegment(
                        new System.Windows.Point(-0.75,  h / 2),
                        new System.Windows.Size(h / 2, h / 2),
                        180,
                        true,
                        System.Windows.Media.SweepDirection.Clockwise,
                        true)
                },
                false));
            // Built anew on each render and never changed, so freezing it makes it unmodifiable
            // and lets WPF skip change tracking.
            g.Freeze();

            ctx.DrawGeometry(null, pen, g);
            // Stubs start 10 units beyond each rib edge and end 0.1 inside it, so they meet the
            // arc's endpoints without leaving a visible gap.
            ctx.DrawLine(pen,
                new System.Windows.Point(0, h / 2 + 10),
                new System.Windows.Point(0, h / 2 - 0.1));
            ctx.DrawLine(pen,
                new System.Windows.Point(0, -h / 2 - 10),
                new System.Windows.Point(0, -h / 2 + 0.1));
        }

        /// <summary>
        /// Returns a fresh default instance. The class has no fields of its own to carry over.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new ВентиляционныйПарус();
        }

        public override int Code
        {
            get
            {
                return 40;
            }
        }

        /// <summary>
        /// Thickness*2/Scale/(2*RibItem.Scale) reduces to Thickness/(Scale*RibItem.Scale). E.g.
        /// 30/(1.512*1) ≈ 19.84, which gives a rect from x = -7.5 to max(7.5, h/2), the outer edge
        /// of the arc stroke, and from y ≈ -19.92 with height ≈ 39.84 (the rib plus both stubs).
        /// With no rib, the base bounds apply.
        /// </summary>
        public override System.Windows.Rect Perimeter()
        {
            if (RibItem == null || RibItem.Rib == null)
                return base.Perimeter();

            double h =
                RibItem.Rib.Thickness * 2 / Scale / (2 * RibItem.Scale);

            return new Rect(-7.5, -h / 2 - 10, Math.Max(15, 7.5 + h / 2), h + 20);
        }

        public override string OriginalDisplayName
        {
            get
            {
                // Only IoC.LanguageIsEnglish selects the English text. Every other language gets
                // the Russian string.
                if (IoC.LanguageIsEnglish)
                    return "Brattice sheet";
                return "Парус вентиляционный";
            }
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.SealsId);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return BulkheadDisplayModeId;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/"
                    + "BRASAREX;component/Images/"
                    + "sail_bulkhead.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        public override object Value(string propertyName)
        {
            // 0.09 squared is 0.0081, multiplied by Conversions.G. Every other property defers to
            // the base.
            if (propertyName == AirPermeabilityProperty)
                return Math.Pow(0.09, 2) * Conversions.G;
            return base.Value(propertyName);
        }
    }
}
