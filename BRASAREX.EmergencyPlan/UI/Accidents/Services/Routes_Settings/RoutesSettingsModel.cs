/*
 * Binding wrapper over one RouteSettings. Route and RescueParty read and write straight through to
 * it, and Data returns that same instance, so a change made either way shows in both.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Routes_Settings
{
    public class RoutesSettingsModel
    {
        private RouteSettings _data = new RouteSettings();

        public string Route { get => _data.Route; set => _data.Route = value; }
        public string RescueParty { get => _data.RescueParty; set => _data.RescueParty = value; }

        public RouteSettings Data => _data;
    }
}
