/*
 * Defines a GOST-flagged emergency template with code 174 that every instance draws from one
 * shared, prebuilt picture. The static constructor builds that picture once from four filled path
 * layers and freezes it. OnRender only replays it, so rendering does no geometry work.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class Explosion : EmergencyModelSource {
        private static readonly DrawingGroup _drawingGroup;

        static Explosion() {
            _drawingGroup = new DrawingGroup();
            DrawingGroup group = CreateDrawingGroup(
                new List<(SolidColorBrush, String)>() {
                    (Brushes.White, @"M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                    (Brushes.Black, @"M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
                    (Brushes.Red, @"M22.8 12C22.8 13.4183 22.5207 14.8227 21.9779 16.133C21.4351 17.4433 20.6396 18.6339 19.6368 19.6368C18.6339 20.6396 17.4433 21.4351 16.133 21.9779C14.8227 22.5207 13.4183 22.8 12 22.8V12H22.8Z"),
                    (Brushes.Red, @"M1.2 12C1.2 10.5817 1.47935 9.17733 2.0221 7.86702C2.56485 6.5567 3.36037 5.36612 4.36325 4.36325C5.36612 3.36037 6.5567 2.56485 7.86702 2.0221C9.17734 1.47935 10.5817 1.2 12 1.2L12 12L1.2 12Z")
                },
                -12, -12, 0.87, 0.87
                );
            _drawingGroup.Children.Add(group);
            // Freezing makes the static group read-only and usable from any thread, which a
            // drawing shared by all instances needs; no children can be added after this point.
            _drawingGroup.Freeze();
        }
        /// <summary>
        /// Returns a fresh instance, which holds no picture of its own because the drawing is
        /// static.
        /// </summary>
        public override IRibItemTemplate Copy() {
            return new Explosion();
        }

        public override Int32 Code => 174;
        public override Boolean GOST => true;

        /// <summary>
        /// Rect takes x, y, width and height, so the hit area spans x −7.5 to 7.5 and y −5.5 to 9.5
        /// around the origin.
        /// </summary>
        public override Rect Perimeter() {
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override String OriginalDisplayName => IoC.LanguageIsEnglish ? "Explosion site" : "Место взрыва";

        public override void OnRender(DrawingContext ctx) {
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
