/*
 * Defines a rib-item template whose symbol is replayed from a frozen, shared DrawingGroup. The
 * group is built once from three filled path layers: white, then black, then red on top. It is
 * visible and created in the general rib item display mode, not the pipes or coal fire protection
 * modes used by the other templates here. It leaves property handling to the base class, and its
 * palette icon is made by rendering the symbol.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;
using static BRASAREX.PipeProperties.RibProperties;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.FireProtection
{
    internal class PhoneInstallationLocation : RibItemTemplateBase
    {
        /// <summary>
        /// Shared by all instances; it is filled and frozen once, when the type is initialised.
        /// </summary>
        private static System.Windows.Media.DrawingGroup _drawingGroup;

        static PhoneInstallationLocation()
        {

            _drawingGroup = new System.Windows.Media.DrawingGroup();

            // Layers are painted in list order, so red ends up on top. xBase and yBase are both
            // -12 here, and both origen values are 0.87.
            var dg = CreateDrawingGroup(new System.Collections.Generic.List<(SolidColorBrush brush, string data)>
            {
                (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
                (Brushes.Red, "M11.2208 18.0001V7.39351H7.25867V5.97437H16.7907V7.39351H12.8122V18.0001H11.2208Z")

            }, xBase: -12, yBase: -12, origenX: 0.87, origenY: 0.87);
            _drawingGroup.Children.Add(dg);

            // Freezing makes the group read-only, so every instance can replay the same drawing.
            _drawingGroup.Freeze();
        }

        public override double Scale => 1.512;

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws before anything is drawn.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawDrawing(_drawingGroup);

        }

        /// <summary>
        /// Visibility requires both the general rib item display mode and the base class's own
        /// check.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayGeneralRibItemMode.ModeId) && base.IsVisible;

        public override IRibItemTemplate Copy()
        {
            return new PhoneInstallationLocation();
        }

        public override int Code => 4;
        public override bool GOST => true;

        public override Rect Perimeter()
        {
            // The bounds are 15 by 15, running from x = -7.5 to 7.5 and from y = -5.5 to 9.5.
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Telephone" : "Место установки телефона";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayGeneralRibItemMode.ModeId;

        public override System.Windows.Media.ImageSource IconSource
        {
            get
            {
                // The icon is produced from the rendered symbol rather than from an image file.
                return CreateIconFromRendering();
            }
        }
    }
}
