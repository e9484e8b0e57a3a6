/*
 * Byte-sized explosion setup stages; None is 3, so the default value is SetupBeginOfTrack.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    public enum SetupExplosionStatus : byte
    {
        SetupBeginOfTrack,
        SetupEndOfTrack,
        Complete,
        None
    }
}
