/*
 * Defines the GOST-flagged fire-site template with code 160. It is drawn from one static picture
 * of two filled paths, white then red. The static constructor builds and freezes that picture
 * once, and OnRender replays it for every instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class FireSource : EmergencyModelSource {
        private static readonly DrawingGroup _drawingGroup;

        static FireSource() {
            _drawingGroup = new DrawingGroup();
            DrawingGroup group = CreateDrawingGroup(
                new List<(SolidColorBrush, String)>() {
                    (Brushes.White, @"M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                    (Brushes.Red, @"M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z")
                },
                -12, -12, 0.87, 0.87
                );

            _drawingGroup.Children.Add(group);
            // Freezing lets all instances share the group read-only.
            _drawingGroup.Freeze();
        }

        /// <summary>
        /// Returns a new instance, which carries no picture of its own because the drawing is
        /// static.
        /// </summary>
        public override IRibItemTemplate Copy() {
            return new FireSource();
        }

        public override Int32 Code => 160;

        public override Boolean GOST => true;

        /// <summary>
        /// The hit area spans x −7.5 to 7.5 and y −5.5 to 9.5.
        /// </summary>
        public override Rect Perimeter() {
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override String OriginalDisplayName => IoC.LanguageIsEnglish ? "Fire site" : "Очаг пожара";

        public override void OnRender(DrawingContext ctx) {
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
