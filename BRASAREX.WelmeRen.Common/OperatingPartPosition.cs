/*
 * Groups precautions, routes and an accident-path text. Copy returns a deep copy in which each
 * precaution and each route is cloned through its own Clone.
 */
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class OperatingPartPosition : ICopiedData
    {
        public List<PrecautionsData> Precautions { get; set; }
        public List<RouteSettings> Routes { get; set; }
        public string AccidentPaths { get; set; }

        private OperatingPartPosition Clone()
        {
            List<PrecautionsData> pos = new List<PrecautionsData>();
            // Precautions and Routes must both be set and hold no null items, because both are
            // enumerated and Clone is called on every item.
            foreach (PrecautionsData precaution in Precautions)
            {
                pos.Add(precaution.Clone());
            }
            List<RouteSettings> ros = new List<RouteSettings>();
            foreach (RouteSettings route in Routes)
            {
                ros.Add(route.Clone());
            }
            return new OperatingPartPosition {Precautions = pos, AccidentPaths = AccidentPaths, Routes = ros};
        }

        public ICopiedData Copy()
        {
            return Clone();
        }
    }
}
