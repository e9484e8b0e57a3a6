using System;

namespace BRASAREX
{
	/// <summary>
	/// Описание одной версии из журнала изменений (ответ сервера справочников, ключ "update")
	/// </summary>
	public class ChangeLog
	{
		public string Version { get; set; }

		public string Changes { get; set; }

		public DateTime Date { get; set; }

		public string DateFormatted { get; set; }
	}
}
