/*
 * Defines the closed ventilation door with no material in its name. Its symbol is white-filled,
 * and it has its own sort position, code, name, icon and material constants, while the drawing and
 * shared properties come from ClosedVentilationDoor.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class NoMaterialClosedVentilationDoor : ClosedVentilationDoor
    {
        /// <summary>
        /// Brushes.White is a shared, already frozen brush.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue = Brushes.White;

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 550;

        public override int Code => 29;

        public override IRibItemTemplate Copy()
        {
            return new NoMaterialClosedVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Дверь вентиляционная закрытая";

                return "Ventilation door, closed";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vent_door.png");

        public override object Value(string propertyName)
        {
            // Worked value: 0.001² × 9.80665 = 9.80665e-6, the smallest of the three door variants
            // here.
            if (propertyName == AirPermeabilityProperty)
                return Math.Pow(0.001, 2) * 9.80665;

            if (propertyName == BulkheadEnergyOfDestructionProperty)
                return 0.16;

            if (propertyName == DurabilityProperty)
                return 10000;

            return base.Value(propertyName);
        }
    }
}
