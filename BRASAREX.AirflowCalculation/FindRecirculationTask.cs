/*
 * Counts recirculation paths in the scene's rib network and marks every rib that lies on one. Run
 * clears all marks, then starts a search from each rib not yet seen. It records the ribs of every
 * path it finds so those ribs never start a search of their own. Each path found adds one to the
 * returned count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Вычисление рециркуляций.
    /// </summary>
    internal class FindRecirculationTask
    {
        /// <summary>
        /// Минимальный учитываемый расход воздуха.
        /// </summary>
        public const double MinQ = 0.1;
        /// <summary>
        /// Reset at the start of each Run, so an instance can be reused; it goes up by one per path
        /// found.
        /// </summary>
        private int _recirculationPathCount;
        private readonly Dictionary<Guid, IRib> _recirculationPathRibs = new Dictionary<Guid, IRib>();
        
        /// <summary>
        /// Расчет рециркуляций.
        /// </summary>
        /// <returns> Количество найденных рециркуляций. </returns>
        public int Run()
        {
            _recirculationPathCount = 0;
            var ribs = IoC.Scene.Ribs().ToList();
            ribs.ForEach(r => r.SetHasRecirculation(false));
            var resultPathList = new Dictionary<Guid, IRib>();
            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var ribId = rib.Id;
                if (!resultPathList.ContainsKey(ribId))
                {
                    resultPathList.Add(ribId, rib);
                    // The search begins at the node where the rib's flow enters: ToNode for
                    // positive Q, FromNode for negative or zero Q.
                    var searchNode = (rib.Q > 0) ? rib.ToNode : rib.FromNode;
                    var found = PathSearchTask.SearchPath (rib, rib, searchNode, (endNode, r) =>
                    {
                        // Only ribs carrying at least MinQ out of the reached node are accepted.
                        // With Q = 0.5 the node must be FromNode, with Q = -0.5 it must be ToNode,
                        // and a magnitude below 0.1 is never accepted.
                        if (r.Q >= MinQ && endNode == r.FromNode)
                        {
                            return true;
                        }
                        if (r.Q <= -MinQ && endNode == r.ToNode)
                        {
                            return true;
                        }
                        return false;
                    }, null);
                    if (found)
                    {
                        // The path is read from the start rib's other end, the node its flow comes
                        // from.
                        var path = rib.ToNode == searchNode ? rib.FromNode : rib.ToNode;
                        var pathRibs = PathSearchTask.Path(path, rib);
                        for (var j = 0; j < pathRibs.Count; j++)
                        {
                            var pathRib = pathRibs[j];
                            var pathId = pathRib.Id;
                            if (!resultPathList.ContainsKey(pathId))
                            {
                                resultPathList.Add(pathId, pathRib);
                            }
                            // Ribs already recorded by an earlier path are marked again; the
                            // dictionary check only prevents duplicate keys.
                            pathRib.SetHasRecirculation(true);
                        }
                        rib.SetHasRecirculation(true);
                        _recirculationPathCount++;
                    }
                    UIHelpers.UpdateUI();    
                }
            }
            return _recirculationPathCount;
        }
    }
}
