/*
 * Chooses the XAML template for a conversion mode by its runtime type. There is one template
 * property for each of four known mode types.
 */
using BRASAREX.CadIntegration.UI.StringConversionBase;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.CadIntegration.UI.StringConversionBase
{
    public sealed class ConversionStringContentSelector : DataTemplateSelector
    {
        public DataTemplate DefaultImportMode { get; set; }
        public DataTemplate MicromineImportMode { get; set; }
        public DataTemplate VentsimImportMode { get; set; }
        public DataTemplate GGISImportMode { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A direct cast, so an item that is not a StringConversionMode throws. A null item
            // passes every type test and reaches the base call.
            var stringConversionMode = (StringConversionMode)item;

            // Tests run in this order, so a type derived from an earlier-listed mode would get
            // that earlier template.
            if (stringConversionMode is DefaultStringConversionMode) return DefaultImportMode;
            if (stringConversionMode is MicromineStringConversionMode) return MicromineImportMode;
            if (stringConversionMode is VentsimStringConversionMode) return VentsimImportMode;
            if (stringConversionMode is GGISStringConversionMode) return GGISImportMode;

            return base.SelectTemplate(item, container);
        }

        
    }
}
