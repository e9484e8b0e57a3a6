/*
 * Defines a rib-item template whose symbol is replayed from a frozen, shared DrawingGroup. That
 * group is built once from four filled path layers: a white layer, two red shapes, and a black
 * layer drawn last. The item is visible and created only in the coal fire protection display mode,
 * and its icon comes from its own rendering. Unlike the road-train template, it does not override
 * HasPropertyEnabled, so property handling stays with the base class.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    // Место стоянки противопожарного поезда, отобразить установку
    internal class FireFightingTrain : RibItemTemplateBase
    {
        private static System.Windows.Media.DrawingGroup _drawingGroup;

        static FireFightingTrain()
        {
            _drawingGroup = new System.Windows.Media.DrawingGroup();

            // List order sets the stacking. The black layer comes last, so it paints over the red
            // shapes wherever they overlap.
            var dg = CreateDrawingGroup(new System.Collections.Generic.List<(SolidColorBrush brush, string data)>
            {
                (Brushes.White, "M0 0H24V16H0V0Z"),
                (Brushes.Red, "M11.6 15.5999V0.399902H12.4V15.5999H11.6Z"),
                (Brushes.Red, "M23.6 8.3999L0.800049 8.3999L0.800049 7.5999L23.6 7.5999V8.3999Z"),
                (Brushes.Black, "M23.2 0.8H0.8V15.2H23.2V0.8ZM0 0V16H24V0H0Z")

            }, xBase: -12, yBase: -8, origenX: 0.87, origenY: 0.87);
            _drawingGroup.Children.Add(dg);

            _drawingGroup.Freeze();
        }
        public override double Scale => 1.512;

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws before anything is drawn.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawDrawing(_drawingGroup);

        }

        public override IRibItemTemplate Copy()
        {
            return new FireFightingTrain();
        }

        /// <summary>
        /// The numeric code for this template type; each template in this folder returns a
        /// different value.
        /// </summary>
        public override int Code => 117;
        public override bool GOST => true;

        public override Rect Perimeter()
        {
            // The bounds run from x = -7.5 to 7.5 and from y = -8.5 to 6.5, matching the
            // road-train template.
            return new Rect(-7.5, -8.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Firefighting train" : "Место стоянки противопожарного поезда";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        public override System.Windows.Media.ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }
    }
}
