using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Возврат клиентской лицензии: ключи, выданные сервером, забываются, все копии программы закрываются без сохранения
	/// </summary>
	internal class WithdrawActivationTask
	{
		/// <summary>
		/// Запущенные копии программы, включая текущую
		/// </summary>
		public static IEnumerable<Process> RunningCopies()
		{
			return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
		}

		public void Withdraw()
		{
			if (!ActivationService.Default.PaidModules.Any())
			{
				IoC.MessageBox?.ShowMessage(IoC.LanguageIsEnglish ? "There is no client license to return" : "Нет клиентской лицензии для возврата");
				return;
			}
			ActivationService.Default.Withdraw();
			var currentId = Process.GetCurrentProcess().Id;
			foreach (var copy in RunningCopies().Where(p => p.Id != currentId))
				copy.Kill();
			Application.Current.Shutdown();
		}
	}
}
