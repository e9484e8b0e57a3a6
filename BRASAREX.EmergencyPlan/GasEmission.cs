/*
 * Draws the gas-emission marker as a white, black-outlined circle of radius 10 at the origin, with
 * coloured path shapes laid over it. The static constructor adds the circle first and the
 * CreateDrawingGroup result second, so the circle sits beneath the paths. It then freezes the
 * whole group once, and OnRender only replays it. Scale is overridden to 3.024, twice the base
 * 1.512, and Perimeter is narrowed like the other path-based markers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class GasEmission : EmergencyModelSource
    {
        private static readonly DrawingGroup _drawingGroup;

        public override double Scale => 3.024;

        static GasEmission()
        {
            _drawingGroup = new DrawingGroup();
            // The parent group can only freeze if its children can, so this drawing is frozen on
            // its own before it is added.
            var whiteCircle = new GeometryDrawing
            {
                Brush = Brushes.White,
                Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5),

                Geometry = new EllipseGeometry
                {
                    Center = new Point(0, 0),
                    RadiusX = 10,
                    RadiusY = 10
                }
            };
            whiteCircle.Freeze();
            // Added before the paths so it is drawn first, as a background.
            _drawingGroup.Children.Add(whiteCircle);
            
            // Unlike the other circular markers, this call passes offsets of -16 and -15 instead
            // of -12 and -12. Hex colours are turned into brushes entry by entry through
            // CommonUtils.
            var dg = CreateDrawingGroup(new List<(SolidColorBrush, string)>
            {
                (Brushes.White, "M16 24C18.2091 24 20 22.2091 20 20C20 17.7909 18.2091 16 16 16C13.7909 16 12 17.7909 12 20C12 22.2091 13.7909 24 16 24Z"),
                (CommonUtils.HexColorToSolidColorBrush("#586264"), "M18 23.4641C18.7626 23.0238 19.3585 22.3442 19.6955 21.5307C20.0325 20.7172 20.0916 19.8153 19.8637 18.9647C19.6358 18.1142 19.1336 17.3626 18.435 16.8266C17.7365 16.2905 16.8805 16 16 16C15.1194 16 14.2635 16.2905 13.5649 16.8266C12.8664 17.3626 12.3642 18.1142 12.1363 18.9647C11.9084 19.8153 11.9675 20.7172 12.3045 21.5307C12.6414 22.3442 13.2374 23.0238 14 23.4641L16 20L18 23.4641Z"),
                (CommonUtils.HexColorToSolidColorBrush("#F0C87D"), "M16 23C17.6569 23 19 21.6569 19 20C19 18.3431 17.6569 17 16 17C14.3431 17 13 18.3431 13 20C13 21.6569 14.3431 23 16 23Z"),
                (CommonUtils.HexColorToSolidColorBrush("#586264"), "M17.5529 18.7956C18.959 18.4188 20.1801 17.5437 20.9888 16.3334C21.7975 15.1231 22.1387 13.66 21.9487 12.2168C21.7587 10.7736 21.0505 9.44874 19.9561 8.48896C18.8617 7.52918 17.4557 7 16 7C14.5444 7 13.1384 7.52918 12.0439 8.48896C10.9495 9.44874 10.2413 10.7736 10.0513 12.2168C9.86134 13.66 10.2025 15.1231 11.0112 16.3334C11.8199 17.5437 13.041 18.4188 14.4471 18.7956L16 13L17.5529 18.7956Z"),
                (CommonUtils.HexColorToSolidColorBrush("#F0C87D"), "M16 18C18.7614 18 21 15.7614 21 13C21 10.2386 18.7614 8 16 8C13.2386 8 11 10.2386 11 13C11 15.7614 13.2386 18 16 18Z")
            }, -16, -15, 0.87, 0.87);
            _drawingGroup.Children.Add(dg);
            // Freeze comes last, because nothing can be added to the group afterwards.
            _drawingGroup.Freeze();
        }

        public override IRibItemTemplate Copy()
        {
            return new GasEmission();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_GAS_EMISSION_PLACE;
        
        public override bool GOST => true;
        
        public override Rect Perimeter()
        {
            // Spans x from -7.5 to 7.5 and y from -5.5 to 9.5.
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "The place of gas emission": "Место газовыделения";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // One draw call replays the shared frozen group.
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
