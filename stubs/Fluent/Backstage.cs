// Stands in for Fluent.Backstage, BackstageTabControl and BackstageTabItem: the application menu.
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>A "File" header that opens the menu set as its content.</summary>
    public class Backstage : Expander
    {
        public Backstage()
        {
            Header = "File";
        }
    }

    public class BackstageTabControl : TabControl
    {
    }

    public class BackstageTabItem : TabItem
    {
    }
}
