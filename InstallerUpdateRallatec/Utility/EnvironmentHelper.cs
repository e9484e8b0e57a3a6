using System;
using System.Security.Cryptography;
using System.Text;

namespace InstallerUpdateRallatec.Utility
{
    /// <summary>
    /// Сведения о компьютере, на котором запущена программа.
    /// </summary>
    public static class EnvironmentHelper
    {
        /// <summary>
        /// Ключ компьютера: хеш имени компьютера и версии ОС, один и тот же при каждом запуске.
        /// </summary>
        public static string CurrentMachineKey()
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.OSVersion.VersionString));
                return BitConverter.ToString(hash, 0, 16).Replace("-", "");
            }
        }
    }
}
