namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines the <see cref="PendentNodesSearch" />.
    /// </summary>
    internal class PendentNodesSearch : ISearchQuery
    {
        /// <summary>
        /// The _mode.
        /// </summary>
        private DisplayPendentNodesMode _mode = new DisplayPendentNodesMode();

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName => _mode.DisplayName;

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description => _mode.Description;

        /// <summary>
        /// Gets category (usually plugin name).
        /// </summary>
        public string Category => IoC.LanguageIsEnglish
            ? "Common"
            : "Общее";

        /// <summary>
        /// The search appears in the "Common" category, in the first position.
        /// </summary>
        public double CategoryOrderIndex => 1;

        /// <summary>
        /// Search for objects using this query.
        /// </summary>
        /// <returns>List of found objects.</returns>
        public IList<ITextSearchable> Search()
        {
            // The dangling-node display mode is turned on first, so the nodes this search finds
            // are also marked on the diagram.
            IoC.Scene.EnableDisplayMode(DisplayPendentNodesMode.DisplayRibEndNodeModeId);
            var outList = new List<ITextSearchable>();
            var nodes = IoC.Scene.RibEndNodes().ToList();
            for (var i = 0; i < nodes.Count; i++)
            {
                var rebEndNode = nodes[i];
                // The dangling test comes from the pre-render template, so the search and the
                // on-screen marking always agree.
                if (PendentRibEndNodePreRenderTemplate.RibEndNodeIsPendant(rebEndNode))
                {
                    outList.Add(rebEndNode);
                }
            }

            return outList;
        }
    }
}
