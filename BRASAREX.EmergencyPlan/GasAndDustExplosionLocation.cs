/*
 * Draws the gas-and-dust explosion marker from a fixed list of brush and path-data pairs. The
 * static constructor hands the list to the inherited CreateDrawingGroup and wraps the result in
 * one frozen DrawingGroup. Every OnRender call draws that shared group, so instances hold no
 * drawing state of their own. GOST is true, and Perimeter is narrowed from the base's 30 by 30
 * box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class GasAndDustExplosionLocation : EmergencyModelSource
    {
        /// <summary>
        /// Built once per type and frozen, so all instances and copies share it read-only.
        /// </summary>
        private static readonly DrawingGroup _drawingGroup;

        static GasAndDustExplosionLocation()
        {
            _drawingGroup = new DrawingGroup();
            // Each tuple pairs a fill brush with path markup. The four trailing numbers go to
            // CreateDrawingGroup unchanged and are the same ones SoufflaryGasDischarge and
            // SuddenGasDischarge pass.
            var dg = CreateDrawingGroup(new List<(SolidColorBrush, string)>
            {
                (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
                (Brushes.Red, "M22.8 12C22.8 13.4183 22.5207 14.8227 21.9779 16.133C21.4351 17.4433 20.6396 18.6339 19.6368 19.6368C18.6339 20.6396 17.4433 21.4351 16.133 21.9779C14.8227 22.5207 13.4183 22.8 12 22.8V12H22.8Z"),
                (Brushes.Red, "M1.2 12C1.2 10.5817 1.47935 9.17733 2.0221 7.86702C2.56485 6.5567 3.36037 5.36612 4.36325 4.36325C5.36612 3.36037 6.5567 2.56485 7.86702 2.0221C9.17734 1.47935 10.5817 1.2 12 1.2L12 12L1.2 12Z")
            }, -12, -12, 0.87, 0.87);
            _drawingGroup.Children.Add(dg);
            // After Freeze, adding children or changing brushes throws, so every part must be
            // added before this line.
            _drawingGroup.Freeze();
        }

        public override IRibItemTemplate Copy()
        {
            return new GasAndDustExplosionLocation();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_EXPLOSION_OF_GAS_AND_DUST_SITE;
        
        public override bool GOST => true;
        
        public override Rect Perimeter()
        {
            // Spans x from -7.5 to 7.5 and y from -5.5 to 9.5, so the box is not centred
            // vertically on the origin.
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Explosion of gas and dust site": "Место взрыва газа и пыли";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // The group is static and frozen, so nothing is rebuilt per frame.
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
