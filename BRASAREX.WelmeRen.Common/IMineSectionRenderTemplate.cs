/*
 * Priority-ranked, optionally applicable source of a mine section's border colour and thickness,
 * each nullable.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionRenderTemplate
    {
        bool IsApplicable { get; }

        double Priority { get; }

        Color? BorderColor(MineSection section);

        Thickness? BorderThickness(MineSection section);
    }
}
