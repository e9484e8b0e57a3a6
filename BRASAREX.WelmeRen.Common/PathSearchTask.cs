/*
 * Finds a route through ribs joined at end nodes with a shortest-first search, then rebuilds the
 * route from marks stored on the nodes. SearchPath resets every node of every scene rib. It then
 * expands pending steps in order of total length, recording on each node its best length and the
 * rib it was reached by. Path walks those recorded ribs back from the end rib, so it reads the
 * marks of the last SearchPath call, and the next call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public class PathSearchTask
    {
        /// <summary>
        /// Once the pending-step list reaches this size, the search gives up and reports no path;
        /// it is also the list's initial capacity.
        /// </summary>
        public const int MaxPathSearchLimit = 10000;
        private const string PreviousRibProperty = "PrevRib";
        private const string PathLengthProperty = "PathL";

        /// <summary>
        /// Returns 0 only for a node with no stored length; the reset gives every node of a scene
        /// rib double.MaxValue instead.
        /// </summary>
        private static double NodePathLength(IRibEndNode endNode)
        {
            if (endNode[PathLengthProperty] == null)
            {
                return 0;
            }
            return (double)endNode[PathLengthProperty];
        }

        /// <summary>
        /// Returns the rib through which the search last reached the node, or null if none was
        /// recorded.
        /// </summary>
        public static IRib NodePreviousRib(IRibEndNode endNode)
        {
            if (endNode[PreviousRibProperty] == null)
            {
                return null;
            }
            return (IRib)endNode[PreviousRibProperty];
        }

        /// <summary>
        /// Marks every end node as unreached: infinite length and no previous rib. Nodes shared by
        /// several ribs are simply reset more than once.
        /// </summary>
        private static void MarkAllRibsAsNotPassed()
        {
            var ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var fromNode = rib.FromNode;
                var toNode = rib.ToNode;
                fromNode[PathLengthProperty] = double.MaxValue;
                toNode[PathLengthProperty] = double.MaxValue;
                fromNode[PreviousRibProperty] = null;
                toNode[PreviousRibProperty] = null;
            }
        }

        /// <summary>
        /// Returns true once endRib is met with a positive length, either as the step being
        /// expanded or as a rib next to the expanded node. Returns false when the pending list runs
        /// empty or reaches MaxPathSearchLimit.
        /// </summary>
        public static bool SearchPath(IRib startRib, IRib endRib, IRibEndNode startEndNode, Func<IRibEndNode, IRib, bool> ribIsPassable = null, List<IRib> notPassableRids = null)
        {
            MarkAllRibsAsNotPassed();
            var pathData = new List<PathInfo>(PathSearchTask.MaxPathSearchLimit);
            // The seed step enters startEndNode by startRib at length 0, and the length > 0 checks
            // below keep the start rib from counting as the end straight away.
            pathData.Add(new PathInfo
            {
                NextEndNode = startEndNode,
                PathRib = startRib,
                TotalPathLength = 0,
            });
            IRib lastPathRib = null;
            while (true)
            {
                if (pathData.Count >= PathSearchTask.MaxPathSearchLimit)
                {
                    return false;
                }
                var currentPath = pathData.FirstOrDefault();
                if (currentPath == null)
                {
                    return false;
                }
                pathData.Remove(currentPath);
                var currentRib = currentPath.PathRib;
                if (notPassableRids != null && notPassableRids.Count > 0)
                {
                    if (notPassableRids.Any(a => a.Id.Equals(currentRib.Id)))
                    {
                        continue;
                    }
                }
                // Only the step expanded just before is compared, so a repeated rib is skipped
                // only when it comes straight after itself.
                if (lastPathRib != null)
                {
                    if (currentRib.Id == lastPathRib.Id)
                    {
                        continue;
                    }
                }
                lastPathRib = currentRib;
                var currentNode = currentPath.NextEndNode;
                //We do not search in circular ribs
                if (currentRib.FromNode == currentRib.ToNode)
                {
                    continue;
                }
                if (currentRib.Id == endRib.Id && currentPath.TotalPathLength > 0)
                {
                    return true;
                }
                // A node already reached by a strictly shorter route is not expanded again, but a
                // route of equal length is.
                if (NodePathLength(currentNode) < currentPath.TotalPathLength)
                {
                    continue;
                }
                currentNode[PathLengthProperty] = currentPath.TotalPathLength;
                currentNode[PreviousRibProperty] = currentRib;
                var adjRibList = currentNode.AdjacentRibs.ToList();
                for (int i = adjRibList.Count, j = 0; j < i; j++)
                {
                    var adjacentRib = adjRibList[j];
                    // Stopping here leaves the end rib unexpanded, so only this side's node has a
                    // previous rib; Path(startRib, endRib) copes by checking both ends.
                    if (adjacentRib.Id == endRib.Id && currentPath.TotalPathLength > 0)
                    {
                        return true;
                    }
                    if (adjacentRib.Id == currentRib.Id)
                    {
                        continue;
                    }
                    if (IsDuplicatedRibs(currentRib, adjacentRib))
                    {
                        continue;
                    }

                    if (notPassableRids != null && notPassableRids.Count > 0)
                    {
                        if (notPassableRids.Any(a => a.Id.Equals(adjacentRib.Id)))
                        {
                            continue;
                        }
                    }

                    if (ribIsPassable != null && ribIsPassable(currentNode, adjacentRib) == false)
                    {
                        continue;
                    }
                    // The new step targets the end of the adjacent rib that is not the current
                    // node, and adds the rib's RealLength to the running total.
                    InsertPathData(pathData, new PathInfo()
                   {
                       PathRib = adjacentRib,
                       NextEndNode = (adjacentRib.FromNode.Id != currentNode.Id) ? adjacentRib.FromNode : adjacentRib.ToNode,
                       TotalPathLength = currentPath.TotalPathLength + adjacentRib.RealLength(),
                   });
                }
            }
        }

        /// <summary>
        /// Two ribs match when their from nodes agree within 0.01 in X, Y and elevation, and their
        /// to nodes agree the same way. They must also have equal segment counts, with every pair
        /// of segment middle points within 1.5 in X and Y. From is only compared with from.
        /// </summary>
        private static bool IsDuplicatedRibs(IRib currentRib, IRib adjacentRib)
        {
            const double eps = 0.01;
            const double epsSegmentMiddlePoint = 1.5;
            if (Math.Abs(currentRib.FromNode.Location.X - adjacentRib.FromNode.Location.X) < eps)
            {
                if (Math.Abs(currentRib.FromNode.Location.Y - adjacentRib.FromNode.Location.Y) < eps
                    && Math.Abs(currentRib.FromNode.Elevation - adjacentRib.FromNode.Elevation) < eps)
                {
                    if (Math.Abs(currentRib.ToNode.Location.X - adjacentRib.ToNode.Location.X) < eps)
                    {
                        if (Math.Abs(currentRib.ToNode.Location.Y - adjacentRib.ToNode.Location.Y) < eps
                            && Math.Abs(currentRib.ToNode.Elevation - adjacentRib.ToNode.Elevation) < eps)
                        {
                            if (currentRib.Segments.Count == adjacentRib.Segments.Count)
                            {
                                var same = true;
                                for (int i = 0; i < currentRib.Segments.Count; i++)
                                {
                                    var s1 = currentRib.Segments[i];
                                    var s2 = adjacentRib.Segments[i];
                                    if (Math.Abs(s1.MiddlePoint.X - s2.MiddlePoint.X) < epsSegmentMiddlePoint)
                                    {
                                        if (Math.Abs(s1.MiddlePoint.Y - s2.MiddlePoint.Y) < epsSegmentMiddlePoint)
                                        {
                                            continue;
                                        }
                                    }
                                    same = false;
                                    break;
                                }
                                return same;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses a binary search to keep the list sorted by TotalPathLength. The window shrinks to
        /// at most two entries, and the new entry goes before the first longer one, so ties keep
        /// first-in, first-out order. Example: for 1,3,5,7 and a new 4, middle 3 moves min to 1,
        /// middle 5 moves max to 2, and 4 lands at index 2.
        /// </summary>
        private static void InsertPathData(List<PathInfo> pathData, PathInfo newPathInfo)
        {
            var length = newPathInfo.TotalPathLength;

            var count = pathData.Count;
            var bst = false;
            var minIdx = 0;
            var maxIdx = count - 1;
            while (maxIdx >= minIdx)
            {
                var mdlIdx = (maxIdx + minIdx) / 2;
                var diData = pathData[mdlIdx];
                var midlLength = diData.TotalPathLength;
                if ((maxIdx - minIdx) <= 1)
                {
                    if (pathData[minIdx].TotalPathLength > length)
                    {
                        pathData.Insert(minIdx, newPathInfo);
                    }
                    else if (length < pathData[maxIdx].TotalPathLength)
                    {
                        pathData.Insert(maxIdx, newPathInfo);
                    }
                    else
                    {
                        pathData.Insert(maxIdx + 1, newPathInfo);
                    }

                    bst = true;
                    break;
                }
                if (length < midlLength)
                {
                    maxIdx = mdlIdx;
                }
                else
                {
                    minIdx = mdlIdx;
                }
            }
            if (!bst)
            {
                if (pathData.Count < MaxPathSearchLimit)
                {
                    pathData.Add(newPathInfo);
                }
            }
        }

        /// <summary>
        /// Walks back from ribEndNode along the recorded ribs, stepping to each rib's other end,
        /// and prepends each one so the list runs start to end. It stops at startRib, which is left
        /// out, or at a node with no recorded rib.
        /// </summary>
        public static IList<IRib> Path(IRibEndNode ribEndNode, IRib startRib)
        {
            var tempResult = new List<IRib>();
            IRib prevRib;
            do
            {
                prevRib = PathSearchTask.NodePreviousRib(ribEndNode);
                if (prevRib != null)
                {
                    if (prevRib.Id == startRib.Id)
                    {
                        break;
                    }
                    tempResult.Insert(0, prevRib);
                    ribEndNode = (prevRib.FromNode.Id != ribEndNode.Id) ? prevRib.FromNode : prevRib.ToNode;
                }
            }
            while (prevRib != null);
            return tempResult;
        }

        /// <summary>
        /// Starts from whichever end of endRib was marked, preferring FromNode, and appends endRib
        /// if the walk did not already add it. If neither end was marked, the list is empty.
        /// </summary>
        public static IList<IRib> Path(IRib startRib, IRib endRib)
        {
            IList<IRib> res = new List<IRib>();

            if (PathSearchTask.NodePreviousRib(endRib.FromNode) != null)
            {
                res = Path(endRib.FromNode, startRib);

                if (!res.Contains(endRib))
                {
                    res.Add(endRib);
                }
            }
            else if (PathSearchTask.NodePreviousRib(endRib.ToNode) != null)
            {
                res = Path(endRib.ToNode, startRib);

                if (!res.Contains(endRib))
                {
                    res.Add(endRib);
                }
            }

            return res;
        }
    }
}
