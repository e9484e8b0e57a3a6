/*
 * Holds a path as an ordered chain of ribs, with index 0 as its start. Subclasses supply the
 * direction, the ribs a path must be built to from a given node, and their own copy. This class
 * owns the list: ribs are added at either end, read through a read-only view, and FirstEndNode
 * works out the start from the first two ribs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public abstract class ErPath
    {
        public abstract ErPathDirections Direction { get; }

        /// <summary>
        /// Выработки (или здания) движения, при которых нужно построить путь
        /// </summary>
        public abstract IEnumerable<IRib> TargetRibs(INode position);
        public abstract List<Tuple<string, string, HashSet<IRib>>> TargetRescueRibs(INode position);

        public abstract ErPath Clone();

        /// <summary>
        /// Руководящее звено бригады
        /// </summary>
        public string PartyName { get; set; }

        private readonly List<IRib> _ribs = new List<IRib>();

        public ErPath(params IRib[] ribs)
        {
            if (ribs == null)
            {
                throw new ArgumentNullException(nameof(ribs));
            }

            _ribs.AddRange(ribs);
        }

        /// <summary>
        /// A read-only wrapper over the live list: callers see later changes but can alter the path
        /// only through AddRibAfter, AddRibBefore and RemoveAll.
        /// </summary>
        public IList<IRib> Ribs => _ribs.AsReadOnly();
        public bool IsRescueRoutes { get; set; }

        /// <summary>
        /// Первая вершина у первой выработки
        /// </summary>
        public IRibEndNode FirstEndNode
        {
            get
            {
                // The path starts at the end of the first rib that is not shared with the second
                // rib. If the first rib's ToNode touches the second rib, the path leaves through
                // ToNode and so starts at FromNode; otherwise it starts at ToNode. A single rib
                // has no neighbour to compare with, so FromNode is used, and an empty path gives
                // null.
                if (_ribs.Count > 1)
                {
                    var rib = _ribs[0];
                    var nextRib = _ribs[1];
                    return rib.ToNode.IsConnectedTo(nextRib) ? rib.FromNode : rib.ToNode;
                }
                if (_ribs.Count == 1)
                {
                    return _ribs.First().FromNode;
                }
                return null;
            }
        }

        public void AddRibAfter(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            _ribs.Add(rib);
        }

        public void AddRibBefore(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            _ribs.Insert(0, rib);
        }

        public void RemoveAll()
        {
            _ribs.Clear();
        }
    }
}
