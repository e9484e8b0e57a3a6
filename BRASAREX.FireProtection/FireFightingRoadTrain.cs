/*
 * Defines a rib-item template whose symbol is a set of filled path layers: white, then black, then
 * two red shapes on top. The static constructor passes the brush and path pairs to
 * CreateDrawingGroup, adds the result to one shared DrawingGroup and freezes it, so OnRender only
 * replays that drawing. The item is visible and created only in the coal fire protection display
 * mode. It offers alignment along a segment unless disabled, and its palette icon is produced by
 * rendering the symbol.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    // Место стоянки противопожарной автомашины, автопоезда, отобразить установку
    internal class FireFightingRoadTrain : RibItemTemplateBase
    {
        /// <summary>
        /// Shared by all instances; it is built and frozen once, when the type is initialised.
        /// </summary>
        private static System.Windows.Media.DrawingGroup _drawingGroup;

        static FireFightingRoadTrain()
        {
            _drawingGroup = new System.Windows.Media.DrawingGroup();

            // Layers are listed back to front, so each later brush paints over the earlier ones.
            // xBase is -12, yBase is -8, and both origenX and origenY are 0.87.
            var dg = CreateDrawingGroup(new System.Collections.Generic.List<(SolidColorBrush brush, string data)>
            {
                (Brushes.White, "M0 0H24V16H0V0Z"),
                (Brushes.Black, "M23.2 0.8H0.8V15.2H23.2V0.8ZM0 0V16H24V0H0Z"),
                (Brushes.Red, "M4.18515 3.98291H10.4906V12.0001H9.42421V4.929H5.24609V12.0001H4.18515V3.98291Z"),
                (Brushes.Red, "M12.1914 12.0001V3.98291H13.7883L15.6859 9.65947C15.8609 10.1881 15.9885 10.5837 16.0687 10.8462C16.1599 10.5545 16.3021 10.1261 16.4953 9.56103L18.4148 3.98291H19.8422V12.0001H18.8195V5.28994L16.4898 12.0001H15.5328L13.2141 5.1751V12.0001H12.1914Z")

            }, xBase: -12, yBase: -8, origenX: 0.87, origenY: 0.87);
            // The built group becomes the only child of the outer group, which is then frozen so
            // it cannot change afterwards.
            _drawingGroup.Children.Add(dg);

            _drawingGroup.Freeze();
        }
        public override double Scale => 1.512;

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled) return false;

            // A disabled item enables no property; otherwise alignment along a segment is added to
            // the base set.
            return (propertyName == IsAlignedAlongSegmentProperty) || base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws at once instead of failing inside the draw call.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawDrawing(_drawingGroup);

        }

        public override IRibItemTemplate Copy()
        {
            return new FireFightingRoadTrain();
        }

        public override int Code => 111;
        public override bool GOST => true;

        public override Rect Perimeter()
        {
            // The bounds are 15 by 15, from x = -7.5 to 7.5 and from y = -8.5 to 6.5.
            return new Rect(-7.5, -8.5, 15, 15);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Fire engine" : "Место стоянки противопожарной автомашины, автопоезда";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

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
