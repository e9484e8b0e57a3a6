using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Запуск программы: главное окно (его WindowLoaded собирает программу через IoC); первый аргумент - файл схемы
	/// </summary>
	internal class App : Application
	{
		public static App Default { get; private set; }

		public string InitialFileName { get; private set; }

		[STAThread]
		public static void Main(string[] args)
		{
			Default = new App { InitialFileName = args.FirstOrDefault() };
			// Текущий язык интерфейса (тексты модулей и разметки берутся из него)
			IoC.Language.Initialize(ShellOptions.Default.CurrentUILanguageId);
			Default.Run(new MainWindow());
		}
	}
}
