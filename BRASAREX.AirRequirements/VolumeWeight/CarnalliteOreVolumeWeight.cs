/*
 * Passes carnallite ore as the name to the CH4VolumeWeight base, choosing English or Russian once,
 * when the object is constructed.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.VolumeWeight
{
    public sealed class CarnalliteOreVolumeWeight : CH4VolumeWeight
    {
        public CarnalliteOreVolumeWeight()
            : base(IoC.Language.IsEnglish ? "Carnallite ore" : "Карналлитовая руда") { }

    }
}
