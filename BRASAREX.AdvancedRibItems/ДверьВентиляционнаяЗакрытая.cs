/*
 * Defines the closed ventilation door templates. An abstract base draws the symbol around a rib,
 * sizes the item's bounding rectangle from the rib thickness and answers property queries. Five
 * concrete variants differ in fill brush, order key, code, display name, icon and material values.
 * Each variant's Value answers its own material figures first, then falls through to the base
 * Value, which supplies the air component type id before deferring to RibItemTemplateBase. The
 * base constructor freezes the variant's brush, so every variant must have that brush ready before
 * any instance code runs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    /// <summary>
    /// Класс, описывающий вентиляционную дверь (закрытая), это перегородка.
    /// </summary>
    internal abstract class ДверьВентиляционнаяЗакрытая : RibItemTemplateBase
    {
        /// <summary>
        /// Every variant in this file reaches this id through base.Value, because none of them
        /// handles AirComponentTypeProperty itself.
        /// </summary>
        public static readonly Guid AirComponentTypeId = new Guid("9d674d9f-3284-4f03-9abd-bc48a3cdd988");

        /// <summary>
        /// Fill for the two blocks drawn in OnRender. Each variant returns a static readonly field,
        /// so the value already exists when the base constructor reads it.
        /// </summary>
        protected abstract Brush MaterialBrush { get; }

        /// <summary>
        /// This constructor runs before any subclass instance initializer, so the virtual
        /// MaterialBrush call here can rely only on static state. Freezing makes the brush
        /// unmodifiable, so it can be shared across render passes.
        /// </summary>
        protected ДверьВентиляционнаяЗакрытая()
        {
            MaterialBrush.Freeze();
        }

        /// <summary>
        /// Perimeter divides by this value, so changing it resizes the bounding rectangle.
        /// </summary>
        public override double Scale => 1.512;

        public override bool GOST => true;

        /// <summary>
        /// Draws in local coordinates centred on the rib. Here l is the rib thickness, so y = ±l/2
        /// are the rib edges, and the symbol extends 10 units past each edge. For l = 20, the
        /// 3-unit line at x = 5 runs from y = 20 to y = -20, and the blocks cover x -5..3.5 and y
        /// -20..-10 and 10..20.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            double l = RibThickness();

            var samplePen3P = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3);
            var samplePen1P = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black));

            // This line spans both blocks and the gap between them without a break. The open
            // family draws only the two end pieces of this line.
            ctx.DrawLine(samplePen3P, new Point(5, l/2+10), new Point(5, -l/2-10));

            // Upper block from -l/2-10 to -l/2; the next line mirrors it from l/2 to l/2+10. The
            // width of 8.5 ends at x = 3.5, which is exactly where the 3-unit pen centred on x = 5
            // begins, so the fill and the line meet with no gap.
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, -l/2-10, 8.5, 10));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, l/2, 8.5, 10));

            // Thin outline of the outer ends. The 0.5 shifts keep the 1-unit stroke inside each
            // block's end. Starting at x = -5.5 lets the stroke overlap the left edge at the
            // corner.
            ctx.DrawLine(samplePen1P, new Point(-5 - 0.5, l/2+10-0.5), new Point(5, l/2+10-0.5));
            ctx.DrawLine(samplePen1P, new Point(-5 - 0.5, -l/2-10+0.5), new Point(5, -l/2-10+0.5));
            // These left edges stop at the rib edges ±l/2, so nothing is drawn across the passage
            // on that side.
            ctx.DrawLine(samplePen1P, new Point(-5, l/2+10-0.5), new Point(-5, l/2));
            ctx.DrawLine(samplePen1P, new Point(-5, -l/2-10+0.5), new Point(-5, -l/2));
        }

        /// <summary>
        /// Without an attached rib this defers to the base. The expression l =
        /// Thickness*2/Scale/(2*RibItem.Scale) reduces to Thickness/(Scale*RibItem.Scale). For
        /// example, Thickness 30 with RibItem.Scale 1 gives l ≈ 19.84, so the rectangle spans x
        /// -7.5..7.5 and y about -19.92..19.92.
        /// </summary>
        public override Rect Perimeter()
        {
            // Both links are dereferenced below, so a null in either must return here before the
            // thickness is read.
            if (RibItem == null || RibItem.Rib == null)
            {
                return base.Perimeter();
            }

            double l = RibItem.Rib.Thickness*2/Scale/(2*RibItem.Scale);

            return new Rect(-2.5 - 5, -l/2 - 10, 5 + 5 + 5, l + 10 + 10);
        }

        /// <summary>
        /// The closed doors use the seals category; the open and grating families in this namespace
        /// use the regulators category.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.SealsId);

        public override Guid? CreationModeId => BulkheadDisplayModeId;

        /// <summary>
        /// IsDisabled turns off every property, including any the base would enable. Otherwise
        /// these three flags are on, and any other name is left to the base.
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled)
            {
                return false;
            }
            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }
            if (propertyName == IsBulkheadProperty)
            {
                return true;
            }
            if (propertyName == IsSealProperty)
            {
                return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// The variants reach this method through base.Value, after their own material checks.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == AirComponentTypeProperty)
            {
                return AirComponentTypeId;
            }
            return base.Value(propertyName);
        }
    }

    /// <summary>
    /// Без материала.
    /// </summary>
    internal class ДверьВентиляционнаяЗакрытаяБезМатериала : ДверьВентиляционнаяЗакрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White;

        protected override Brush MaterialBrush => MaterialBrushValue;

        /// <summary>
        /// Sort keys 550 to 554 order the five closed variants as they appear in this file.
        /// </summary>
        public override double OrderIndex => 550;

        /// <summary>
        /// The five closed variants use codes 29, 90, 89, 91 and 92, so the codes do not follow the
        /// order keys.
        /// </summary>
        public override int Code => 29;

        /// <summary>
        /// Returns a fresh instance instead of this one. The class declares no instance fields, so
        /// nothing else needs to be carried over.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяЗакрытаяБезМатериала();
        }

        /// <summary>
        /// The language is chosen from IoC.LanguageIsEnglish on each read.
        /// </summary>
        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ventilation door, closed" : "Дверь вентиляционная закрытая";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/vent_door.png",
            UriKind.RelativeOrAbsolute);

        /// <summary>
        /// Material figures for this variant. Any other name falls to the closed-door base, then to
        /// RibItemTemplateBase.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // 0.001 squared is 1e-6, scaled by Conversions.G. The other variants square
                // 0.003182, 0.016052 and 0.003863 the same way.
                return Math.Pow(0.001, 2) * Conversions.G;
            }
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                return 0.16;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }
            return base.Value(propertyName);
        }
    }

    /// <summary>
    /// Бетонная.
    /// </summary>
    internal class ДверьВентиляционнаяЗакрытаяБетонная : ДверьВентиляционнаяЗакрытая
    {
        /// <summary>
        /// The concrete variants of the open and grating families use the same colour, so a
        /// material looks alike in every family.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0x7F, 0xA8, 0x32));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 551;

        public override int Code => 90;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяЗакрытаяБетонная();
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ventilation door, closed (concrete)" : "Дверь вентиляционная закрытая (бетонная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/vent_door_concrete.png",
            UriKind.RelativeOrAbsolute);

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // 0.003182 squared is about 1.0125e-5, roughly ten times the plain variant's
                // factor, before the Conversions.G scaling.
                return Math.Pow(0.003182, 2) * Conversions.G;
            }
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                // Half of the plain variant's 0.16.
                return 0.08;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }
            return base.Value(propertyName);
        }
    }

    /// <summary>
    /// Деревянная.
    /// </summary>
    internal class ДверьВентиляционнаяЗакрытаяДеревянная : ДверьВентиляционнаяЗакрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF7, 0xF9, 0x4D));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 552;

        public override int Code => 89;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяЗакрытаяДеревянная();
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ventilation door, closed (wood)" : "Дверь вентиляционная закрытая (деревянная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/vent_door_wood.png",
            UriKind.RelativeOrAbsolute);

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // 0.016052 squared is about 2.577e-4, the largest factor in this family. The metal
                // variant uses the same factor.
                return Math.Pow(0.016052, 2) * Conversions.G;
            }
            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                return 0.01;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }

    /// <summary>
    /// Кирпичная.
    /// </summary>
    internal class ДверьВентиляционнаяЗакрытаяКирпичная : ДверьВентиляционнаяЗакрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xF5, 0x98, 0x31));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 553;

        public override int Code => 91;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяЗакрытаяКирпичная();
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ventilation door, closed (brick)" : "Дверь вентиляционная закрытая (кирпичная)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/vent_door_brick.png",
            UriKind.RelativeOrAbsolute);

        /// <summary>
        /// The brick and metal variants do not answer BulkheadEnergyOfDestructionProperty, so that
        /// value comes from RibItemTemplateBase.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // 0.003863 squared is about 1.492e-5 before the Conversions.G scaling.
                return Math.Pow(0.003863, 2) * Conversions.G;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }

    /// <summary>
    /// Металлическая.
    /// </summary>
    internal class ДверьВентиляционнаяЗакрытаяМеталлическая : ДверьВентиляционнаяЗакрытая
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(0xDB, 0xA8, 0xEA));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 554;

        public override int Code => 92;

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяЗакрытаяМеталлическая();
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ventilation door, closed (metal)" : "Дверь вентиляционная закрытая (металлическая)";

        public override ImageSource IconSource => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/vent_door_metal.png",
            UriKind.RelativeOrAbsolute);

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // Same factor as the wooden variant: 0.016052 squared, about 2.577e-4.
                return Math.Pow(0.016052, 2) * Conversions.G;
            }
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
