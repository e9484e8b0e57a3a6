/*
 * Rib item template for a heater, drawn as a white box divided by vertical lines. It is visible
 * only while the scene has DisplayHeatersMode enabled, and it is created under that same mode. Its
 * half-height comes from the rib thickness plus a margin, or a fixed size when rib properties are
 * not checked or no rib is attached. Only alignment along the segment is enabled on top of the
 * base properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class УстановкаКалориферная : RibItemTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 2022;
            }
        }

        public override double Scale
        {
            get
            {
                // Larger than the 1.512 of the bulkhead templates, so the same rib thickness gives
                // a smaller h here.
                return 2.268;
            }
        }

        public override bool IsVisible
        {
            get
            {
                // Checked before base.IsVisible, so turning the heaters mode off hides every
                // heater whatever the base would return.
                if (!IoC.Scene.HasDisplayModeEnabled(
                        DisplayHeatersMode.ModeId))
                    return false;

                return base.IsVisible;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            // For example, thickness 30 gives 30 / 2.268 + 6.66 ≈ 19.89, so the box is about 39.78
            // tall. Without a rib, or with CheckRibProperties off, it is a fixed 12 tall.
            double h = (CheckRibProperties && RibItem != null
                && RibItem.Rib != null)
                ? RibItem.Rib.Thickness / Scale + 6.66
                : 6.0;

            Pen p = RenderCache.Pen(
                RenderCache.SolidColorBrush(Colors.Black, 1), 0.66);

            // The 20-wide outer box is filled white first so it covers whatever lies beneath it.
            // The three unfilled rectangles after it add vertical lines at about ±6.66, ±3.33 and
            // 0.
            ctx.DrawRectangle(
                Brushes.White,
                p,
                new Rect(-10, -h, 20, 2 * h));

            ctx.DrawRectangle(
                null,
                p,
                new Rect(-6.66, -h, 13.33, 2 * h));

            ctx.DrawRectangle(
                null,
                p,
                new Rect(-3.33, -h, 3.33, 2 * h));

            ctx.DrawRectangle(
                null,
                p,
                new Rect(3.33, -h, 3.33, 2 * h));
        }

        public override IRibItemTemplate Copy()
        {
            return new УстановкаКалориферная();
        }

        public override int Code
        {
            get
            {
                return 35;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Heater";
                return "Установка калориферная";
            }
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.CommonId);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return DisplayHeatersMode.ModeId;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/"
                    + "BRASAREX;component/Images/a35.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Alignment along the segment is the only property added. Bulkhead and not-passable
            // are left to the base, unlike the bulkhead templates.
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }
    }
}
