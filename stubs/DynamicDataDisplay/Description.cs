// Stand-in for DynamicDataDisplay's Description and PenDescription (outside charting library):
// the text a graph shows in the legend.
namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// Legend text of a graph.
    /// </summary>
    public abstract class Description
    {
        protected Description(string brief)
        {
            Brief = brief;
        }

        public string Brief { get; }
    }

    /// <summary>
    /// Legend text of a line graph; empty when none is given.
    /// </summary>
    public class PenDescription : Description
    {
        public PenDescription() : this(string.Empty)
        {
        }

        public PenDescription(string description) : base(description)
        {
        }
    }
}
