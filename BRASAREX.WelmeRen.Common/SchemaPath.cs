/*
 * Builds a path through the mine schema out of segments and answers passability questions about
 * ribs and their items. The first added rib forms a segment by itself. Each later rib is joined by
 * searching PathSearchTask for a route from an end of the path's last rib, and the route found
 * becomes a new segment. Ribs flattens the segments in order, and FirstEndNode and LastEndNode
 * derive the outer nodes from how neighbouring ribs connect. RemoveLastRibPath undoes one AddRib
 * by dropping its whole segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Путь в схеме шахты, который может состоять из звеньев.
    /// </summary>
    public class SchemaPath
    {
        /// <summary>
        /// Недопроходимые выработки по умолчанию.
        /// </summary>
        public List<IRib> NotPassableRibs { get; set; } = new List<IRib>();
        /// <summary>
        /// Item code that IsNotPassable treats as blocking, checked only for bulkhead templates
        /// that have neither the seal nor the lattice-door property.
        /// </summary>
        public const int DestroyedRibItem = 15;
        /// <summary>
        /// Rib custom field that, when present, alone decides IsNotPassable(IRib); only the exact
        /// text "True" counts as not passable.
        /// </summary>
        public static string IsNotPassableProperty = "NotPassable";
        /// <summary>
        /// Item custom field that, when present, overrides every template-based rule in
        /// IsNotPassable(IRibItem).
        /// </summary>
        public const string NotPassableProperty = "Position.BulkheadIsNotPassable";
        /// <summary>
        /// Fallback rib field, read only when the NotPassable field is absent.
        /// </summary>
        const string PositionRibIsNotPassableProperty = "Position.RibIsNotPassable";

        /// <summary>
        /// Builds a new flat list on every read, joining the segments in the order they were added,
        /// so callers may change it without affecting the path.
        /// </summary>
        public IList<IRib> Ribs
        {
            get
            {
                var ribs = new List<IRib>();
                foreach (var ribList in _ribs)
                {
                    ribs.AddRange(ribList);
                }
                return ribs;
            }
        }

        public IRibEndNode FirstEndNode
        {
            get
            {
                var ribs = Ribs;
                // With one rib, the rib's own direction gives the ends; two or more ribs need the
                // connection analysis in GetFirstOrLastNodeInPath.
                switch (ribs.Count)
                {
                    case 0:
                        return null;
                    case 1:
                        return ribs.First().FromNode;
                    default:
                        return GetFirstOrLastNodeInPath();
                }
            }
        }

        public IRibEndNode LastEndNode
        {
            get
            {
                var ribs = Ribs;
                switch (ribs.Count)
                {
                    case 0:
                        return null;
                    case 1:
                        return ribs.First().ToNode;
                    default:
                        return GetFirstOrLastNodeInPath(true);
                }
            }
        }

        /// <summary>
        /// Holds one inner list per successful AddRib; RemoveLastRibPath relies on this grouping.
        /// </summary>
        private readonly List<List<IRib>> _ribs = new List<List<IRib>>();

        /// <summary>
        /// When the flag is true, the not-passable ribs of the current scene are collected once
        /// here; later scene changes do not update NotPassableRibs.
        /// </summary>
        public SchemaPath(bool prepareNotPassableRibs = true)
        {
            if (prepareNotPassableRibs)
                PrepareNotPassableRibs();
        }

        /// <summary>
        /// Rules are checked in a fixed order and the first match wins. For example, a bulkhead
        /// item with no custom field, no seal or lattice-door property and ItemCode 15 reaches the
        /// DestroyedRibItem check and is not passable, while the same item with the field set to
        /// "False" is passable.
        /// </summary>
        public static bool IsNotPassable(IRibItem ribItem)
        {
            if (ribItem is null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // An explicit field value beats every rule below; any value other than "True" means
            // passable.
            if (ribItem.CustomFields.HasField(NotPassableProperty))
            {
                return ribItem.CustomFields[NotPassableProperty] == "True";
            }

            if (ribItem.ItemCode == 40) // Хлыст
            {
                return false;
            }

            // Every item whose template is not a bulkhead blocks the path.
            if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
            {
                return true;
            }

            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty))
            {
                return true;
            }

            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsLatticeVentDoorProperty))
            {
                return true;
            }

            if (ribItem.ItemCode == DestroyedRibItem)
            {
                return true;
            }

            return false;
        }

        private void PrepareNotPassableRibs()
        {
            foreach (IRib rib in IoC.Scene.Ribs())
            {
                if (RibIsNotPassable(rib))
                {
                    NotPassableRibs.Add(rib);
                }
            }
        }

        /// <summary>
        /// A rib blocks the path when its own fields say so, or when any of its items is marked
        /// applicable by its template and also judged not passable by the item rules.
        /// </summary>
        public static bool RibIsNotPassable(IRib rib)
        {
            if (rib is null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (!IsNotPassable(rib))
            {
                var ribNestedObjectsAreNotPassable = rib.Items.Any(i => IsApplicableFor(i) && IsNotPassable(i));
                if (!ribNestedObjectsAreNotPassable)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only rib items whose template enables the not-passable property qualify; any other
        /// visual object, including null, gives false.
        /// </summary>
        public static bool IsApplicableFor(IVisualObject visualObject)
        {
            if (!(visualObject is IRibItem ribItem))
            {
                return false;
            }

            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsNotPassableProperty))
            {
                return true;
            }

            return false;
        }

        public static bool IsNotPassable(IRib rib)
        {
            if (rib is null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (rib.CustomFields.HasField(IsNotPassableProperty))
            {
                return rib.CustomFields[IsNotPassableProperty] == "True";
            }

            return rib.CustomFields.HasField(PositionRibIsNotPassableProperty) && rib.CustomFields[PositionRibIsNotPassableProperty] == "True";
        }

        /// <summary>
        /// Добавляет выработку в путь, если нашлось возможное продолжение.
        /// pathFilter - фильтр на возможный следующий узел
        /// </summary>
        /// <param name="rib"></param>
        /// <param name="pathFilter"></param>
        /// <param name="needResortIfNeeded"></param>
        public bool AddRib(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter = null,
                           Func<IRibEndNode, IRib, bool> firstRibEndNodeFilter = null,
                           bool needResortIfNeeded = false, bool findPathOnlyFromLastNode = false)
        {
            // The first rib always succeeds and starts the first segment without a search. Later
            // ribs take the multi-rib route once the flattened path holds more than one rib, and
            // the both-ends search while it holds exactly one. firstRibEndNodeFilter is used only
            // in the one-rib case; needResortIfNeeded and findPathOnlyFromLastNode only in the
            // multi-rib case.
            if (rib is null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (_ribs.Count == 0)
            {
                _ribs.Add(new List<IRib> { rib });
                return true;
            }

            bool ribAdded = false;

            if (Ribs.Count > 1)
            {
                ribAdded = AddRibForMultiRibPath(rib, pathFilter, needResortIfNeeded, findPathOnlyFromLastNode);
            }
            else
            {
                ribAdded = AddRibForOneRibPath(rib, pathFilter, firstRibEndNodeFilter);
            }
            return ribAdded;
        }


        /// <summary>
        /// Добавление выработки в путь из одной выработки
        /// </summary>
        private bool AddRibForOneRibPath(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter, Func<IRibEndNode, IRib, bool> firstRibEndNodeFilter)
        {
            // A single rib gives the path no direction yet, so a route is searched from both of
            // its ends. Each end must first pass firstRibEndNodeFilter when one is given, and both
            // searches avoid NotPassableRibs.
            IRib previousRib = Ribs.First();


            bool searchPathToLastNode = false;
            if (firstRibEndNodeFilter == null || firstRibEndNodeFilter.Invoke(previousRib.ToNode, previousRib))
            {
                searchPathToLastNode = PathSearchTask.SearchPath(previousRib, rib, previousRib.ToNode, pathFilter, NotPassableRibs);
            }
            List<IRib> ribsToLastNode = null;
            if (searchPathToLastNode)
            {
                // Path is called with the same arguments after each search, so each result is read
                // right after its own SearchPath and before the next search runs.
                ribsToLastNode = PathSearchTask.Path(previousRib, rib).ToList();
            }


            bool searchPathToFirstNode = false;
            if (firstRibEndNodeFilter == null || firstRibEndNodeFilter.Invoke(previousRib.FromNode, previousRib))
            {
                searchPathToFirstNode = PathSearchTask.SearchPath(previousRib, rib, previousRib.FromNode, pathFilter, NotPassableRibs);
            }
            List<IRib> ribsToFirstNode = null;
            if (searchPathToFirstNode)
            {
                ribsToFirstNode = PathSearchTask.Path(previousRib, rib).ToList();
            }



            if (ribsToLastNode != null && ribsToFirstNode == null)
            {
                _ribs.Add(ribsToLastNode);
            }
            else if (ribsToLastNode == null && ribsToFirstNode != null)
            {
                _ribs.Add(ribsToFirstNode);
            }
            else if (ribsToLastNode != null && ribsToFirstNode != null)
            {
                // When both ends reach the rib, the shorter route wins and a tie goes to the
                // ToNode route; for routes of 3 and 5 ribs, the 3-rib route is stored.
                if(ribsToLastNode.Count <= ribsToFirstNode.Count)
                {
                    _ribs.Add(ribsToLastNode);
                }
                else
                {
                    _ribs.Add(ribsToFirstNode);
                }
            }

            // Returns false and leaves the path unchanged when neither end reaches the rib.
            return ribsToFirstNode != null || ribsToLastNode != null;
        }

        /// <summary>
        /// Добавление выработки  в путь из нескольких выработок
        /// </summary>
        /// <param name="rib"></param>
        /// <param name="pathFilter"></param>
        /// <param name="needResortIfNeeded"></param>
        /// <param name="findPathOnlyFromLastNode"></param>
        /// <returns></returns>
        private bool AddRibForMultiRibPath(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter, bool needResortIfNeeded = false, bool findPathOnlyFromLastNode = false)
        {
            // Searches first from the end of the last rib that is currently the path's outer end.
            // Only if that fails and findPathOnlyFromLastNode is false does it search from the
            // rib's other end. Both searches pass null instead of NotPassableRibs, and wrap
            // pathFilter so that candidates whose first argument has the last rib's Id are
            // rejected before pathFilter runs.
            IRib previousRib = Ribs.Last();
            IRibEndNode visibleNodeInPreviousRib = LastEndNode;
            bool ribAdded = PathSearchTask.SearchPath(previousRib, rib, visibleNodeInPreviousRib,
                                                new Func<IRibEndNode, IRib, bool>((r, node) => r.Id != previousRib.Id && (pathFilter == null || pathFilter(r, node))), null);
            if (!ribAdded && !findPathOnlyFromLastNode)
            {
                ribAdded = PathSearchTask.SearchPath(previousRib, rib,
                                                visibleNodeInPreviousRib == previousRib.ToNode ? previousRib.FromNode : previousRib.ToNode,
                                                new Func<IRibEndNode, IRib, bool>((r, node) => r.Id != previousRib.Id && (pathFilter == null || pathFilter(r, node))), null);
                // With needResortIfNeeded, a route found from the other end is reported as success
                // but no segment is appended, so Ribs stays unchanged.
                if (needResortIfNeeded && ribAdded)
                {
                    return true;
                }
            }

            if (ribAdded)
            {
                var ribs = PathSearchTask.Path(previousRib, rib).ToList();
                _ribs.Add(ribs);
            }

            return ribAdded;
        }


        /// <summary>
        /// Drops the whole segment from the latest successful AddRib, which may hold several ribs;
        /// on an empty path it does nothing.
        /// </summary>
        public void RemoveLastRibPath()
        {
            if (_ribs.Count > 0)
            {
                _ribs.RemoveAt(_ribs.Count - 1);
            }
        }

        /// <summary>
        /// Получает крайний node пути
        /// </summary>
        /// <param name="isLast">
        /// Пути идут циклично. Поэтому нам нужно указать, крайний 
        /// node нужно искать с начала пути или с конца
        /// </param>
        public IRibEndNode GetFirstOrLastNodeInPath(bool isLast = false)
        {
            // Scans from the chosen end toward the middle until a rib's connection to its
            // neighbour shows which of its nodes faces inward, then walks back to the end,
            // flipping through each rib to reach the outer node. Example with ribs A (1 to 2) and
            // B (2 to 3): going forward, only A's ToNode 2 touches B, and flipping at A gives 1.
            // Going backward, only B's FromNode 2 touches A, and flipping at B gives 3.
            var ribs = Ribs;
            IRibEndNode node = null;
            bool pathFound = false;
            var direction = isLast ? ribs.Count - 1 : 0;
            var step = isLast ? -1 : 1;

            while (isLast ? direction + step >= 0 : direction + step < ribs.Count)
            {
                var rib = ribs[direction];
                var nextRib = ribs[direction + step];
                bool fromNodeIsConnectedToNextRib = rib.FromNode.IsConnectedTo(nextRib);
                bool toNodeIsConnectedToNextRib = rib.ToNode.IsConnectedTo(nextRib);
                // A rib that does not touch its neighbour ends the scan with no node, so the first
                // flip below yields that rib's FromNode.
                if (!fromNodeIsConnectedToNextRib && !toNodeIsConnectedToNextRib)
                {
                    pathFound = true;
                    break;
                }

                if (toNodeIsConnectedToNextRib && !fromNodeIsConnectedToNextRib)
                {
                    pathFound = true;
                    node = rib.ToNode;
                    break;
                }

                // Reached when only FromNode touches the neighbour; when both ends touch it the
                // orientation is ambiguous, so the scan moves on to the next pair.
                if (!toNodeIsConnectedToNextRib)
                {
                    pathFound = true;
                    node = rib.FromNode;
                    break;
                }

                direction += step;
            }

            // No pair settled the orientation, either because there is a single rib or because
            // every pair shares both ends, so the end rib's raw FromNode or ToNode is returned.
            if (!pathFound)
            {
                if (isLast)
                {
                    return Ribs.Last().ToNode;
                }
                else
                {
                    return Ribs.First().FromNode;
                }
            }

            while (isLast ? direction <= ribs.Count - 1 : direction >= 0)
            {
                var rib = ribs[direction];
                // Each flip moves node to the rib's other end, so after the end rib it holds the
                // path's outer node.
                node = node == rib.FromNode ? rib.ToNode : rib.FromNode;
                direction -= step;
            }
            return node;
        }

    }
}
