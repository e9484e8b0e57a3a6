/*
 * Forwards saving to the single shared AirService instance, so its state is written through that
 * one object.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class AirServiceSaveHandler : ISaveHandler
    {
        #region ISaveHandler Members

        public void Save(IDataProvider dataProvider)
        {
            AirService.Default.Save(dataProvider);
        }

        #endregion
    }
}
