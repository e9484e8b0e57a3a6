/*
 * Exposes the bug-reporting mail settings from the application's appSettings through one shared
 * instance, Default. Each property re-reads its key on every get and holds no state. A missing or
 * unparseable value gives an empty string, 0 or false instead of throwing.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.Text;

    internal class BugReportingOptions
    {
        public static BugReportingOptions Default { get; private set; }

        static BugReportingOptions()
        {
            Default = new BugReportingOptions();
        }

        public string DestinationEmailAddress
        {
            get { return ConfigurationManager.AppSettings["BugReporting.DestinationEmailAddress"] ?? ""; }
        }

        public string DestinationEmailPassword
        {
            get
            {
                // The setting holds the Base64 form of UTF-8 bytes. Text that is not valid Base64
                // makes Convert.FromBase64String throw FormatException.
                var value = Convert.FromBase64String(ConfigurationManager.AppSettings["BugReporting.DestinationEmailPassword"] ?? "");
                return Encoding.UTF8.GetString(value);
            }
        }

        public string SmtpServerAddress
        {
            get { return ConfigurationManager.AppSettings["BugReporting.SmtpServerAddress"] ?? ""; }
        }

        public int SmtpServerPort
        {
            get
            {
                var str = ConfigurationManager.AppSettings["BugReporting.SmtpServerPort"];
                if (string.IsNullOrEmpty(str))
                {
                    return 0;
                }

                int port;
                // NumberStyles.Any allows surrounding spaces, group separators and an all-zero
                // fraction. So "587.0" gives 587, while "587.5" fails and yields 0.
                return !int.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out port) ? 0 : port;
            }
        }

        public bool SmtpServerHasSslEnabled
        {
            get
            {
                var str = ConfigurationManager.AppSettings["BugReporting.SmtpServerHasSslEnabled"];
                if (string.IsNullOrEmpty(str))
                {
                    return false;
                }

                bool sslEnabled;
                // bool.TryParse accepts only "true" or "false", in any letter case, so a setting
                // of "1" or "yes" reads as false.
                return bool.TryParse(str, out sslEnabled) ? sslEnabled : false;
            }
        }
    }
}
