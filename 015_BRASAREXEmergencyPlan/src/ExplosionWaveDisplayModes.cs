using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Transporation;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosionWaveDisplayModes
    {
        ExplosionWaveIsNotSet,
        ExplosionWaveIsSet,
    }
}
