/*
 * Supplies a fixed vector icon for another air-component template type and reports that type as
 * Dust.IdValue. A static constructor fills one DrawingGroup per type with a white outline, one RGB
 * 210,70,40 shape and twenty small grey discs, freezing each child and then the group. OnRender on
 * any instance paints that shared group. Value answers only the component-type property and passes
 * other names to the base class, and Copy returns a fresh instance.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DustTemplate : AirComponentTemplate
    {
        /// <summary>
        /// Assigned and frozen once in the static constructor; every instance draws this same
        /// read-only group, and any attempt to change it afterwards throws.
        /// </summary>
        private static readonly DrawingGroup _drawing;

        /// <summary>
        /// Runs once, before the type is first used. d0 is added first so it is painted beneath
        /// everything else. By their coordinates, the shapes after d0 do not overlap one another,
        /// so reordering them would not change the picture.
        /// </summary>
        static DustTemplate()
        {
            _drawing = new DrawingGroup();
            // Uses the same outline, white fill and 0.5 black pen as DrillingTemplate's first
            // shape, spanning -10 to 10 around the origin, so both icons share one frame and size.
            var d0 = new GeometryDrawing
                {
                    Brush = Brushes.White,
                    Pen = IoC.RenderCache.Pen((Brush)Brushes.Black, (Double)0.5),
                    Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z"),
                };
            // Freeze makes each child read-only; the group can be frozen at the end only if every
            // child can be frozen.
            d0.Freeze();
            _drawing.Children.Add(d0);
            // Nine-point polygon whose tip sits at the origin, the centre of d0. Its shaft runs
            // from x -7.9995 to -2.6665 between y -0.667 and 0.667, and its head widens to y
            // ±2.6665 at x -2.6665.
            var d1 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)210, (Byte)70, (Byte)40), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M -7.9995,-0.666626L -2.6665,-0.666626L -4.66638,-2.6665L -2.6665,-2.6665L 2.98023e-007,-1.90735e-006L -2.6665,2.6665L -4.66637,2.6665L -2.6665,0.666624L -7.9995,0.666624L -7.9995,-0.666626 Z"),
                };
            d1.Freeze();
            _drawing.Children.Add(d1);
            // d2 through d21 each get their brush from a separate SolidColorBrush call with RGB
            // 100,100,100 and have no pen. Each path is four cubic curves with control offsets of
            // 0.27614 from a 0.5 radius, which traces a disc of diameter 1; this one is centred at
            // (1,-7.5).
            var d2 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,-8C 1.27614,-8 1.5,-7.77615 1.5,-7.5C 1.5,-7.22386 1.27614,-7 1,-7C 0.723858,-7 0.5,-7.22386 0.5,-7.5C 0.5,-7.77615 0.723857,-8 1,-8 Z"),
                };
            d2.Freeze();
            _drawing.Children.Add(d2);
            // d2 to d7 form the column at x 1, centred at y -7.5, -4.5, -1.5, 1.5, 4.5 and 7.5, a
            // step of 3.
            var d3 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,-5C 1.27614,-5 1.5,-4.77614 1.5,-4.5C 1.5,-4.22385 1.27614,-4 1,-4C 0.723858,-4 0.5,-4.22385 0.5,-4.5C 0.5,-4.77614 0.723857,-5 1,-5 Z"),
                };
            d3.Freeze();
            _drawing.Children.Add(d3);
            var d4 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,-2C 1.27614,-2 1.5,-1.77614 1.5,-1.5C 1.5,-1.22386 1.27614,-0.999998 1,-0.999998C 0.723858,-0.999998 0.5,-1.22386 0.5,-1.5C 0.5,-1.77614 0.723857,-2 1,-2 Z"),
                };
            d4.Freeze();
            _drawing.Children.Add(d4);
            var d5 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,1C 1.27614,1 1.5,1.22386 1.5,1.5C 1.5,1.77615 1.27614,2 1,2C 0.723858,2 0.5,1.77615 0.5,1.5C 0.5,1.22386 0.723857,1 1,1 Z"),
                };
            d5.Freeze();
            _drawing.Children.Add(d5);
            var d6 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,4.00001C 1.27614,4.00001 1.5,4.22386 1.5,4.50001C 1.5,4.77615 1.27614,5.00001 1,5.00001C 0.723858,5.00001 0.5,4.77615 0.5,4.50001C 0.5,4.22386 0.723857,4.00001 1,4.00001 Z"),
                };
            d6.Freeze();
            _drawing.Children.Add(d6);
            var d7 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1,7C 1.27614,7 1.5,7.22386 1.5,7.5C 1.5,7.77615 1.27614,8 1,8C 0.723858,8 0.5,7.77615 0.5,7.5C 0.5,7.22386 0.723857,7 1,7 Z"),
                };
            d7.Freeze();
            _drawing.Children.Add(d7);
            // d8 to d12 form the column at x 3, centred at y -6.5, -3.25, 0, 3.25 and 6.5, a step
            // of 3.25.
            var d8 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3,-7C 3.27614,-7 3.5,-6.77614 3.5,-6.5C 3.5,-6.22386 3.27614,-6 3,-6C 2.72386,-6 2.5,-6.22386 2.5,-6.5C 2.5,-6.77614 2.72386,-7 3,-7 Z"),
                };
            d8.Freeze();
            _drawing.Children.Add(d8);
            var d9 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3,-3.75C 3.27614,-3.75 3.5,-3.52614 3.5,-3.25C 3.5,-2.97386 3.27614,-2.75 3,-2.75C 2.72386,-2.75 2.5,-2.97386 2.5,-3.25C 2.5,-3.52614 2.72386,-3.75 3,-3.75 Z"),
                };
            d9.Freeze();
            _drawing.Children.Add(d9);
            var d10 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3,-0.5C 3.27614,-0.5 3.5,-0.276144 3.5,0C 3.5,0.27614 3.27614,0.5 3,0.5C 2.72386,0.5 2.5,0.27614 2.5,0C 2.5,-0.276144 2.72386,-0.5 3,-0.5 Z"),
                };
            d10.Freeze();
            _drawing.Children.Add(d10);
            var d11 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3,2.75C 3.27614,2.75 3.5,2.97386 3.5,3.25C 3.5,3.52614 3.27614,3.75 3,3.75C 2.72386,3.75 2.5,3.52614 2.5,3.25C 2.5,2.97386 2.72386,2.75 3,2.75 Z"),
                };
            d11.Freeze();
            _drawing.Children.Add(d11);
            var d12 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3,6C 3.27614,6 3.5,6.22386 3.5,6.5C 3.5,6.77614 3.27614,7 3,7C 2.72386,7 2.5,6.77614 2.5,6.5C 2.5,6.22386 2.72386,6 3,6 Z"),
                };
            d12.Freeze();
            _drawing.Children.Add(d12);
            // d13 to d16 form the column at x 5, centred at y -5, -1.25, 1.25 and 5, so the gaps
            // are 3.75, 2.5 and 3.75.
            var d13 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 5,-5.5C 5.27614,-5.5 5.5,-5.27614 5.5,-5C 5.5,-4.72386 5.27614,-4.5 5,-4.5C 4.72386,-4.5 4.5,-4.72386 4.5,-5C 4.5,-5.27614 4.72386,-5.5 5,-5.5 Z"),
                };
            d13.Freeze();
            _drawing.Children.Add(d13);
            var d14 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 5,-1.75001C 5.27614,-1.75001 5.5,-1.52615 5.5,-1.25001C 5.5,-0.973864 5.27614,-0.750006 5,-0.750006C 4.72386,-0.750006 4.5,-0.973864 4.5,-1.25001C 4.5,-1.52615 4.72386,-1.75001 5,-1.75001 Z"),
                };
            d14.Freeze();
            _drawing.Children.Add(d14);
            var d15 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 5,0.75C 5.27614,0.75 5.5,0.973856 5.5,1.25C 5.5,1.52614 5.27614,1.75 5,1.75C 4.72386,1.75 4.5,1.52614 4.5,1.25C 4.5,0.973856 4.72386,0.75 5,0.75 Z"),
                };
            d15.Freeze();
            _drawing.Children.Add(d15);
            var d16 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 5,4.5C 5.27614,4.5 5.5,4.72386 5.5,5C 5.5,5.27614 5.27614,5.5 5,5.5C 4.72386,5.5 4.5,5.27614 4.5,5C 4.5,4.72386 4.72386,4.5 5,4.5 Z"),
                };
            d16.Freeze();
            _drawing.Children.Add(d16);
            // d17 to d19 form the outermost group: (7,-2.5), (7.5,0) and (7,2.5), with the middle
            // disc shifted 0.5 further right.
            var d17 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 7,-3C 7.27614,-3 7.5,-2.77614 7.5,-2.5C 7.5,-2.22386 7.27614,-2 7,-2C 6.72386,-2 6.5,-2.22386 6.5,-2.5C 6.5,-2.77614 6.72386,-3 7,-3 Z"),
                };
            d17.Freeze();
            _drawing.Children.Add(d17);
            var d18 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 7.5,-0.5C 7.77614,-0.5 8,-0.276144 8,0C 8,0.27614 7.77614,0.5 7.5,0.5C 7.22386,0.5 7,0.27614 7,0C 7,-0.276144 7.22386,-0.5 7.5,-0.5 Z"),
                };
            d18.Freeze();
            _drawing.Children.Add(d18);
            var d19 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 7,2C 7.27614,2 7.5,2.22386 7.5,2.5C 7.5,2.77614 7.27614,3 7,3C 6.72386,3 6.5,2.77614 6.5,2.5C 6.5,2.22386 6.72386,2 7,2 Z"),
                };
            d19.Freeze();
            _drawing.Children.Add(d19);
            // d20 and d21 sit at (-1.25,6) and (-1.25,-6), mirrored across the x axis and clear of
            // d1, whose vertical extent is only ±2.6665.
            var d20 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M -1.25,5.5C -0.973857,5.5 -0.75,5.72386 -0.75,6C -0.75,6.27614 -0.973858,6.5 -1.25,6.5C -1.52614,6.5 -1.75,6.27614 -1.75,6C -1.75,5.72386 -1.52614,5.5 -1.25,5.5 Z"),
                };
            d20.Freeze();
            _drawing.Children.Add(d20);
            var d21 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M -1.25,-6.5C -0.973857,-6.5 -0.75,-6.27614 -0.75,-6C -0.75,-5.72386 -0.973858,-5.5 -1.25,-5.5C -1.52614,-5.5 -1.75,-5.72386 -1.75,-6C -1.75,-6.27614 -1.52614,-6.5 -1.25,-6.5 Z"),
                };
            d21.Freeze();
            _drawing.Children.Add(d21);
            // This freeze must follow the last Add, because a frozen DrawingGroup's Children
            // cannot change; any Add after it would throw.
            _drawing.Freeze();
        }

        /// <summary>
        /// Fixed number for this template type; DrillingTemplate returns 128, so the two differ
        /// here.
        /// </summary>
        public override int Code => 129;

        /// <summary>
        /// Returns a new instance rather than a clone; there are no instance fields, and the
        /// drawing is shared and static, so the copy looks the same.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new DustTemplate();
        }

        /// <summary>
        /// Draws at the context's current origin with no transform of its own, so the caller sets
        /// the position and scale.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(_drawing);
        }

        /// <summary>
        /// The ordinal, case-sensitive string == test means only an exact match returns
        /// Dust.IdValue; every other name is answered by base.Value.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == AirComponentTypeProperty)
                return Dust.IdValue;
            return base.Value(propertyName);
        }
    }
}
