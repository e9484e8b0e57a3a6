/*
 * Supplies a fixed vector icon for one air-component template type and reports that type as
 * Drilling.IdValue. A static constructor builds one DrawingGroup per type, freezing each child and
 * then the group. OnRender on any instance paints that shared group. Value answers only the
 * component-type property and passes every other name to the base class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DrillingTemplate : AirComponentTemplate
    {
        /// <summary>
        /// Assigned once by the static constructor and frozen there, so it stays read-only and one
        /// copy serves every instance; any later attempt to modify it or its children throws.
        /// </summary>
        private static readonly DrawingGroup _drawing;

        /// <summary>
        /// Runs once, before the type is first used. Children are painted in the order they are
        /// added, each over the ones before, so d0 must stay first to lie beneath the rest and d15
        /// last to lie on top of whatever it overlaps.
        /// </summary>
        static DrillingTemplate()
        {
            _drawing = new DrawingGroup();
            // The path runs from -10 to 10 on both axes around the origin, so the icon is centred
            // at (0,0); half of the 0.5 pen lies outside the edge, so the icon reaches about 10.25
            // from the centre.
            var d0 = new GeometryDrawing
                {
                    Brush = Brushes.White,
                    Pen = IoC.RenderCache.Pen((Brush)Brushes.Black, (Double)0.5),
                    Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z"),
                };
            // Freeze makes the drawing read-only; the group can be frozen at the end only if every
            // child it holds can be frozen too.
            d0.Freeze();
            _drawing.Children.Add(d0);
            // Without the F1 prefix, this path uses the default EvenOdd fill rule, while every
            // other shape here selects Nonzero, so changing the prefix can change which
            // overlapping areas are filled.
            var d1 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)100, (Byte)100, (Byte)100), (Double)1.0),
                    Geometry = Geometry.Parse("M 5.53323,-6.09619L 5.53323,-6.09619C 5.7285,-5.90092 5.7285,-5.58434 5.53324,-5.38908L 0.583488,-0.439337C 0.388225,-0.244072 0.0716438,-0.244072 -0.123618,-0.439337L -0.123618,-0.439337C -0.318881,-0.634598 -0.318882,-0.951178 -0.123618,-1.14644L 4.82613,-6.09619C 5.02139,-6.29145 5.33797,-6.29145 5.53323,-6.09619 Z"),
                };
            d1.Freeze();
            _drawing.Children.Add(d1);
            // The distinct outlines from here to d10 share the RGB 180,180,180 fill, and their
            // start points step by 0.7071 in x and y along a diagonal: d2 starts at
            // (3.23514,-4.5052), d3 at (2.52804,-3.7981), d4 at (1.82093,-3.09099), and d10 at
            // (-0.300391,-0.969671).
            var d2 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 3.23514,-4.5052L 3.5887,-4.85876L 5.00291,-4.85876L 4.64936,-4.5052L 3.23514,-4.5052 Z"),
                };
            d2.Freeze();
            _drawing.Children.Add(d2);
            var d3 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 2.52804,-3.7981L 2.88159,-4.15165L 4.29581,-4.15165L 3.94225,-3.7981L 2.52804,-3.7981 Z"),
                };
            d3.Freeze();
            _drawing.Children.Add(d3);
            var d4 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1.82093,-3.09099L 2.17449,-3.44455L 3.5887,-3.44455L 3.23515,-3.09099L 1.82093,-3.09099 Z"),
                };
            d4.Freeze();
            _drawing.Children.Add(d4);
            var d5 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 2.52804,-3.7981L 2.88159,-4.15165L 4.29581,-4.15165L 3.94225,-3.7981L 2.52804,-3.7981 Z"),
                };
            d5.Freeze();
            _drawing.Children.Add(d5);
            var d6 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1.82093,-3.09099L 2.17449,-3.44455L 3.5887,-3.44455L 3.23515,-3.09099L 1.82093,-3.09099 Z"),
                };
            d6.Freeze();
            _drawing.Children.Add(d6);
            var d7 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1.82093,-3.09099L 2.17449,-3.44455L 3.5887,-3.44455L 3.23515,-3.09099L 1.82093,-3.09099 Z"),
                };
            d7.Freeze();
            _drawing.Children.Add(d7);
            var d8 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 1.11382,-2.38388L 1.46738,-2.73744L 2.88159,-2.73744L 2.52804,-2.38388L 1.11382,-2.38388 Z"),
                };
            d8.Freeze();
            _drawing.Children.Add(d8);
            var d9 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 0.406717,-1.67678L 0.76027,-2.03033L 2.17448,-2.03033L 1.82093,-1.67678L 0.406717,-1.67678 Z"),
                };
            d9.Freeze();
            _drawing.Children.Add(d9);
            var d10 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M -0.300391,-0.969671L 0.0531628,-1.32323L 1.46738,-1.32323L 1.11382,-0.969671L -0.300391,-0.969671 Z"),
                };
            d10.Freeze();
            _drawing.Children.Add(d10);
            // Reuses d1's curve points near (5.53,-6.10), so its edge lies on d1's rounded end
            // rather than on a straight line.
            var d11 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 4.64936,-5.91941L 4.82613,-6.09619C 5.0214,-6.29145 5.33798,-6.29145 5.53324,-6.09619C 5.58512,-6.04432 5.62321,-5.98387 5.64753,-5.91941L 4.64936,-5.91941 Z"),
                };
            d11.Freeze();
            _drawing.Children.Add(d11);
            var d12 = new GeometryDrawing
                {
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)180, (Byte)180, (Byte)180), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 5.54886,-5.40471L 5.37209,-5.22793L 3.95787,-5.22793L 4.31142,-5.58148L 5.66315,-5.58148C 5.63884,-5.51702 5.60074,-5.45658 5.54886,-5.40471 Z"),
                };
            d12.Freeze();
            _drawing.Children.Add(d12);
            // Solid black with no pen: a bar 1 wide and 4 tall, from x -3.659 to -2.659 and y
            // 3.096 to 7.096, with corners rounded at radius 0.25.
            var d13 = new GeometryDrawing
                {
                    Brush = Brushes.Black,
                    Geometry = Geometry.Parse("F1 M -2.65914,3.3462L -2.65914,6.8462C -2.65914,6.98427 -2.77107,7.0962 -2.90914,7.0962L -3.40914,7.0962C -3.54721,7.0962 -3.65914,6.98427 -3.65914,6.8462L -3.65914,3.3462C -3.65914,3.20813 -3.54721,3.0962 -3.40914,3.0962L -2.90914,3.0962C -2.77107,3.0962 -2.65914,3.20813 -2.65914,3.3462 Z"),
                };
            d13.Freeze();
            _drawing.Children.Add(d13);
            // A bar 4 wide and 1 tall, from x -7.659 to -3.659 and y 2.096 to 3.096; its right end
            // meets d13's left side near x -3.659.
            var d14 = new GeometryDrawing
                {
                    Brush = Brushes.Black,
                    Geometry = Geometry.Parse("F1 M -7.40915,2.0962L -3.90915,2.0962C -3.77108,2.0962 -3.65915,2.20813 -3.65915,2.3462L -3.65915,2.84621C -3.65915,2.98428 -3.77108,3.09621 -3.90915,3.09621L -7.40915,3.09621C -7.54722,3.09621 -7.65915,2.98428 -7.65915,2.84621L -7.65915,2.3462C -7.65915,2.20813 -7.54722,2.0962 -7.40915,2.0962 Z"),
                };
            d14.Freeze();
            _drawing.Children.Add(d14);
            // This is the only shape after d0 with a pen, here 0.1 wide around an RGB 218,165,32
            // fill. Because it is added last, it paints over any earlier shape it overlaps.
            var d15 = new GeometryDrawing
                {
                    Pen = IoC.RenderCache.Pen((Brush)Brushes.Black, (Double)0.1),
                    Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb((Byte)218, (Byte)165, (Byte)32), (Double)1.0),
                    Geometry = Geometry.Parse("F1 M 0.0531608,-2.38388L 1.82093,-0.616114C 1.91856,-0.518484 1.91856,-0.360191 1.82093,-0.26256L -3.48237,5.04074C -3.58,5.13837 -3.73829,5.13837 -3.83593,5.04074L -5.60369,3.27297C -5.70132,3.17534 -5.70132,3.01705 -5.60369,2.91942L -0.300392,-2.38388C -0.20276,-2.48151 -0.0444703,-2.48151 0.0531608,-2.38388 Z"),
                };
            d15.Freeze();
            _drawing.Children.Add(d15);
            // This freeze must come after the last Add, because the Children of a frozen
            // DrawingGroup cannot change; an Add placed after this line would throw.
            _drawing.Freeze();
        }

        /// <summary>
        /// Fixed number for this template type; DustTemplate returns 129, so the two types can be
        /// told apart by it.
        /// </summary>
        public override int Code => 128;

        /// <summary>
        /// Builds a new instance instead of cloning state; the class has no instance fields and the
        /// drawing is static, so the copy renders the same as the original.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new DrillingTemplate();
        }

        /// <summary>
        /// Draws at the context's current origin and pushes no transform, so the caller decides
        /// where the icon appears and how large, about 20.5 units across.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(_drawing);
        }

        /// <summary>
        /// The string == test is ordinal and case-sensitive, so only an exact match returns
        /// Drilling.IdValue; any other name, including one that differs only in case, goes to
        /// base.Value.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == AirComponentTypeProperty)
                return Drilling.IdValue;
            return base.Value(propertyName);
        }
    }
}
