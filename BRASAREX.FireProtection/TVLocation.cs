/*
 * Defines a rib-item template whose symbol is replayed from a frozen, shared DrawingGroup. The
 * group is built once from three filled path layers, white, black and then red on top. Its red
 * layer uses the same path data as the red layer of the telephone template. The item is visible
 * and created only in the coal fire protection display mode, and its icon is rendered from the
 * symbol.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    // Пункт телевидения, отобразить установку
    internal class TVLocation : RibItemTemplateBase
    {
        private static System.Windows.Media.DrawingGroup _drawingGroup;

        static TVLocation()
        {
            _drawingGroup = new System.Windows.Media.DrawingGroup();

            // Layers are painted in list order. The xBase, yBase and origen values are the same as
            // those of the telephone template.
            var dg = CreateDrawingGroup(new System.Collections.Generic.List<(SolidColorBrush brush, string data)>
            {
                (Brushes.White, "M0 0H24V24H0V0Z"),
                (Brushes.Black, "M22.8 1.2H1.2V22.8H22.8V1.2ZM0 0V24H24V0H0Z"),
                (Brushes.Red, "M11.2208 18.0001V7.39351H7.25867V5.97437H16.7907V7.39351H12.8122V18.0001H11.2208Z")

            }, xBase: -12, yBase: -12, origenX: 0.87, origenY: 0.87);
            _drawingGroup.Children.Add(dg);

            // Frozen after its only child is added, so the shared drawing cannot change
            // afterwards.
            _drawingGroup.Freeze();
        }


        public override double Scale => 1.512;

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws before anything is drawn.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawDrawing(_drawingGroup);

        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override IRibItemTemplate Copy()
        {
            return new TVLocation();
        }

        public override Rect Perimeter()
        {
            // The bounds are 22 by 22, running from x = -11 to 11 and from y = -12 to 10.
            return new Rect(-11, -12, 22, 22);
        }

        public override int Code => 121;

        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Television post" : "Пункт телевидения";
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
