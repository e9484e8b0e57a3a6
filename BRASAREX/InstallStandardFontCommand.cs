/*
 * Launches the system font installer for a font file shipped next to the executing assembly. If
 * the file is missing or the launch fails, it shows a localized error and stops. The base Execute
 * is called only after a successful launch.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class InstallStandardFontCommand : ShellCommandBase
	{
		public const string FontFileName = "gost_a.ttf";
		#region Класс состояния

		public static readonly Guid IdValue = new Guid("2a00d9a3-2bb0-4a46-8eb3-417c419a7556");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish ? "Установка шрифта по ГОСТ" : "Install the standard font";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		/// <summary>
		/// Builds the path from the executing assembly's folder and FontFileName, so the font file
		/// must sit in the same folder as the assembly.
		/// </summary>
		private static string FontFilePath()
		{
			var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return exePath + Path.DirectorySeparatorChar + FontFileName;
		}

		public override void Execute(object args)
		{
			string fontFilePath = FontFilePath();
			if (!File.Exists(fontFilePath))
			{
				var message = IoC.LanguageIsEnglish
				    ? "The font installation was cancelled because the corresponding font file doesn't exist in the application folder."
				    : "Чертежный шрифт невозможно установить, т.к. не найден соответствующий файл в папке с программой.";
				IoC.MessageBox.ShowError(message);
				return;
			}
			
			try
			{
				// UseShellExecute opens the font file with the shell's default handler for that
				// file type instead of starting it as a program.
				Process.Start(new ProcessStartInfo(fontFilePath) { UseShellExecute = true });
			}
			catch (Win32Exception exception)
			{
				// The exception's own message is appended after the localized lead-in, and the
				// command ends without calling the base Execute.
				var message = IoC.LanguageIsEnglish
				    ? "There was an error when trying to run the font installer.\n\n"
				    : "Не удалось запустить системный установщик шрифтов.\n\n";
				IoC.MessageBox.ShowError(message + exception.Message);
				return;
			}

			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
