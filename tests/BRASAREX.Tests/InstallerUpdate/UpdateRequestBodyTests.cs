using System;
using System.IO.MemoryMappedFiles;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using BRASAREX.WelmeRen.Common;
using InstallerUpdateRallatec.Enums;
using InstallerUpdateRallatec.Models;
using SharedMemoryService = InstallerUpdateRallatec.Services.SharedMemoryService;
using Xunit;

namespace BRASAREX.Tests.InstallerUpdate
{
    /// <summary>
    /// The body of the update request: built from this machine, written as XML and read back.
    /// </summary>
    public class UpdateRequestBodyTests
    {
        /// <summary>
        /// Builds bodies while every web request goes to a proxy that refuses at once, so the
        /// public address lookup fails without waiting on the network.
        /// </summary>
        private static (UpdateRequestBodyDto, UpdateRequestBodyDto) BodiesWithoutNetwork()
        {
            var proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                return (new UpdateRequestBodyDto(), new UpdateRequestBodyDto());
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void RequestIsWrittenAndReadBack()
        {
            var (body, read) = BodiesWithoutNetwork();
            Assert.Equal("127.0.0.1", body.ClientIp);
            Assert.Equal(Environment.MachineName, body.MachineName);
            // Here the UI culture may be the invariant one, whose name is empty; Windows names one.
            body.MachineUICulture = "ru-RU";
            body.LicenseKeyStr = "KEY-0001";
            body.PackageTypeCode = (int)PackageTypeCodes.Beta;
            body.ForcedUpdate = true;
            body.InstalledPackageDate = new DateTime(2024, 3, 5, 14, 0, 0);

            Assert.True(read.TryToReadFromString(body.WriteToString()));

            Assert.Equal((body.MachineName, body.MachineKey, body.UserName, body.MachineUICulture, "KEY-0001", 1, true, body.InstalledPackageDate),
                (read.MachineName, read.MachineKey, read.UserName, read.MachineUICulture, read.LicenseKeyStr, read.PackageTypeCode, read.ForcedUpdate, read.InstalledPackageDate));

            // Without a key and a package date both are left out and read back as "" and null.
            body.LicenseKeyStr = null;
            body.InstalledPackageDate = null;
            Assert.True(read.TryToReadFromString(body.WriteToString()));
            Assert.Equal(("", (DateTime?)null), (read.LicenseKeyStr, read.InstalledPackageDate));
        }

        [Fact]
        public void AppendFailsWhenTheStoredFieldsCannotBeRead()
        {
            // Named maps need Windows: the service gets an unnamed map and mutex. The map's length
            // prefix (32767) runs past its end, so the read fails.
            var service = (SharedMemoryService)RuntimeHelpers.GetUninitializedObject(typeof(SharedMemoryService));
            using var mmf = MemoryMappedFile.CreateNew(null, 16);
            using (var view = mmf.CreateViewStream()) view.Write(new byte[] { 0xFF, 0xFF, 0x01 });
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(SharedMemoryService).GetField("_mmf", flags).SetValue(service, mmf);
            typeof(SharedMemoryService).GetField("_mutex", flags).SetValue(service, new Mutex());

            Assert.False(service.AppendToMappedFile("b", "2"));
            service.Dispose();
        }
    }
}
