/*
 * Describes the automatic ventilation door with no material. It has ordering 600, the lowest among
 * the automatic doors, code 102, a stock white material brush, a bilingual name and an icon. It
 * also fixes air permeability, destruction energy and durability, while the base supplies drawing,
 * bounds and the air component type.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    class NoMaterialAutomaticVentilationDoor : AutomaticVentilationDoor
    {
        public override double OrderIndex
        {
            get { return 600; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/automatic_door.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        public override int Code
        {
            get { return 102; }
        }

        /// <summary>
        /// The stock white brush replaces a coloured material, so the rectangles beside the rib
        /// render white.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White; //-V3050

        protected override Brush MaterialBrush
        {
            get { return MaterialBrushValue; }
        }

        public override IRibItemTemplate Copy()
        {
            // A fresh instance is a full copy, because the template has no state.
            return new NoMaterialAutomaticVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Automatic ventilation door"
                    : "Дверь вентиляционная автоматическая";
            }
        }

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
            {
                // This is 0.001 squared, which is 1e-6, multiplied by Conversions.G, the smallest
                // coefficient of the automatic doors.
                return Math.Pow(0.001, 2) * Conversions.G;
            }

            if (propertyName == BulkheadEnergyOfDestructionProperty)
            {
                // The destruction energy is 1.6, the highest of the automatic doors, and
                // durability is 10000; other names go to the base.
                return 1.6;
            }

            if (propertyName == DurabilityProperty)
            {
                return 10000;
            }
            return base.Value(propertyName);
        }
    }
}
