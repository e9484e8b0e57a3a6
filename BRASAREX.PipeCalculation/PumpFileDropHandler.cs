/*
 * Handles a dropped file whose extension is .pump by loading it into the shared pump template
 * service through its DataDocumentService cast.
 */
using System;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Обработчик открытия файлов насосов
    /// </summary>
    internal class PumpFileDropHandler : IFileDropHandler
    {
        #region IFileDropHandler Members

        public string FileExtension
        {
            // The extension includes the leading dot.
            get { return ".pump"; }
        }

        public void Handle(string fileName)
        {
            // A null name throws before the service is touched.
            if (fileName == null) throw new ArgumentNullException("fileName");
            ((DataDocumentService)PumpTemplateService.Default).LoadFromFile(fileName);
        }

        #endregion
    }
}
