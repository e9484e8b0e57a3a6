// Stands in for Fluent.InRibbonGallery: a list of items to pick from, in a drop-down.
namespace Fluent
{
    public class InRibbonGallery : System.Windows.Controls.ComboBox
    {
    }
}
