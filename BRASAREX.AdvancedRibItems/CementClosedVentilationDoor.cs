/*
 * Defines the closed ventilation door shown as "(concrete)". It supplies the fill brush, sort
 * position, code, localized name, icon and three material constants, and inherits the drawing and
 * shared properties from ClosedVentilationDoor.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class CementClosedVentilationDoor : ClosedVentilationDoor
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(127, 168, 50));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 551;

        public override int Code => 90;

        public override IRibItemTemplate Copy()
        {
            return new CementClosedVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Дверь вентиляционная закрытая (бетонная)";

                return "Ventilation door, closed (concrete)";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vent_door_concrete.png");

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
                return Math.Pow(0.003182, 2) * 9.80665;

            if (propertyName == BulkheadEnergyOfDestructionProperty)
                return 0.08;
            
            if (propertyName == DurabilityProperty)
                return 10000;

            // Any other name, including AirComponentTypeProperty, falls through to
            // ClosedVentilationDoor.Value.
            return base.Value(propertyName);
        }
    }
}
