/*
 * Draws the soufflary gas-emission marker from three brush-and-path entries, which the inherited
 * CreateDrawingGroup turns into one drawing. The result is wrapped in a static DrawingGroup,
 * frozen in the static constructor and replayed by OnRender, so all instances share one immutable
 * drawing. GOST is true, and Perimeter uses the same off-centre 15 by 15 box as the other
 * path-based markers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class SoufflaryGasDischarge : EmergencyModelSource
    {
        /// <summary>
        /// Type-wide and frozen; instances never modify it.
        /// </summary>
        private static readonly DrawingGroup _drawingGroup;

        static SoufflaryGasDischarge()
        {
            _drawingGroup = new DrawingGroup();
            // The white first entry and the black last entry are the same strings
            // SuddenGasDischarge uses, with the same offsets and factors; that class adds a second
            // red entry.
            var dg = CreateDrawingGroup(new List<(SolidColorBrush, string)>
            {
                (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                (Brushes.Red, "M22.2 13.2003H1.80002V10.8003H22.2V13.2003Z"),
                (Brushes.Black, "M22.3385 18.0959C23.3942 16.3094 24 14.2254 24 12C24 9.4825 23.2248 7.14607 21.9 5.2164L21.8699 5.17275L20.1378 6.90484C21.0643 8.38146 21.6 10.1282 21.6 12C21.6 13.5572 21.2292 15.0279 20.5711 16.3285L22.3385 18.0959ZM18.0959 22.3385L16.3285 20.5711C15.0279 21.2292 13.5572 21.6 12 21.6C10.1282 21.6 8.38146 21.0643 6.90484 20.1378L5.17275 21.8699C7.11079 23.213 9.46349 24 12 24C14.2254 24 16.3094 23.3942 18.0959 22.3385ZM7.67152 3.42888C8.9721 2.77078 10.4428 2.4 12 2.4C13.2348 2.4 14.4152 2.63315 15.4995 3.05782L17.3177 1.23962L17.3008 1.23126C15.7023 0.442909 13.9029 0 12 0C9.77457 0 7.69064 0.605788 5.9041 1.66146L7.67152 3.42888ZM1.66146 5.9041L3.42888 7.67152C2.77078 8.9721 2.4 10.4428 2.4 12C2.4 13.2348 2.63315 14.4152 3.05782 15.4995L1.23962 17.3177C0.446042 15.715 0 13.9096 0 12C0 9.77457 0.605788 7.69064 1.66146 5.9041Z")
            }, -12, -12, 0.87, 0.87);
            _drawingGroup.Children.Add(dg);
            // Must follow the Add, because a frozen group rejects new children.
            _drawingGroup.Freeze();
        }
        
        public override IRibItemTemplate Copy()
        {
            return new SoufflaryGasDischarge();
        }

        public override int Code => (int)EmergencyCode.EMERGENCY_SOUFFLARY_GAS_EMISSION_PLACE;

        public override bool GOST => true;

        public override Rect Perimeter()
        {
            // Spans x from -7.5 to 7.5 and y from -5.5 to 9.5.
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Suflyarny gas emission site": "Место суфлярного выделения газа";
        
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // Replays the frozen group, so nothing is allocated per call.
            ctx.DrawDrawing(_drawingGroup);
        }
    }
}
