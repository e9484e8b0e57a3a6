/*
 * Renders mine sections with a border in the section's own color while DisplayMineSectionColorMode
 * is enabled. The template is not applicable otherwise.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX
{
    internal class MineSectionColorTemplate : IMineSectionRenderTemplate
    {
        public bool IsApplicable
        {
            get
            {
                bool result = IoC.MineSections
                    .HasDisplayModeEnabled(DisplayMineSectionColorMode.IdValue);

                return result;
            }
        }

        public double Priority => 1;

        public Color? BorderColor(MineSection section)
        {
            return section.Color;
        }

        public Thickness? BorderThickness(MineSection section)
        {
            // The values are left, top, right and bottom, so the left edge is five times as wide
            // as the other three.
            return new Thickness(5, 1, 1, 1);
        }
    }
}
