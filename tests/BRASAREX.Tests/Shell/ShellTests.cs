/*
 * Exercises shell services that need no WPF: the shared RecentFilesService, the module activation
 * form with ActivationService, and UpdatingService. The recent-file tests first load an empty
 * stored list to reset the shared instance. They then register real temporary files, because a
 * file that no longer exists is dropped. The licence test checks that a refused key leaves every
 * module without a key. The update test routes web requests through a proxy that cannot be reached
 * and expects the check to fail with no response.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.Shell
{
    /// <summary>
    /// The shell's (BRASAREX) WPF-free jobs: the recent files list, the licence key check, the update check.
    /// </summary>
    [Collection("IoC")]
    public class ShellTests
    {
        /// <summary>
        /// Each GetTempFileName call creates an empty file on disk, so every returned path exists
        /// when it is registered.
        /// </summary>
        private static string[] TempFiles(int count)
        {
            return Enumerable.Range(0, count).Select(i => Path.GetTempFileName()).ToArray();
        }

        [Fact]
        public void RecentFilesKeepTheTenLatestNewestFirstAndAreReadBackInOrder()
        {
            var service = RecentFilesService.Default;
            // Loading from an empty stored string starts the shared service from an empty list,
            // whatever earlier tests registered.
            service.LoadRecentFiles("");
            var files = TempFiles(11);

            foreach (var file in files)
                service.RegisterRecentFile(file);
            // Registering files[3] again moves it to the front instead of adding a duplicate.
            // Eleven files were registered and only ten are kept, so the oldest, files[0], is
            // gone, which gives the order 3, 10, 9 … 4, 2, 1.
            service.RegisterRecentFile(files[3]);

            var expected = new[] { 3, 10, 9, 8, 7, 6, 5, 4, 2, 1 }.Select(i => files[i]).ToArray();
            Assert.Equal(expected, service.RecentFiles.Select(f => f.FileName).ToArray());

            // The list round-trips through the string SaveRecentFiles returns and keeps the same
            // order.
            var stored = service.SaveRecentFiles();
            service.LoadRecentFiles(stored);
            Assert.Equal(expected, service.RecentFiles.Select(f => f.FileName).ToArray());
        }

        [Fact]
        public void RecentFileThatIsGoneIsDroppedWhenOpenedAgain()
        {
            var service = RecentFilesService.Default;
            service.LoadRecentFiles("");
            var files = TempFiles(2);
            service.RegisterRecentFile(files[0]);
            service.RegisterRecentFile(files[1]);

            // Once files[0] is deleted, registering it again removes it instead of moving it up. A
            // path that never existed is not added either, which leaves only files[1].
            File.Delete(files[0]);
            service.RegisterRecentFile(files[0]);
            service.RegisterRecentFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".brs"));

            Assert.Equal(new[] { files[1] }, service.RecentFiles.Select(f => f.FileName).ToArray());
        }

        [Fact]
        public void LicenceKeyIsRefusedAndNoModuleGetsAKey()
        {
            IoC.SkipAssemblyLoading = true;
            var form = new ModuleActivationFormVM { LicenseKey = "AAAA-BBBB-CCCC-DDDD" };

            // The assertions right after Execute rely on the key check having finished when the
            // command returns.
            form.CheckKeyCommand.Execute(null);

            Assert.Equal("Activation refused", form.ServerResponse);
            Assert.Empty(ActivationService.Default.PaidModules);
            Assert.Null(ActivationService.Default.ModuleLicenseKey(ModuleAvailabilityService.SchemeEditorModuleId));
            Assert.Equal("", ActivationService.Default.DefaultLicenseKey());
            Assert.Null(ActivationService.Default.ActivationEndDate);
        }

        [Fact]
        public void UpdateCheckWithoutTheLicensingServerSendsNothing()
        {
            var proxy = WebRequest.DefaultWebProxy;
            // Every request made through the default proxy goes to a local port the test treats as
            // unreachable, so the update check cannot reach the server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Assert.False(UpdatingService.Default.SendUpdatingRequestToServer(out var response));
                Assert.Null(response);
            }
            finally
            {
                // Puts the process-wide proxy back so later web requests are unaffected.
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
