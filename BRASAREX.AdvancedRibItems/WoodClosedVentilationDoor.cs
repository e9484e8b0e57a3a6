/*
 * Defines the closed ventilation door shown as "(wood)". It supplies its fill brush, sort
 * position, code, localized name, icon and material constants, and inherits the drawing and shared
 * properties from ClosedVentilationDoor.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class WoodClosedVentilationDoor : ClosedVentilationDoor
    {
        private static readonly SolidColorBrush MaterialBrushValue = RenderCache.SolidColorBrush(Color.FromRgb(247, 249, 77));

        protected override Brush MaterialBrush => MaterialBrushValue;

        public override double OrderIndex => 552;

        public override int Code => 89;

        public override IRibItemTemplate Copy()
        {
            return new WoodClosedVentilationDoor();
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Дверь вентиляционная закрытая (деревянная)";
                else
                    return "Ventilation door, closed (wood)";
            }
        }

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vent_door_wood.png");

        public override object Value(string propertyName)
        {
            if (propertyName == AirPermeabilityProperty)
                return Math.Pow(0.016052, 2) * 9.80665;

            if (propertyName == BulkheadEnergyOfDestructionProperty)
                return 0.01;
            
            if (propertyName == DurabilityProperty)
                return 10000;

            // Unmatched names, including AirComponentTypeProperty, go to
            // ClosedVentilationDoor.Value.
            return base.Value(propertyName);
        }
    }
}
