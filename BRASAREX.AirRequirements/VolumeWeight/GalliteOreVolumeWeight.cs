/*
 * Names gallite ore for the CH4VolumeWeight base, and the language is read only at construction.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.VolumeWeight
{
    public sealed class GalliteOreVolumeWeight : CH4VolumeWeight
    {
        public GalliteOreVolumeWeight()
            : base(IoC.Language.IsEnglish ? "Gallite ore" : "Галлитовая руда")
        { }

    }
}
