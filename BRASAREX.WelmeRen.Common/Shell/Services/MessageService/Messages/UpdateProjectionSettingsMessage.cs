using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
	/// <summary>
	/// Сообщение о применении изменений параметров проецирующего оборудования к сенсоорам
	/// </summary>
	public class UpdateProjectionSettingsMessage : Message
	{
	}
}
