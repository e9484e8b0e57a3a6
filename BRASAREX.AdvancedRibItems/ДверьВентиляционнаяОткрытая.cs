/*
 * Defines the open ventilation door templates. An abstract base draws the jamb lines, the material
 * blocks and a leaf swung away from the rib, sizes the bounding rectangle from the rib thickness
 * and enables its property flags. Five concrete variants differ only in fill brush, order key,
 * code, display name and icon. None of these types overrides Value, so every property value comes
 * from RibItemTemplateBase. The base constructor freezes the variant's brush, so that brush must
 * come from static state.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    /// <summary>
    /// Дверь вентиляционная открытая, это перегородка.
    /// </summary>
    internal abstract class ДверьВентиляционнаяОткрытая : RibItemTemplateBase
    {
        /// <summary>
        /// Fill for the two blocks. Each variant returns a static readonly field, so the value
        /// exists before the base constructor reads it.
        /// </summary>
        protected abstract Brush MaterialBrush { get; }

        /// <summary>
        /// This constructor runs before subclass instance initializers, so it can call the virtual
        /// MaterialBrush only because each variant's brush is static. Freezing lets that one brush
        /// be shared by every render pass.
        /// </summary>
        protected ДверьВентиляционнаяОткрытая()
        {
            MaterialBrush.Freeze();
        }

        public override double Scale => 1.512;

        /// <summary>
        /// The frame matches the closed door: 10-unit blocks beyond each rib edge ±l/2. Here the
        /// 3-unit line covers only the blocks, so the passage between them stays open.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            double l = RibThickness();

            var samplePen3P = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3);
            // The round start cap rounds the hinge end at (5, l/2); the flat end cap leaves the
            // free end square.
            var samplePen3P1 = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3, PenLineCap.Round,
                PenLineCap.Flat);
            var samplePen1P = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black));

            ctx.DrawLine(samplePen3P, new Point(5, l/2+10), new Point(5, l/2));
            ctx.DrawLine(samplePen3P, new Point(5, -l/2-10), new Point(5, -l/2));
            // The leaf runs from (5, l/2). Its offsets are dx = l/√2 and dy = (1-√2)/2·l - l/2 =
            // -l/√2, so it has length l at 45°, pointing toward +x and upward. For l = 20 it ends
            // near (19.14, -4.14).
            ctx.DrawLine(samplePen3P1, new Point(5, l/2), new Point(5 + l/Math.Sqrt(2), (1 - Math.Sqrt(2))/2*l));

            // The blocks and outline repeat ДверьВентиляционнаяЗакрытая.OnRender, so the open and
            // closed frames line up.
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, -l/2-10, 8.5, 10));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, l/2, 8.5, 10));

            ctx.DrawLine(samplePen1P, new Point(-5 - 0.5, l/2+10-0.5), new Point(5, l/2+10-0.5));
            ctx.DrawLine(samplePen1P, new Point(-5 - 0.5, -l/2-10+0.5), new Point(5, -l/2-10+0.5));
            ctx.DrawLine(samplePen1P, new Point(-5, l/2+10-0.5), new Point(-5, l/2));
            ctx.DrawLine(samplePen1P, new Point(-5, -l/2-10+0.5), new Point(-5, -l/2));
        }

        /// <summary>
        /// Same bounds as the closed door: width 15 centred on x = 0 and height l + 20, where l =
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

        /// <summary>
        /// Listed in the regulators category, along with the grating family.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.RegulatorsId);

        public override Guid? CreationModeId => BulkheadDisplayModeId;

        /// <summary>
        /// There is no IsDisabled check here, so these three flags are on in every state.
        /// IsOpenVentDoorProperty takes the place of the closed door's IsSealProperty.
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
    internal class ДверьВентиляционнаяОткрытаяБезМатериала : ДверьВентиляционнаяОткрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White;

        protected override Brush MaterialBrush => MaterialBrushValue;

        /// <summary>
        /// Order keys 1100 to 1104 and codes 97 to 101 rise in step across the five open variants.
        /// </summary>
        public override double OrderIndex => 1100;

        public override int Code => 97;

        /// <summary>
        /// Returns a fresh instance. The class declares no instance fields to copy.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяОткрытаяБезМатериала();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная открытая";

        /// <summary>
        /// Pack URI into the BRASAREX assembly. CreateImageSource is called again on each read of
        /// this property.
        /// </summary>
        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_door.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Бетонная.
    /// </summary>
    internal class ДверьВентиляционнаяОткрытаяБетонная : ДверьВентиляционнаяОткрытая
    {
        /// <summary>
        /// Same concrete fill colour as the closed and grating families.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0x7F, 0xA8, 0x32));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1101;

        public override int Code => 98;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяОткрытаяБетонная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная открытая (бетонная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_door_concrete.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Деревянная.
    /// </summary>
    internal class ДверьВентиляционнаяОткрытаяДеревянная : ДверьВентиляционнаяОткрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF7, 0xF9, 0x4D));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1102;

        public override int Code => 99;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяОткрытаяДеревянная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная открытая (деревянная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_door_wood.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Кирпичная.
    /// </summary>
    internal class ДверьВентиляционнаяОткрытаяКирпичная : ДверьВентиляционнаяОткрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF5, 0x98, 0x31));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1103;

        public override int Code => 100;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяОткрытаяКирпичная();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная открытая (кирпичная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_door_brick.png",
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Металлическая.
    /// </summary>
    internal class ДверьВентиляционнаяОткрытаяМеталлическая : ДверьВентиляционнаяОткрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xDB, 0xA8, 0xEA));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 1104;

        public override int Code => 101;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяОткрытаяМеталлическая();
        }

        public override string OriginalDisplayName => "Дверь вентиляционная открытая (металлическая)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_door_metal.png",
            UriKind.RelativeOrAbsolute);
    }
}
