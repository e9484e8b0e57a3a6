using System;
using System.Linq;
using System.Windows;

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
			Default.Run(new MainWindow());
		}
	}
}
