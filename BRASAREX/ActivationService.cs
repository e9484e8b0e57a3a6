using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.MI.ProductLicensingServer;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Лицензионные ключи модулей. Ключ модуля даёт только ответ сервера лицензий на проверку
	/// лицензионного ключа (сервер производителя здесь заменён заглушкой, которая всегда отказывает).
	/// </summary>
	internal class ActivationService : IActivationService
	{
		private static ActivationService _default;
		public static ActivationService Default
		{
			get { return _default ?? (_default = new ActivationService(new ProductLicensingServerClient())); }
		}

		private readonly IProductLicensingServer _server;
		private readonly List<ModuleLicense> _paidModules = new List<ModuleLicense>();

		internal ActivationService(IProductLicensingServer server)
		{
			_server = server;
		}

		/// <summary>
		/// Ключ модуля и срок его действия из ответа сервера
		/// </summary>
		public class ModuleLicense
		{
			public Guid ModuleId { get; set; }
			public string ModuleLicenseKey { get; set; }
			public DateTime? EndDate { get; set; }
		}

		public IEnumerable<ModuleLicense> PaidModules => _paidModules;

		/// <summary>
		/// Ближайший срок окончания активации; null - без срока или без активации
		/// </summary>
		public DateTime? ActivationEndDate => _paidModules.Where(m => m.EndDate.HasValue).Min(m => m.EndDate);

		/// <summary>
		/// Ключ шифрования сообщений серверу: ключ производителя, которого нет в исходниках
		/// </summary>
		public static string MessageEncryptionKey()
		{
			return string.Empty;
		}

		/// <summary>
		/// Части ключа шифрования для установщика (шесть); без ключа - ни одной
		/// </summary>
		public List<string> GetEncryptionKeys()
		{
			return new List<string>();
		}

		/// <summary>
		/// Проверить ключ на сервере лицензий: null при успехе, иначе сообщение сервера
		/// </summary>
		public string RequestActivation(string licenseKey)
		{
			var request = new ActivationRequestMessage { MessageBody = licenseKey.EncodeToString(MessageEncryptionKey()) };
			var response = _server.RequestActivation(request);
			if (response == null)
				return IoC.Language.Text(ModuleActivationFormTextModule.ServerIsNotRespondingId);
			return response.ErrorCode != 0 ? response.ErrorMessage : null;
		}

		/// <summary>
		/// Забыть ключи, выданные сервером (возврат лицензии)
		/// </summary>
		public void Withdraw()
		{
			_paidModules.Clear();
		}

		public void SaveModuleInfo()
		{
			ModuleAvailabilityService.Default.SaveSettings();
		}

		#region IActivationService

		public string ModuleLicenseKey(Guid moduleId)
		{
			return _paidModules.FirstOrDefault(m => m.ModuleId == moduleId)?.ModuleLicenseKey;
		}

		public string DefaultLicenseKey()
		{
			return _paidModules.FirstOrDefault()?.ModuleLicenseKey ?? string.Empty;
		}

		/// <summary>
		/// Тип пакета обновлений приходит с ответом сервера; без ответа он не меняется
		/// </summary>
		public void IdentifyPackageType()
		{
		}

		#endregion
	}
}
