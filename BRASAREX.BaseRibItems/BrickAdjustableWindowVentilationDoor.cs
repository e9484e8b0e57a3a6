/*
 * Describes the brick variant of the adjustable-window ventilation door. It supplies an RGB(245,
 * 152, 49) material brush, ordering 1003, code 95, an English or Russian name, a packaged icon and
 * a durability of 10000. Drawing, bounds and property enabling come from the base class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    class BrickAdjustableWindowVentilationDoor : AdjustableWindowVentilationDoor
    {
        /// <summary>
        /// Static, so the brush already exists when the base constructor reads MaterialBrush and
        /// freezes it.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(245, 152, 49));

        protected override Brush MaterialBrush
        {
            get { return MaterialBrushValue; }
        }

        public override double OrderIndex
        {
            get { return 1003; }
        }

        public override int Code
        {
            get { return 95; }
        }

        public override IRibItemTemplate Copy()
        {
            // The template carries no per-instance state, so a copy is simply a new instance of
            // the same type.
            return new BrickAdjustableWindowVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Brick wall with an adjustable orifice"
                    : "Дверь вентиляционная с регулируемым окном (кирпичная)";
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/vent_window_brick.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Only durability is answered here; every other property name falls through to the base,
        /// which also handles the air properties.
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
