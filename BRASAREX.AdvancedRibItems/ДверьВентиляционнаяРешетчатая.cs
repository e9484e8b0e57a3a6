/*
 * Defines the grating ventilation door templates. An abstract base draws two material blocks, a
 * frame of thin lines and horizontal slats spaced DeltaH apart across the rib, sizes the bounding
 * rectangle from the rib thickness and enables its property flags. Four concrete variants differ
 * only in fill brush, order key, code, display name and icon. No type here overrides Value. The
 * base constructor freezes the variant's brush, so that brush must come from static state.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    /// <summary>
    /// Класс, описывающий вентиляционную решётчатую дверь, это перегородка.
    /// </summary>
    internal abstract class ДверьВентиляционнаяРешетчатая : RibItemTemplateBase
    {
        /// <summary>
        /// Vertical spacing between slats in OnRender; a smaller value draws more slats across the
        /// same rib.
        /// </summary>
        public const double DeltaH = 5;

        protected abstract Brush MaterialBrush { get; }

        /// <summary>
        /// This constructor runs before subclass instance initializers, so the virtual
        /// MaterialBrush call depends on each variant returning a static brush.
        /// </summary>
        protected ДверьВентиляционнаяРешетчатая()
        {
            MaterialBrush.Freeze();
        }

        public override double Scale => 1.512;

        /// <summary>
        /// The blocks are 9.5 wide here, reaching x = 4.5, because the frame uses 1-unit lines at x
        /// = ±5 instead of a 3-unit leaf line.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            double l = RibThickness();

            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, -l/2-10, 9.5, 10));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, l/2, 9.5, 10));

            {
                var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black));
                // Both side lines run the full height l + 20, framing the passage between the
                // blocks.
                ctx.DrawLine(pen, new Point(5, l/2+10), new Point(5, -l/2-10));
                ctx.DrawLine(pen, new Point(-5, l/2+10), new Point(-5, -l/2-10));

                // The 0.5 shifts keep the end strokes inside the blocks and overlap the left
                // corner, as in the other door families.
                ctx.DrawLine(pen, new Point(-5 - 0.5, l/2+10-0.5), new Point(5, l/2+10-0.5));
                ctx.DrawLine(pen, new Point(-5 - 0.5, -l/2-10+0.5), new Point(5, -l/2-10+0.5));

                // Slats are mirrored about y = 0 and drawn while y < l/2, so no slat lands on a
                // rib edge. For l = 20 the loop runs for y = 0 and 5, drawing lines at ±5 and at
                // 0, the line at 0 twice. If l is 0 or negative, no slat is drawn.
                for (double y = 0; y < l/2; y += DeltaH)
                {
                    ctx.DrawLine(pen, new Point(-5 - 0.5, y), new Point(5, y));
                    ctx.DrawLine(pen, new Point(-5 - 0.5, -y), new Point(5, -y));
                }
            }
        }

        /// <summary>
        /// Same bounds as the other door families: 15 wide and l + 20 high, where l =
        /// Thickness/(Scale*RibItem.Scale).
        /// </summary>
        public override Rect Perimeter()
        {
            // Both links are dereferenced below, so a null in either falls back to the base
            // result.
            if (RibItem == null || RibItem.Rib == null)
            {
                return base.Perimeter();
            }

            double l = RibItem.Rib.Thickness*2/Scale/(2*RibItem.Scale);

            return new Rect(-2.5 - 5, -l/2 - 10, 5 + 5 + 5, l + 10 + 10);
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.RegulatorsId);

        public override Guid? CreationModeId => BulkheadDisplayModeId;

        /// <summary>
        /// The same three flags as the open door, with no IsDisabled check; any other name goes to
        /// the base.
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }
            if (propertyName == IsBulkheadProperty)
            {
                return true;
            }
            if (propertyName == IsOpenVentDoorProperty)
            {
                return true;
            }

            return base.HasPropertyEnabled(propertyName);
        }
    }

    /// <summary>
    /// Без материала.
    /// </summary>
    internal class ДверьВентиляционнаяРешетчатаяБезМатериала : ДверьВентиляционнаяРешетчатая
    {
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White;

        protected override Brush MaterialBrush => MaterialBrushValue;

        /// <summary>
        /// Order keys 1300 to 1303; the codes are 9, 107, 108 and 109.
        /// </summary>
        public override double OrderIndex => 1300;

        public override int Code => 9;

        /// <summary>
        /// Returns a fresh instance. The class declares no instance fields to copy.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяРешетчатаяБезМатериала();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная решетчатая";

        /// <summary>
        /// Pack URI into the BRASAREX assembly. CreateImageSource is called on each read.
        /// </summary>
        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/grating.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Бетонная.
    /// </summary>
    internal class ДверьВентиляционнаяРешетчатаяБетонная : ДверьВентиляционнаяРешетчатая
    {
        /// <summary>
        /// Same concrete fill colour as the closed and open families.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0x7F, 0xA8, 0x32));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1301;

        public override int Code => 107;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяРешетчатаяБетонная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная решетчатая (бетонная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/grating_concrete.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Деревянная.
    /// </summary>
    internal class ДверьВентиляционнаяРешетчатаяДеревянная : ДверьВентиляционнаяРешетчатая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF7, 0xF9, 0x4D));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1302;

        public override int Code => 108;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяРешетчатаяДеревянная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная решетчатая (деревянная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/grating_wood.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Кирпичная.
    /// </summary>
    internal class ДверьВентиляционнаяРешетчатаяКирпичная : ДверьВентиляционнаяРешетчатая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF5, 0x98, 0x31));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1303;

        public override int Code => 109;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяРешетчатаяКирпичная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная решетчатая (кирпичная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/grating_brick.png",
            UriKind.RelativeOrAbsolute);
    }
}
