/*
 * Fetches reference dictionaries from a licensing server by two routes. One is a REST GET whose
 * JSON is unwrapped by ConvertToLocalJObject. The other is a WCF call: its encoded request runs on
 * a worker thread, and the zipped XML reply is decoded into a DictionaryResponseBodyDto. The REST
 * route logs failures and rethrows them as plain Exception; the WCF route shows errors in the
 * message box and returns null. Default exposes a single lazily created instance.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

using BRASAREX.MI.ProductLicensingServer;
using BRASAREX.WelmeRen.Common;
using BRASAREX;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using NLog;

namespace BRASAREX
{
	internal class ElementDictionaryService : IElementDictionaryService
	{
		public static ElementDictionaryService Default
		{
			get { return _default ?? (_default = new ElementDictionaryService()); }
		}

		private ElementDictionaryService()
		{
		}

		/// <summary>
		/// Raises every reader quota to int.MaxValue so large dictionary replies are not rejected.
		/// The property is set by reflection because the base Binding type has no ReaderQuotas, so
		/// the concrete binding must declare one.
		/// </summary>
		private void SetBindingQuoatas(Binding binding)
		{
			var dictionaryReaderQuotas = new XmlDictionaryReaderQuotas();
			dictionaryReaderQuotas.MaxStringContentLength = int.MaxValue;
			dictionaryReaderQuotas.MaxArrayLength = int.MaxValue;
			dictionaryReaderQuotas.MaxBytesPerRead = int.MaxValue;
			dictionaryReaderQuotas.MaxDepth = int.MaxValue;
			dictionaryReaderQuotas.MaxNameTableCharCount = int.MaxValue;
			binding.GetType().GetProperty("ReaderQuotas").SetValue(binding, dictionaryReaderQuotas, null);
		}

		private string DictionaryResponse(string dictionaryRequest)
		{
			string dictionaryResponce = null;
			var errorMsg = IoC.LanguageIsEnglish ? "Error while trying to access the dictionary\n" : "Ошибка при попытке подключения к серверу\n";
			try {
				var productLicensingServerClient = new ProductLicensingServerClient();
				SetBindingQuoatas(productLicensingServerClient.Endpoint.Binding);

				// The scope makes this client's channel the current OperationContext, so the
				// User-Agent header added below goes out with this call only.
				using (var scope = new OperationContextScope(productLicensingServerClient.InnerChannel)) {
					var httpRequestProperty = new HttpRequestMessageProperty();
					httpRequestProperty.Headers["User-Agent"] = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/5.0)";
					OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = httpRequestProperty;
					var request = new DictionaryRequestMessage() { MessageBody = dictionaryRequest };
					DictionaryResponseMessage response = productLicensingServerClient.RequestDictionary(request);
					dictionaryResponce = response.MessageBody;
				}
			}
			catch (EndpointNotFoundException ex) {
				// EndpointNotFoundException and FaultException derive from CommunicationException,
				// so their catches must stay ahead of it; other exception types propagate, and
				// each handled case returns null.
				ShowErrorMessage(errorMsg + ex.Message);
			}
			catch (FaultException ex) {
				ShowErrorMessage(errorMsg + ex.Message);
			}
			catch (CommunicationException ex) {
				ShowErrorMessage(errorMsg + ex.Message);
			}
			catch (TimeoutException ex)
			{
				ShowErrorMessage(errorMsg + ex.Message);
			}
			return dictionaryResponce;
		}

		private void ShowErrorMessage(string messageStr)
		{
			if (IoC.MessageBox == null) {
				return;
			}
			IoC.MessageBox.ShowError(messageStr);
		}

		#region IElementDictionaryService Members
		public string RequestDictionaryFromRestApi(string restApiDictKey, string language)
		{
			var dictionaryResponce = string.Empty;
			try
			{
				string productLicensingApi = ConfigurationManager.AppSettings["DictionariesApi"] ?? "";

				if (string.IsNullOrEmpty(productLicensingApi))
				{
					LogManager.GetCurrentClassLogger().Error("Не удалось получить ссылку на ProductLicensingApi");
					return "";
				}

				// The configured base must end with a separator: for key "update" and language
				// "ru" the address becomes the base followed by "handbook/update/ru".
				productLicensingApi += "handbook/" + restApiDictKey + "/" + language;
				
				//  создание запроса
				WebRequest wr = WebRequest.Create(productLicensingApi);
				wr.Method = "GET";
                // The timeout is in milliseconds, so 300000 gives five minutes.
                wr.Timeout = 300000;
				wr.ContentType = "application/json";

				LogManager.GetCurrentClassLogger().Info("Отправка запроса по справочнику " + restApiDictKey + ", язык: " + language);

				var response = wr.GetResponse();
				
				using (var stream = response.GetResponseStream())
				{
					if (stream != null)
					{
						using (var reader = new StreamReader(stream))
						{
							dictionaryResponce = reader.ReadToEnd();
						}
					}
				}
			}
			catch (EndpointNotFoundException)
			{
				// Each known failure is logged and rethrown as a plain Exception carrying only the
				// text, so callers see a single exception type.
				const string message = "Сервер не найден (EndpointNotFoundException).";
				LogManager.GetCurrentClassLogger().Error(message);
				throw new Exception(message);
			}
			catch (FaultException)
			{
				const string message = "На сервере произошла ошибка (FaultException).";
				LogManager.GetCurrentClassLogger().Error(message);
				throw new Exception(message);
			}
			catch (CommunicationException)
			{
				const string message = "На сервере произошла ошибка (CommunicationException).";
				LogManager.GetCurrentClassLogger().Error(message);
				throw new Exception(message);
			}
			catch (TimeoutException)
			{
				const string message = "Превышено время ожидания ответа сервера (TimeoutException).";
				LogManager.GetCurrentClassLogger().Error(message);
				throw new Exception(message);
			}
			catch (InvalidOperationException)
			{
				const string message = "Не поддерживается нужная версия протокола (InvalidOperationException).";
				LogManager.GetCurrentClassLogger().Error(message);
				throw new Exception(message);
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.Message);
				throw new Exception(ex.Message);
			}
			
			// The body is unwrapped only after a successful read; an empty body passes through as
			// an empty string.
			return ConvertToLocalJObject(dictionaryResponce);
		}

		public DictionaryResponseBodyDto RequestDictionary(DictionaryRequestBodyDto request)
		{
			if (request == null) {
				throw new ArgumentNullException("request");
			}
			var requestProcess = new TimeConsumingProcess();
			requestProcess.OperationName = IoC.LanguageIsEnglish ? "Trying to read the dictionary" : "Запрос справочника на сервере";
			// The request is encoded with the activation message key before it is sent.
			string requestMessageStr = request.EncodeToString(ActivationService.MessageEncryptionKey());
			string responseMessageStr = null;
		
			// The blocking WCF call runs on a separate thread through TimeConsumingProcess, and
			// the lambda writes the reply into the captured local.
			bool succeeded = requestProcess.ExecuteOnSeparateThread(
				() => responseMessageStr = DictionaryResponse(requestMessageStr),
				true, null);
			if (!succeeded || string.IsNullOrEmpty(responseMessageStr)) {
				return null;
			}

			var response = new DictionaryResponseBodyDto();
			// A reply that cannot be unpacked into the DTO is reported and yields null, just like
			// a failed or empty call.
			if (!response.ReadXmlFromZip(responseMessageStr)) {
				ShowErrorMessage("Не удалось расшифровать сообщение от сервера");
				return null;
			}
			return response;
		}

		public string ConvertToLocalJObject(string value)
		{
			try
			{
				if (!string.IsNullOrEmpty(value))
				{
					// A reply starting with '[' is an array, and the text of its first element's
					// "values" property is returned, so [{"values":{"a":1}}] yields the {"a":1}
					// object text. An empty array or a missing property yields null. Any other
					// input, including an empty string, is returned unchanged.
					if (value[0].Equals('['))
					{
						var resefentBookJson = JArray.Parse(value);
						JToken token = resefentBookJson.FirstOrDefault();

						return token?.ToObject<JObject>()?.GetValue("values")?.ToString();
					}
				}

				return value;
			}
			catch (Exception e)
			{
				// Parse errors are logged and reported as null instead of being thrown.
				LogManager.GetCurrentClassLogger().Error(e);
				return null;
			}
		}
		#endregion

		static ElementDictionaryService _default = null;
	}
}
