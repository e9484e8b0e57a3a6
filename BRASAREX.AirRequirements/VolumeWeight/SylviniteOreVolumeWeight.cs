/*
 * Passes the localized name of sylvinite ore to CH4VolumeWeight, with the language checked only at
 * construction.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.VolumeWeight
{
    public sealed class SylviniteOreVolumeWeight : CH4VolumeWeight
    {
        public SylviniteOreVolumeWeight()
            : base(IoC.Language.IsEnglish ? "Sylvinite ore" : "Сильвинитовая руда")
        {
        }

    }
}
