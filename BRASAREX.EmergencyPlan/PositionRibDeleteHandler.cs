/*
 * When a rib is deleted, removes its rib, escapeway and rescue-route links from every position
 * node and keeps copies, so that Restore can add them back to the same positions. Delete clears
 * and refills the three lists and records the rib. Restore therefore undoes only the most recent
 * Delete on this instance, and CreateNew gives a fresh instance with empty lists. Restore before
 * any Delete does nothing, because _rib is still null.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionRibDeleteHandler : IVisualObjectDeleteHandler
    {
        private readonly List<PositionRib> _positionLinks = new List<PositionRib>();
        private readonly List<PositionEscapeWay> _positionEscapeLinks = new List<PositionEscapeWay>();
        private readonly List<PositionRescueRoute> _positionRescueRoutes = new List<PositionRescueRoute>();
        private IRib _rib;
        public double Priority => 1d;
        public bool IsForInnerSelection => false;


        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public bool Delete(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            _rib = visualObject as IRib;
            // A non-rib object sets _rib to null and returns false. A later Restore then re-adds
            // nothing, even if the lists still hold links from an earlier Delete.
            if (_rib == null) return false;
            // All position nodes are scanned, since any of them may link to the rib.
            var positions = IoC.Scene.Nodes(Position.CodeValue);

            // Clearing the lists drops links from an earlier Delete, so Restore never adds them
            // twice.
            _positionLinks.Clear();
            _positionEscapeLinks.Clear();
            _positionRescueRoutes.Clear();

            foreach (var position in positions)
            {
                var posRibs = PositionProperties.Ribs(position);
                foreach (var posRib in posRibs)
                {
                    if (posRib.RibId == _rib.Id)
                    {
                        _positionLinks.Add(posRib);
                        PositionProperties.RemoveRib(position, _rib.Id);
                    }
                }

                var posEscaps = PositionProperties.Escapeways(position);
                foreach (var posEsc in posEscaps)
                {
                    if (posEsc.RibId == _rib.Id)
                    {
                        _positionEscapeLinks.Add(posEsc);
                        PositionProperties.RemoveEscapeway(position, _rib.Id);
                    }
                }

                var posRecus = PositionProperties.RescueRoutes(position);
                foreach (var posRecu in posRecus)
                {
                    if (posRecu.RibId == _rib.Id)
                    {
                        _positionRescueRoutes.Add(posRecu);
                        // Removal is keyed by rescue party as well as rib, because one rib can lie
                        // on the routes of several parties, each stored as its own link.
                        PositionProperties.RemoveRescueRoute(position, _rib.Id, posRecu.RescuePartyId);
                    }
                }
            }
            // Returns true even when no position linked to the rib; a rib with no links simply has
            // nothing to restore.
            return true;
        }

        public void Restore()
        {
            if (_rib == null) return;
            foreach (var line in _positionLinks)
                PositionProperties.AddRib(line.Position, _rib, line.HasPositionColor);
            foreach (var line in _positionEscapeLinks)
                PositionProperties.AddEscapeway(line.Position, _rib, line.IsReserve);  
            foreach (var route in _positionRescueRoutes)
                PositionProperties.AddRescueRoute(route.Position, _rib, route.RescuePartyId);
        }

        public IVisualObjectDeleteHandler CreateNew() => new PositionRibDeleteHandler();
    }
}
