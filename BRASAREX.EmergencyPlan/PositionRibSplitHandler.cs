/*
 * When a rib is split, copies each rib, escapeway and rescue-route link that the old rib has on a
 * position to the new rib, keeping the color flag, the reserve flag or the rescue party. The old
 * rib's links stay in place, so both pieces belong to the same positions. No state is kept between
 * calls, and Restore does nothing.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionRibSplitHandler : IRibSplitHandler
    {
        public void Split(IRib oldRib, IRib newRib)
        {
            if (oldRib == null) throw new ArgumentNullException("oldRib");
            if (newRib == null) throw new ArgumentNullException("newRib");

            // Positions are listed once and reused for all three passes.
            var positions = IoC.Scene.Nodes(Position.CodeValue).ToList();
            // The query is turned into a list before any AddRib call, so links added for newRib
            // are not read back while the loop runs.
            var linksForSplit = positions.SelectMany(p => PositionProperties.Ribs(p).ToList(), (p, l) => new { p, l })
                .Where(a => a.l.RibId == oldRib.Id)
                .Select(a => new { Position = a.p, a.l.HasPositionColor })
                 .ToList();
            foreach (var link in linksForSplit)
                PositionProperties.AddRib(link.Position, newRib, link.HasPositionColor);

            var escapewayForSplit = positions.SelectMany(p => PositionProperties.Escapeways(p).ToList(), (p, l) => new { p, l })
                .Where(a => a.l.RibId == oldRib.Id)
                .Select(a => new { Position = a.p, a.l.IsReserve })
                .ToList();
            foreach (var link in escapewayForSplit)
                PositionProperties.AddEscapeway(link.Position, newRib, link.IsReserve);

            // Each matching route link yields its own copy, so a rib on two parties' routes gives
            // the new rib both routes.
            var rescueRoutesForSplit = positions.SelectMany(p => PositionProperties.RescueRoutes(p).ToList(), (p, l) => new { p, l })
                .Where(a => a.l.RibId == oldRib.Id)
                .Select(a => new { Position = a.p, a.l.RescuePartyId })
                .ToList();
            foreach (var link in rescueRoutesForSplit)
                PositionProperties.AddRescueRoute(link.Position, newRib, link.RescuePartyId);
        }

        public void Restore() { }

        public IRibSplitHandler CreateNew() => new PositionRibSplitHandler();
    }
}
