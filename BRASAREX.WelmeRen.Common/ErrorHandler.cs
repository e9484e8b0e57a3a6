using System;
using NLog;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Runs an action that may fail on a setting, a file or the database. A failure is logged;
    /// file and database failures are also shown to the user. The result tells whether it ran
    /// through.
    /// </summary>
    public static class ErrorHandler
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public static bool TryReadSettings(Action action) => TryExecute(action, false);

        /// <summary>
        /// The value read, or the type's default when reading fails.
        /// </summary>
        public static T TryReadSettingsEx<T>(Func<T> read)
        {
            var result = default(T);
            TryExecute(() => result = read(), false);
            return result;
        }

        public static bool TrySaveSettings(Action action) => TryExecute(action, false);

        public static bool TryExecuteFileAction(Action action) => TryExecute(action, true);

        public static bool TryExecuteDbAction(Action action) => TryExecute(action, true);

        private static bool TryExecute(Action action, bool showError)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                if (showError)
                    IoC.MessageBox?.ShowError(ex.Message);
                return false;
            }
        }
    }
}
