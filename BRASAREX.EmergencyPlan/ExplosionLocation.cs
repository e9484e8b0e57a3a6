/*
 * Defines the emergency template with code 213, drawn at scale 3.024 as a white circle with a
 * black outline and a nine-path emblem on top. The static constructor puts both into one frozen
 * DrawingGroup that every instance shares, and OnRender only replays it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class ExplosionLocation : EmergencyModelSource {
        private static readonly DrawingGroup _drawingGroup;
        public override Double Scale => 3.024;

        static ExplosionLocation() {
            _drawingGroup = new DrawingGroup();

            GeometryDrawing circle = new GeometryDrawing() {
                Brush = Brushes.White,
                Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5),
                Geometry = new EllipseGeometry() {
                    Center = new Point(0, 0),
                    RadiusX = 10,
                    RadiusY = 10
                }
            };
            // The circle is frozen before it joins the group. It is added first, so the emblem
            // paths added after it paint over it.
            circle.Freeze();
            _drawingGroup.Children.Add(circle);
            // BrushConverter parses each hex string into a new brush. A string it cannot parse
            // throws inside the static constructor, which surfaces as a
            // TypeInitializationException and leaves the type unusable.
            DrawingGroup explosion = CreateDrawingGroup(
                new List<(SolidColorBrush, String)>() {
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#F0C87D"), @"M6 23L12 23L12 29L6 23Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#F0C87D"), @"M21 17V23H15L21 17Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#D24628"), @"M18 23V29H12L18 23Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#576264"), @"M9 16V20H5L9 16Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#576264"), @"M27 17V21H23L27 17Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#576264"), @"M19 17L15 17L15 13L19 17Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#F0C87D"), @"M18.0209 29.0209L18.0209 23.0209L24.0209 23.0209L18.0209 29.0209Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#F0C87D"), @"M18.0172 23.0172L12.0172 23.0172L12.0172 17.0172L18.0172 23.0172Z") ,
                    ((SolidColorBrush)new BrushConverter().ConvertFrom("#F0C87D"), @"M12.0096 29.0096L12.0096 23.0096L18.0096 23.0096L12.0096 29.0096Z")
                }
                , -16.3, -21.5, 0.75, 0.75);
            _drawingGroup.Children.Add(explosion);
            // Once frozen, the group cannot change, so every instance and thread can draw the same
            // object.
            _drawingGroup.Freeze();
        }

        public override void OnRender(DrawingContext ctx) {
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            ctx.DrawDrawing(_drawingGroup);
        }

        public override IRibItemTemplate Copy() {
            return new ExplosionLocation();
        }

        public override Int32 Code => 213;
        public override String OriginalDisplayName => IoC.LanguageIsEnglish ? "Explosion location" : "Место взрыва";

        /// <summary>
        /// Uses the same 15×15 hit rectangle as the other markers, spanning x −7.5 to 7.5 and y
        /// −5.5 to 9.5.
        /// </summary>
        public override Rect Perimeter() {
            return new Rect(-7.5, -5.5, 15, 15);
        }
    }
}
