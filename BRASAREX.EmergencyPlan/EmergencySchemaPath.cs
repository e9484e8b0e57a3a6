/*
 * Builds an emergency route as an ordered chain of rib sub-paths, where each added rib is joined
 * to the chain by a path search over the scene. The first rib seeds the chain on its own. The
 * second is reached from whichever end of the first rib gives the shorter connection. Later ribs
 * are searched from the chain's current last end node. The non-passable ribs collected at
 * construction go into every search. FirstEndNode, LastEndNode and Ribs read the flattened chain,
 * and the remove methods trim it per sub-path or per rib.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    public class EmergencySchemaPath
    {
        /// <summary>
        /// One inner list per successful AddRib call, so the last entry is exactly what
        /// RemoveLastRibPath undoes; empty inner lists are not kept.
        /// </summary>
        private readonly List<List<IRib>> _ribs = new List<List<IRib>>();
        /// <summary>
        /// Filled once by the constructor from the scene at that moment, so later scene changes are
        /// not reflected until a new path object is created.
        /// </summary>
        public List<IRib> NotPassableRibs { get; set; } = new List<IRib>();

        public IList<IRib> Ribs
        {
            // Builds a new flattened list on every read, so changing the result does not change
            // the path; the end-node properties call this repeatedly.
            get
            {
                var ribs = new List<IRib>();
                for (int i = 0; i < _ribs.Count; i++)
                {
                    var ribList = _ribs[i];
                    ribs.AddRange(ribList);
                }

                return ribs;
            }
        }

        /// <summary>
        /// Unlike Ribs, this returns the internal list itself, so callers can alter the chain
        /// through it.
        /// </summary>
        public List<List<IRib>> PathRibs => _ribs;

        public IRibEndNode FirstEndNode
        {
            // The start is the end of the first rib not shared with the second rib: if the first
            // rib's ToNode touches the second rib, the walk starts at FromNode. A single rib
            // starts at FromNode; an empty path gives null.
            get
            {
                IList<IRib> ribs = Ribs;
                if (ribs.Count > 1)
                {
                    IRib firstRib = ribs[0];
                    IRib secondRib = ribs[1];

                    return firstRib.ToNode.IsConnectedTo(secondRib) ? firstRib.FromNode : firstRib.ToNode;
                }
                else if (ribs.Count == 1)
                {
                    IRib rib = ribs.First();

                    return rib.FromNode;
                }

                return null;
            }
        }

        public IRibEndNode LastEndNode
        {
            // Mirror of FirstEndNode: the end of the last rib not touching the previous rib; a
            // single rib ends at ToNode, an empty path gives null.
            get
            {
                IList<IRib> ribs = Ribs;
                if (ribs.Count > 1)
                {
                    IRib lastRib = ribs[ribs.Count - 1];
                    IRib prevRib = ribs[ribs.Count - 2];

                    return lastRib.ToNode.IsConnectedTo(prevRib) ? lastRib.FromNode : lastRib.ToNode;
                }
                else if (ribs.Count == 1)
                {
                    IRib rib = ribs.First();

                    return rib.ToNode;
                }

                return null;
            }
        }

        public EmergencySchemaPath()
        {
            PrepareNotPassableRibs();
        }

        private void PrepareNotPassableRibs()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                if (NotPassableRibTemplate.RibIsNotPassable(rib))
                {
                    NotPassableRibs.Add(rib);
                }
            }
        }

        /// <summary>
        /// Returns false when no connecting path is found, and the chain is then left unchanged;
        /// the first rib is always accepted without a search.
        /// </summary>
        public bool AddRib(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter = null, Func<IRibEndNode, IRib, bool> firstRibEndNodeFilter = null)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (_ribs.Count == 0)
            {
                _ribs.Add(new List<IRib> { rib });

                return true;
            }

            bool ribAdded = false;
            // Ribs.Count is the flattened count, so after one call that added a multi-rib
            // connection the multi-rib branch is used.
            if (Ribs.Count > 1)
            {
                ribAdded = AddRibForMultiRibPath(rib, pathFilter);
            }
            else
            {
                ribAdded = AddRibForOneRibPath(rib, pathFilter, firstRibEndNodeFilter);
            }

            return ribAdded;
        }

        /// <summary>
        /// Searches from both ends of the lone rib, each end optionally skipped by
        /// firstRibEndNodeFilter, and keeps the shorter result. Example: 3 ribs via ToNode against
        /// 5 via FromNode keeps the ToNode path; a tie also keeps ToNode.
        /// </summary>
        private bool AddRibForOneRibPath(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter, Func<IRibEndNode, IRib, bool> firstRibEndNodeFilter)
        {
            IRib firstRib = Ribs.First();
            bool firstRibPathToNodeSearchResult = false;
            List<IRib> toNodePath = null;
            if (firstRibEndNodeFilter == null || firstRibEndNodeFilter(firstRib.ToNode, firstRib))
            {
                firstRibPathToNodeSearchResult = PathSearchTask.SearchPath(firstRib, rib, firstRib.ToNode, pathFilter, NotPassableRibs);
            }
            
            if (firstRibPathToNodeSearchResult)
            {
                // Path is read right after each SearchPath call, since both reads pass the same
                // ribs and only the search in between differs.
                toNodePath = PathSearchTask.Path(firstRib, rib).ToList();
            }

            bool firstRibPathFromNodeSearchResult = false;
            List<IRib> fromNodePath = null;
            if (firstRibEndNodeFilter == null || firstRibEndNodeFilter(firstRib.FromNode, firstRib))
            {
                firstRibPathFromNodeSearchResult = PathSearchTask.SearchPath(firstRib, rib, firstRib.FromNode, pathFilter, NotPassableRibs);
            }
            if (firstRibPathFromNodeSearchResult)
            {
                fromNodePath = PathSearchTask.Path(firstRib, rib).ToList();
            }

            if (toNodePath != null && fromNodePath == null)
            {
                _ribs.Add(toNodePath);
            }
            else if (toNodePath == null && fromNodePath != null)
            {
                _ribs.Add(fromNodePath);
            }
            else if (toNodePath != null && fromNodePath != null)
            {
                if (toNodePath.Count <= fromNodePath.Count)
                {
                    _ribs.Add(toNodePath);
                }
                else
                {
                    _ribs.Add(fromNodePath);
                }
            }

            return fromNodePath != null || toNodePath != null;
        }

        /// <summary>
        /// Searches onward from LastEndNode first, then from the opposite end of the last rib if
        /// that fails; the filter adds an Id comparison against previousRib in front of pathFilter.
        /// </summary>
        private bool AddRibForMultiRibPath(IRib rib, Func<IRibEndNode, IRib, bool> pathFilter)
        {
            IRib previousRib = Ribs.Last();

            IRibEndNode firstEndNode = LastEndNode;

            bool result = PathSearchTask.SearchPath(previousRib, rib, firstEndNode,
                (r, node) => r.Id != previousRib.Id && (pathFilter == null || pathFilter(r, node)), NotPassableRibs);
            if (!result)
            {
                result = PathSearchTask.SearchPath(previousRib, rib,
                    firstEndNode == previousRib.ToNode ? previousRib.FromNode : previousRib.ToNode,
                    (r, node) => r.Id != previousRib.Id && (pathFilter == null || pathFilter(r, node)), NotPassableRibs);
            }

            if (result)
            {
                List<IRib> path = PathSearchTask.Path(previousRib, rib).ToList();
                _ribs.Add(path);
            }

            return result;
        }

        public void RemoveLastRibPath()
        {
            if (_ribs.Count > 0)
            {
                _ribs.RemoveAt(_ribs.Count - 1);
            }
        }

        public void RemoveAllRibPath()
        {
            _ribs.Clear();
        }

        /// <summary>
        /// Removes only the first match, in the first sub-path containing it, then drops emptied
        /// sub-paths so AddRib's empty-chain check stays accurate.
        /// </summary>
        public void RemoveRibFromPath(IRib rib)
        {
            if (rib == null)
            {
                return;
            }

            foreach (var ribPath in _ribs)
            {
                int index = ribPath.IndexOf(rib);
                if (index >= 0)
                {
                    ribPath.RemoveAt(index);
                    break;
                }
            }

            _ribs.RemoveAll(item => item.Count == 0);
        }
    }
}
