/*
 * Picks the data template for the projection view model: ObliqueTemplate for the oblique one,
 * ParallelTemplate for the parallel one, and null for any other item.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.UI.Controls
{
    public class ProjectionSettingsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ObliqueTemplate { get; set; }
        public DataTemplate ParallelTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ObliqueProjectionSettingsViewModel)
            {
                return ObliqueTemplate;
            }

            if (item is ParallelProjectionSettingsViewModel)
            {
                return ParallelTemplate;
            }
            return null;
        }
    }
}
