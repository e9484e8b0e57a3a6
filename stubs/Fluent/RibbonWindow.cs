// Stands in for Fluent.RibbonWindow: a plain window that hosts a ribbon.
namespace Fluent
{
    public class RibbonWindow : System.Windows.Window
    {
    }
}
