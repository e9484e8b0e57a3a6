/*
 * Associates the program's schema file extension with the running executable for the current
 * Windows user. It writes the extension key and a ProgId open command under HKCU\Software\Classes,
 * then lets the base command finish.
 */
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда "Register the *.brasarex file extension": файлы схем открываются программой (HKCU, Windows).
    /// </summary>
    internal class RegisterFileExtensionCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("b5e2d8a4-6c1f-4f0e-8d3a-9e7c2b4a1f60");

        private const string ProgId = "BRASAREX.Schema";

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Register the *.brasarex file extension" : "Регистрация расширения *.brasarex";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            var exe = Process.GetCurrentProcess().MainModule.FileName;
            // The default value of the extension key names the ProgId, and the shell uses that
            // ProgId to find the open command below.
            using (var ext = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + new DataProvider().FileExtension))
                ext.SetValue("", ProgId);
            using (var command = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + ProgId + @"\shell\open\command"))
                command.SetValue("", $"\"{exe}\" \"%1\"");
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
