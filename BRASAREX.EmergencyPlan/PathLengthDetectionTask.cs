/*
 * Measures the longest route, in metres, from a position's ribs to the ends of one of its paths.
 * The position's ribs and the path ribs of the chosen type are looked up in the scene, and EndRibs
 * picks the path ribs where a route finishes. For every position rib, from each of its end nodes,
 * a search limited to path ribs runs to every end rib, and Calculate returns the largest length
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PathLengthDetectionTask
    {
        public enum PathTypes
        {
            Escapeways,
            ReserveEscapeways,
            RescueRoutes
        }

        private readonly PathTypes _pathType;
        public INode Position { get; private set; }

        /// <summary>
        /// Идентификатор спасательной дружины
        /// Если не указывать при вызове, то спасательная дружина не будет учитываться
        /// </summary>
        private readonly string _rescuePathId = "";

        public PathLengthDetectionTask(INode position, PathTypes pathType, string rescuePartyId = "")
        {
            if (position == null)
            {
                throw new ArgumentNullException(nameof(position));
            }

            // Null is rejected so that the equality test in PathRibs always has a string to
            // compare.
            if (rescuePartyId == null)
            {
                throw new ArgumentNullException(nameof(rescuePartyId));
            }

            Position = position;
            _pathType = pathType;
            _rescuePathId = rescuePartyId;
        }

        /// <summary>
        /// Entries whose id does not resolve to a scene rib are skipped.
        /// </summary>
        private IEnumerable<IRib> PositionRibs()
        {
            var scene = IoC.Scene;
            foreach (var positionRib in PositionProperties.Ribs(Position))
            {
                var rib = scene.Rib(positionRib.RibId);
                if (rib != null)
                {
                    yield return rib;
                }
            }
        }

        private IEnumerable<IRib> PathRibs()
        {
            var scene = IoC.Scene;
            // For escapeways, the IsReserve flag must match the requested type: Escapeways keeps
            // main routes and ReserveEscapeways keeps reserve ones.
            if (_pathType == PathTypes.Escapeways || _pathType == PathTypes.ReserveEscapeways)
            {
                foreach (var position in PositionProperties.Escapeways(Position))
                {
                    var rib = scene.Rib(position.RibId);
                    if (rib != null && position.IsReserve == (_pathType == PathTypes.ReserveEscapeways))
                    {
                        yield return rib;
                    }
                }
            }
            else if (_pathType == PathTypes.RescueRoutes)
            {
                foreach (var position in PositionProperties.RescueRoutes(Position))
                {
                    var rib = scene.Rib(position.RibId);
                    if (rib != null && position.RescuePartyId == _rescuePathId)
                    {
                        yield return rib;
                    }
                }
            }
        }

        /// <summary>
        /// Участки пути с выходом на поверхность или в транспортные выработки (без проверки на флаг Транспортная выработка)
        /// </summary>
        /// <param name="pathRibs">Все выработки пути</param>
        /// <param name="positionRibs">Все выработки участка</param>
        private IEnumerable<IRib> EndRibs(IDictionary<Guid, IRib> pathRibs, IDictionary<Guid, IRib> positionRibs)
        {
            foreach (var rib in pathRibs.Values)
            {
                var currentRib = rib;
                if (currentRib.FromNode.HasAtmosphere || currentRib.ToNode.HasAtmosphere)
                {
                    yield return currentRib;
                }
                if (!positionRibs.ContainsKey(currentRib.Id)) // Если выработка не принадлежит участку
                {
                    if (!currentRib.FromNode.AdjacentRibs // Если в одной из вершин нет других ветвей пути помимо текущей выработки
                            .Where(r => r.Id != currentRib.Id)
                            .Any(r => positionRibs.ContainsKey(r.Id)))
                    {
                        if (!currentRib.ToNode.AdjacentRibs
                            .Where(r => r.Id != currentRib.Id)
                            .Any(r => positionRibs.ContainsKey(r.Id)))
                        {
                            if (currentRib.FromNode.AdjacentRibs
                            .Where(r => r.Id != currentRib.Id)
                            .Any(r => pathRibs.ContainsKey(r.Id)) &&
                                currentRib.ToNode.AdjacentRibs
                            .Where(r => r.Id != currentRib.Id)
                            .Any(r => pathRibs.ContainsKey(r.Id)))
                            {
                                continue;
                            }
                            yield return currentRib;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод для расчета пути (в метрах)
        /// </summary>
        /// <param name="startRib">Начало пути</param>
        /// <param name="startRibNode">Вершина на первой выработке, которая входит в путь</param>
        /// <param name="endRib">Конец пути</param>
        private double PathLength(IRib startRib, IRibEndNode startRibNode, IRib endRib, IDictionary<Guid, IRib> pathRibs)
        {
            // The predicate limits the search to path ribs. Path is then read for the same start
            // and end ribs, and the RealLength of its ribs is summed.
            PathSearchTask.SearchPath(
                startRib,
                endRib,
                startRibNode,
                (endNode, rib) => pathRibs.ContainsKey(rib.Id));
            return PathSearchTask.Path(startRib, endRib).Sum(r => r.RealLength());
        }

        public double Calculate()
        {
            // ToDictionary throws if the same rib id appears twice. An empty position, path or end
            // set gives 0.
            var positionRibs = PositionRibs().ToDictionary(r => r.Id, r => r);
            if (!positionRibs.Any())
            {
                return 0;
            }

            var pathRibs = PathRibs().ToDictionary(r => r.Id, r => r);
            if (!pathRibs.Any())
            {
                return 0;
            }

            var lastRibs = EndRibs(pathRibs, positionRibs).ToList();
            if (!lastRibs.Any())
            {
                return 0;
            }

            var length = 0.0;
            // Each position rib is tried from both end nodes against every end rib, and the
            // maximum is kept. Example: lengths of 120, 150, 90 and 140 give 150.
            foreach (var rib in positionRibs.Values)
            {
                foreach (var endRib in lastRibs)
                {
                    var dist = PathLength(rib, rib.FromNode, endRib, pathRibs);
                    length = dist > length ? dist : length;
                    dist = PathLength(rib, rib.ToNode, endRib, pathRibs);
                    length = dist > length ? dist : length;
                }
            }

            return length;
        }
    }
}
