/*
 * Asks a licensing server whether an update exists, downloads the package into memory, shows it in
 * UpdatingForm and later installs the saved file. TryToDownloadUpdate drives the flow: it checks
 * the options and the installer, calls SendUpdatingRequestToServer and then LoadFileUpdate, and
 * keeps the file name, package date and type code in the singleton's fields. InstallUpdate reads
 * those fields, so it must follow a successful download. On success it writes the package date
 * into Settings, and the next request sends that date back to the server.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BRASAREX.Models;
using BRASAREX.MI.ProductLicensingServer;
using InstallerUpdateRallatec.Models;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX;
using Newtonsoft.Json;
using NLog;
using BRASAREX.Properties;

namespace BRASAREX
{
    internal class UpdatingService
    {
        #region класс-состюлист

        /// <summary>
        /// Created on first access to Default; the private constructor stops other code from
        /// creating instances.
        /// </summary>
        private static UpdatingService _default;
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set by TryToDownloadUpdate and read by InstallUpdate; it becomes empty when the user
        /// cancels the download form.
        /// </summary>
        private string
            _downloadedFileName;

        private DateTime _packageDate;
        private int _packageTypeCode;

        public static UpdatingService Default
        {
            get { return _default ?? (_default = new UpdatingService()); }
        }

        private UpdatingService()
        {
        }

        #endregion

        /// <summary>
        /// Prefers the key of the first paid module from ActivationService. If there are no paid
        /// modules, or that key is null or empty, it falls back to the default license key.
        /// </summary>
        public string LicenseKeyStr()
        {
            string licenseKey = "";
            var modules = ActivationService.Default.PaidModules;
            if (modules.Any())
            {
                licenseKey = modules.First().ModuleLicenseKey;
            }

            if (!string.IsNullOrEmpty(licenseKey))
                return licenseKey;
            return ActivationService.Default.DefaultLicenseKey();
        }

        /// <summary>
        /// Fills in the license key and the allowed package type. The installed package date is
        /// added only when the delegate given to TryReadSettings runs and Settings.Default is not
        /// null; otherwise that field keeps its default value.
        /// </summary>
        private UpdateRequestBodyDto CreateUpdateRequestMessage()
        {
            var updateRequestBody = new UpdateRequestBodyDto
            {
                LicenseKeyStr = LicenseKeyStr(),
                PackageTypeCode = ShellOptions.Default.AllowedInstallPackageType

            };
            ErrorHandler.TryReadSettings(() =>
            {
                var settings = Settings.Default;
                if (settings != null)
                {
                    updateRequestBody.InstalledPackageDate = settings.LastInstallPackageDate;
                }
            });
            return updateRequestBody;
        }

        /// <summary>
        /// Returns name/value pairs from the settings; right now only the last installed package
        /// date, formatted as day.month.year with 24-hour time. If the delegate doesn't reach the
        /// Add call, the list is empty.
        /// </summary>
        public List<(string, string)> GetSettings()
        {
            var result = new List<(string, string)>();
            ErrorHandler.TryReadSettings(() =>
            {
                var settings = Settings.Default;
                if (settings != null)
                {
                    result.Add(("LastInstallPackageDate", settings.LastInstallPackageDate.ToString("dd.MM.yyyy HH:mm:ss")));
                }

            });
            return result;
        }

        /// <summary>
        /// Posts the encoded request to the licensing API and reads back a ResponseUpdateModel.
        /// Returns true only when a response was read and its ErrorCode is 0. The out value is
        /// still set when ErrorCode is nonzero, but it stays null if one of the caught exceptions
        /// is thrown before the response is read.
        /// </summary>
        public bool SendUpdatingRequestToServer(out UpdateResponseMessage updateResponseMessage)
        {
            updateResponseMessage = null;
            var messageBody = CreateUpdateRequestMessage();
            string encodedMessageBody = messageBody.EncodeToString(ActivationService.MessageEncryptionKey());
            messageBody.DecodeFromString(encodedMessageBody, ActivationService.MessageEncryptionKey());

            bool requestIsSent = false;
            try
            {
                // The setting is used as a base address and the method path is appended directly,
                // so the configured value must end with a path separator.
                string updatingServiceUrl = ConfigurationManager.AppSettings["ProductLicensingApi"] ?? string.Empty;
                if (string.IsNullOrEmpty(updatingServiceUrl))
                {
                    _logger.Error("Не удалось получить ссылку на ProductLicensingApi");
                    return false;
                }

                updatingServiceUrl = updatingServiceUrl + "UpdateClient/RequestUpdate";
                // JSON is built by hand, with a single messageBody property holding the encoded
                // text.
                var messageBodySerialized = "{\"messageBody\" : \"" + encodedMessageBody + "\"}";
                var webRequest = WebRequest.Create(updatingServiceUrl);
                webRequest.Method = "POST";
                webRequest.Timeout = 300000; //5*60*1000
                webRequest.ContentType = "application/json";
                using (var requestStream = webRequest.GetRequestStream())
                using (var streamWriter = new StreamWriter(requestStream))
                    streamWriter.Write(messageBodySerialized);

                using (var responseStream = webRequest.GetResponse().GetResponseStream())
                    if (responseStream != null)
                        using (var reader = new StreamReader(responseStream))
                        {
                            var message = JsonConvert.DeserializeObject<ResponseUpdateModel>(reader.ReadToEnd());
                            // The server wraps the update data in the Result property of its
                            // reply.
                            updateResponseMessage = message.Result;
                        }


                // Reached only after the whole response has been read. The caught exception types
                // skip this line, and the method returns false. WebException derives from
                // InvalidOperationException, so HTTP failures are caught too; other exception
                // types propagate to the caller.
                requestIsSent = true;
            }
            catch (EndpointNotFoundException)
            {
            }
            catch (FaultException)
            {
            }
            catch (CommunicationException)
            {
            }
            catch (TimeoutException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            catch (JsonSerializationException)
            {
            }
            
            if (!requestIsSent)
                return false;
            if (updateResponseMessage == null)
                return false;

            return updateResponseMessage.ErrorCode == 0;
        }

        /// <summary>
        /// Downloads the package for the response's PackageTypeCode into a MemoryStream and wraps
        /// it in an UpdatingForm. Returns null when the API address is missing, the response is
        /// null, the response stream is null, or any exception occurs; exceptions are logged.
        /// </summary>
        [CanBeNull]
        private UpdatingForm LoadFileUpdate(UpdateResponseMessage updateResponseMessage)
        {
            string updatingServiceUrl = ConfigurationManager.AppSettings["ProductLicensingApi"] ?? string.Empty;
            if (string.IsNullOrEmpty(updatingServiceUrl))
            {
                _logger.Error("Не удалось получить ссылку на ProductLicensingApi");
                return null;
            }

            if (updateResponseMessage == null)
                return null;
            try
            {
                MemoryStream content = null;
                // получаем ответ
                updatingServiceUrl = updatingServiceUrl + string.Format("UpdateClient/GetFileUpdate?packageTypeCode={0}", updateResponseMessage.PackageTypeCode);
                var webRequest = WebRequest.Create(new Uri(updatingServiceUrl));
                webRequest.Method = "GET";
                webRequest.ContentType = "application/octet-stream";
                using (var webResponse = webRequest.GetResponse())
                    using (var getResponseStream = webResponse.GetResponseStream())
                        if (getResponseStream != null)
                        {
                            var buffer = new byte[4096];

                            long bytesRead = 0;
                            content = new MemoryStream();
                            int count;
                            // Copies the stream in chunks of up to 4096 bytes; for example, a
                            // 10000-byte package can arrive as 4096, 4096 and 1808 bytes, though
                            // Read may return fewer at a time.
                            while ((count = getResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                bytesRead += count;
                                content.Write(buffer, 0, count);
                            }

                            // Rewinds to the start so the progress stream reads the package from
                            // its first byte.
                            content.Seek(0, SeekOrigin.Begin);
                        }
                if (content != null)
                {
                    // The expected total for progress is PackageFileLength from the server, not
                    // the length of the buffered stream.
                    var form = new UpdatingForm(new StreamWithProgress(content, updateResponseMessage.PackageFileLength),
                        updateResponseMessage.PackageDate.ToShortDateString(), updateResponseMessage.PackageTypeCode);
                    return form;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            
            return null;
        }

        /// <summary>
        /// Returns true only when update checks are enabled, an installer is present, the server
        /// reports an update with ErrorCode 0, and the download form produces a file.
        /// </summary>
        public bool TryToDownloadUpdate()
        {
            _logger.Info("Попытаться скачать новое обновление: Start");
            if (!ShellOptions.Default.CheckForUpdates)
            {
                _logger.Info("Попытаться скачать новое обновление: End (проверять обновления не требуется)");
                return false;
            }

            if (!UpdateInstallingTask.InstallerExists())
            {
                _logger.Info("Попытаться скачать новое обновление: End (в папке НЕТ установщика)");
                return false;
            }

            _logger.Info("Отправка запроса на сервер");
            if (SendUpdatingRequestToServer(out var updateResponseMessage))
            {
                _logger.Info("Старт загрузки обновления");
                var updatingForm = LoadFileUpdate(updateResponseMessage);
                if (updatingForm != null)
                {
                    // If the form's download task has already finished, the dialog is not shown.
                    // Otherwise, closing it with any result other than true counts as a cancel and
                    // clears the stored file name.
                    if(!updatingForm.DownloadingTask.DownloadWasFinished)
                     if (updatingForm.ShowDialog() != true)
                     {
                         _logger.Info("Отмена загрузки");
                         _downloadedFileName = "";
                        return false;
                     }
                    _downloadedFileName = updatingForm.DownloadedFileName;
                    // Kept for InstallUpdate, which writes these values to Settings after a
                    // successful install.
                    _packageDate = updateResponseMessage.PackageDate;
                    _packageTypeCode = updateResponseMessage.PackageTypeCode;
                    _logger.Info("Попытаться скачать новое обновление: End (произощла ошибка или обновление не требуется)");
                    return updateResponseMessage.ErrorCode == 0;
                }
            }

            _logger.Info("Попытаться скачать новое обновление: End (произощла ошибка или обновление не требуется)");
            return false;
        }

        /// <summary>
        /// Installs the file stored by TryToDownloadUpdate. Settings are saved only when Install
        /// returns true; any exception is logged and reported as false.
        /// </summary>
        public bool InstallUpdate()
        {
            _logger.Info("Установить скачанное обновление: Start");
            _logger.Info("File name: {0}", _downloadedFileName);
            try
            {
                bool installIsOk = new UpdateInstallingTask(_downloadedFileName).Install();
                if (installIsOk)
                {
                    // The date saved here becomes InstalledPackageDate in
                    // CreateUpdateRequestMessage on the next check.
                    ErrorHandler.TrySaveSettings(() =>
                    {
                        var defaultSettings = Settings.Default;
                        defaultSettings.LastInstallPackageDate = _packageDate;
                        defaultSettings.LastInstallPackageType = _packageTypeCode;
                        defaultSettings.Save();
                    });
                    
                    
                }
                return installIsOk;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex);
            }

            return false;
        }
    }
}
