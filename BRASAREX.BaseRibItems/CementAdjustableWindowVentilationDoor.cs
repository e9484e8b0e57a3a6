/*
 * Describes the concrete variant of the adjustable-window ventilation door. It supplies an
 * RGB(127, 168, 50) material brush, ordering 1001, code 93, a bilingual name, an icon and a
 * durability of 10000. The symbol, perimeter and enabled properties are inherited from the base
 * class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    class CementAdjustableWindowVentilationDoor : AdjustableWindowVentilationDoor
    {
        /// <summary>
        /// Static, so it already exists when the base constructor calls MaterialBrush and freezes
        /// the returned brush.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(127, 168, 50));

        protected override Brush MaterialBrush
        {
            get { return MaterialBrushValue; }
        }

        public override double OrderIndex
        {
            get { return 1001; }
        }

        public override int Code
        {
            get { return 93; }
        }

        public override IRibItemTemplate Copy()
        {
            // Returns a fresh instance; the template has no fields of its own to duplicate.
            return new CementAdjustableWindowVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Concrete wall with an adjustable orifice"
                    : "Дверь вентиляционная с регулируемым окном (бетонная)";
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/vent_window_concrete.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Durability is the only value this variant fixes; all other property names are resolved
        /// by the base implementation.
        /// </summary>
        public override object Value(string propertyName)
        {
            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }

            return base.Value(propertyName);
        }
    }
}
