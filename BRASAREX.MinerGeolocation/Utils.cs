using System.Data.Odbc;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.MinerGeolocation
{
    internal static class Utils
    {
        /// <summary>
        /// Opens a connection to the positioning database and closes it; a failure is shown to the user and gives false.
        /// </summary>
        public static bool TestConnection()
        {
            return ErrorHandler.TryExecuteDbAction(() =>
            {
                using (var connection = new OdbcConnection(PositioningSystemOptions.Default.ConnectionString))
                    connection.Open();
            });
        }
    }
}
