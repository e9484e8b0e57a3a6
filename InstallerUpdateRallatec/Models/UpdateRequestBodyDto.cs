/*
 * Builds and serializes the body of an update request. The constructor fills machine name, machine
 * key, UI culture, user name and client IP from the running environment, logging most of them. The
 * license key, package type, forced flag and installed package date are left for the caller to
 * set. WriteXml emits all values as attributes of one updateRequest element, leaving out the
 * license key when it is empty and the package date when it is unset. ReadXml fills the same
 * properties back from those attributes, using empty strings, 0 or false when an attribute is
 * missing.
 */
using InstallerUpdateRallatec.Utility;
using BRASAREX.WelmeRen.Common;
using NLog;
using System;
using System.Globalization;
using System.Net;
using System.Xml;

namespace InstallerUpdateRallatec.Models
{
    /// <summary>
    /// Описывает тело сообщения с запросом на обновление
    /// </summary>
    public class UpdateRequestBodyDto : MessageBodyBase
    {
        /// <summary>
        /// Each construction makes a blocking HTTP request to learn the client's public address, so
        /// creating an instance waits on the network before it returns.
        /// </summary>
        public UpdateRequestBodyDto()
        {
            MachineName = Environment.MachineName;
            LogManager.GetCurrentClassLogger().Info($"MachineName: {MachineName}");
            MachineKey = EnvironmentHelper.CurrentMachineKey();
            LogManager.GetCurrentClassLogger().Info($"MachineKey: {MachineKey}");
            MachineUICulture = CultureInfo.CurrentUICulture.Name;
            LogManager.GetCurrentClassLogger().Info($"MachineUICulture: {MachineUICulture}");
            // Stored as domain and user joined by a slash, for example DOMAIN/user1.
            UserName = Environment.UserDomainName + "/" + Environment.UserName;
            try
            {
                var http = new WebClient();
                var content = http.DownloadString("http://ipv4.internet.yandex.net/internet/api/v0/ip");
                // Double quotes at either end of the response are removed, so a quoted body yields
                // the bare address text.
                content = content.Trim('"');
                ClientIp = content;
                // An empty response, including one made only of quotes, falls back to the loopback
                // address, so a successful download never leaves ClientIp empty.
                if (string.IsNullOrEmpty(ClientIp))
                {
                    ClientIp = "127.0.0.1";
                }
            }
            catch (Exception ex)
            {
                // Any failure of the download is logged by its message only, and the same loopback
                // fallback is used, so this step does not make the constructor throw.
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                ClientIp = "127.0.0.1";
            }
            LogManager.GetCurrentClassLogger().Info($"Client Ip: {ClientIp}");
        }

        public string ClientIp { get; set; }

        public string MachineName { get; set; }

        public string MachineKey { get; set; }

        public string MachineUICulture { get; set; }

        public string LicenseKeyStr { get; set; }

        public int PackageTypeCode { get; set; }

        public bool ForcedUpdate { get; set; }

        public string UserName { get; set; }

        public DateTime? InstalledPackageDate { get; set; }

        /// <summary>
        /// These names are shared by ReadXml and WriteXml, so changing one value changes what both
        /// methods read and write.
        /// </summary>
        public const string XmlTag = "updateRequest";
        public const string MachineNameAttribute = "machineName";
        public const string ClientIpAttribute = "clientIp";
        public const string MachineKeyAttribute = "machineKey";
        public const string MachineUICultureAttribute = "machineUICulture";
        public const string LicenseKeyStrAttribute = "licenseKey";
        public const string PackageTypeCodeAttribute = "packageType";
        public const string ForcedUpdateAttribute = "forcedUpdate";
        public const string InstalledPackageDateAttribute = "currentPackageDate";
        public const string UserNameAttribute = "userName";

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // Every string property gets an empty string instead of null when its attribute is
                // missing, so after reading, no string property is null.
                MachineName = XmlHelper.ReadStringAttribute(reader, MachineNameAttribute) ?? "";
                ClientIp = XmlHelper.ReadStringAttribute(reader, ClientIpAttribute) ?? "";
                MachineKey = XmlHelper.ReadStringAttribute(reader, MachineKeyAttribute) ?? "";
                MachineUICulture = XmlHelper.ReadStringAttribute(reader, MachineUICultureAttribute) ?? "";
                LicenseKeyStr = XmlHelper.ReadStringAttribute(reader, LicenseKeyStrAttribute, false) ?? "";
                PackageTypeCode = XmlHelper.ReadIntAttribute(reader, PackageTypeCodeAttribute, false) ?? 0;
                ForcedUpdate = XmlHelper.ReadBoolAttribute(reader, ForcedUpdateAttribute, false) ?? false;
                UserName = XmlHelper.ReadStringAttribute(reader, UserNameAttribute) ?? "";
                // No default is applied here: an absent date leaves the property null, which
                // mirrors WriteXml leaving the attribute out when the date is unset.
                InstalledPackageDate = XmlHelper.ReadDateTimeAttribute(reader, InstalledPackageDateAttribute, false);
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {

                writer.WriteAttributeString(MachineNameAttribute, MachineName ?? "");
                writer.WriteAttributeString(MachineKeyAttribute, MachineKey ?? "");
                writer.WriteAttributeString(ClientIpAttribute, ClientIp.ToString());
                writer.WriteAttributeString(MachineUICultureAttribute, MachineUICulture ?? "");
                writer.WriteAttributeString(UserNameAttribute, UserName ?? "");

                // The license key is written only when it is non-empty, so an empty key travels as
                // an absent attribute and ReadXml turns it back into an empty string.
                if (!string.IsNullOrEmpty(LicenseKeyStr))
                {
                    writer.WriteAttributeString(LicenseKeyStrAttribute, LicenseKeyStr ?? "");
                }

                // The invariant culture keeps the number format independent of the machine's
                // regional settings.
                writer.WriteAttributeString(PackageTypeCodeAttribute, PackageTypeCode.ToString(CultureInfo.InvariantCulture));
                // bool.ToString produces "True" or "False".
                writer.WriteAttributeString(ForcedUpdateAttribute, ForcedUpdate.ToString());

                if (InstalledPackageDate.HasValue)
                {
                    // Invariant culture formats the date as month/day/year followed by the time,
                    // whatever the machine's culture is.
                    writer.WriteAttributeString(InstalledPackageDateAttribute, InstalledPackageDate.Value.ToString(CultureInfo.InvariantCulture));
                }
            });
        }
    }
}
