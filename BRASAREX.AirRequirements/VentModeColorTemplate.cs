/*
 * Styles mine-section borders when the ventilation-mode colour display mode is enabled, colouring
 * each border from the section's vent mode and drawing a thicker left edge.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
    class VentModeColorTemplate : IMineSectionRenderTemplate
    {
        public bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayVentModeColorMode.IdValue);

        public double Priority => 2;

        public Color? BorderColor(MineSection section)
        {
            // Yields null when the section has no vent mode.
            return MineSectionProps.VentMode(section)?.Color;
        }

        public Thickness? BorderThickness(MineSection section)
        {
            // Left edge is five units wide and the other edges one unit.
            return new Thickness(5, 1, 1, 1);
        }
    }
}
