using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Represents search query
    /// </summary>
    public interface ISearchQuery
    {
        /// <summary>
        /// Metadata used to list and group the query among search options.
        /// </summary>
        string DisplayName { get; }
        string Description { get; }
        string Category { get; }
        /// <summary>
        /// Sort key for categories in the search list.
        /// </summary>
        double CategoryOrderIndex { get; }
        /// <summary>
        /// Execute search query
        /// </summary>
        IList<ITextSearchable> Search();
    }
}
