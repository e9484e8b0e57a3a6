/*
 * Forwards loading, together with the merge flag, to the single AirService instance created on
 * first access.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class AirServiceLoadHandler : ILoadHandler
    {
        #region ILoadHandler Members

        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            AirService.Default.Load(dataProvider, mergeOption);
        }

        #endregion
    }
}
