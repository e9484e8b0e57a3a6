/*
 * Describes the wooden variant of the adjustable-window ventilation door. It supplies an RGB(247,
 * 249, 77) material brush, ordering 1002, code 94, a bilingual name, an icon and a durability of
 * 10000. The symbol, perimeter and enabled properties are inherited.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    class WoodAdjustableWindowVentilationDoor : AdjustableWindowVentilationDoor
    {
        /// <summary>
        /// Static, so it is initialized before the base constructor reads MaterialBrush and freezes
        /// it.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(247, 249, 77));

        protected override Brush MaterialBrush
        {
            get { return MaterialBrushValue; }
        }

        public override double OrderIndex
        {
            get { return 1002; }
        }

        public override int Code
        {
            get { return 94; }
        }

        public override IRibItemTemplate Copy()
        {
            // Returns a fresh instance; the template has no per-instance data to duplicate.
            return new WoodAdjustableWindowVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Wooden wall with an adjustable orifice"
                    : "Дверь вентиляционная с регулируемым окном (деревянная)";
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/vent_window_wood.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Durability is the only value answered here; every other property name goes to the base
        /// implementation.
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
