// Stands in for Fluent.RibbonContextualTabGroup: the caption over a set of contextual tabs.
using System.Windows.Controls;

namespace Fluent
{
    public class RibbonContextualTabGroup : Label
    {
        public object Header
        {
            get => Content;
            set => Content = value;
        }
    }
}
