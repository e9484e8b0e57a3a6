/*
 * Draws the water-penetration marker from four brush-and-path entries passed to the inherited
 * CreateDrawingGroup. The result is wrapped in a static DrawingGroup that is frozen once and
 * replayed by every OnRender. Its own Scale of 1.65, its smaller perimeter and its offsets set it
 * apart from the other path-based markers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class WaterIntrusionLocation : EmergencyModelSource
    {
        private static readonly DrawingGroup _drawingGroup;

        static WaterIntrusionLocation()
        {
            _drawingGroup = new DrawingGroup();
            // The offsets of -7.3 and -11 differ from the -12, -12 that the circular markers pass;
            // the 0.87 factors match theirs.
            var dg = CreateDrawingGroup(new List<(SolidColorBrush, string)>
            {
                (Brushes.Blue, "M14.6667 7.33333C14.6667 11.3834 11.3834 14.6667 7.33333 14.6667C3.28325 14.6667 0 11.3834 0 7.33333C0 3.28325 3.28325 0 7.33333 0C11.3834 0 14.6667 3.28325 14.6667 7.33333Z"),
                (Brushes.Black, "M14.6667 7.33333C14.6667 11.3834 11.3834 14.6667 7.33333 14.6667C3.28325 14.6667 0 11.3834 0 7.33333C0 3.28325 3.28325 0 7.33333 0C11.3834 0 14.6667 3.28325 14.6667 7.33333ZM0.733744 7.33333C0.733744 10.9782 3.68848 13.9329 7.33333 13.9329C10.9782 13.9329 13.9329 10.9782 13.9329 7.33333C13.9329 3.68848 10.9782 0.733744 7.33333 0.733744C3.68848 0.733744 0.733744 3.68848 0.733744 7.33333Z"),
                (Brushes.Black, "M7.33331 22L1.83331 16.5H12.8333L7.33331 22ZM7.33331 20.9531L3.68239 17.2333H10.9842L7.33331 20.9531Z"),
                (Brushes.Black, "M6.96663 21.2665V14.2998H7.69996V21.2665H6.96663Z")
            }, -7.3, -11, 0.87, 0.87);
            _drawingGroup.Children.Add(dg);
            // Freeze after the Add; the group accepts no children afterwards.
            _drawingGroup.Freeze();
        }

        /// <summary>
        /// Falls between the base 1.512 and the 3.024 of the doubled markers.
        /// </summary>
        public override double Scale => 1.65;

        public override IRibItemTemplate Copy()
        {
            return new WaterIntrusionLocation();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_WATER_PENETRATION_SITE;

        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Water penetration site": "Место проникновения воды в выработку";

        public override Rect Perimeter()
        {
            // A 13 by 13 box spanning x from -6.5 to 6.5 and y from -4.5 to 8.5, shifted down like
            // the 15 by 15 boxes.
            return new Rect(-6.5, -4.5, 13, 13);
        }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
