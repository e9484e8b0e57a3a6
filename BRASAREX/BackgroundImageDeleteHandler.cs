/*
 * Handles deletion of background images so that it can be undone. Delete exports the image's
 * document to a temporary file and then deletes the document from the data provider. Restore
 * imports that file back as an SVG image under the same document id and writes back the document's
 * properties. The image and the file name are kept in fields between the two calls, so one
 * instance serves one deletion, and CreateNew supplies a fresh instance.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.IO;

namespace BRASAREX
{
    internal class BackgroundImageDeleteHandler : IVisualObjectDeleteHandler
    {
        private IBackgroundImage _deletedImage;

        private string _tempFileName;


        #region IVisualObjectDeleteHandler Members

        public double Priority => 1;

        public bool IsForInnerSelection => false;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IBackgroundImage;
        }

        public bool Delete(IVisualObject visualObject)
        {
            if (visualObject is null)
            {
                throw new ArgumentNullException("visualObject");
            }

            _deletedImage = visualObject as IBackgroundImage;
            if (_deletedImage is null)
            {
                return false;
            }

            IDataProvider dataProvider = IoC.Shell.DataProvider;
            string documentId = _deletedImage.Document().Id;
            // The export must come before the delete, because the exported file is the only copy
            // Restore can read back.
            _tempFileName = dataProvider.ExportDocument(documentId, true);
            dataProvider.DeleteDocument(documentId);

            return true;
        }

        public void Restore()
        {
            // If Restore is called before a successful Delete, it does nothing.
            if (_deletedImage is null || _tempFileName is null)
            {
                return;
            }

            // If the temporary file no longer exists, the restore is silently skipped.
            if (!File.Exists(_tempFileName))
            {
                return;
            }

            IDataProvider dataProvider = IoC.Shell.DataProvider;

            dataProvider.ImportDocument(_tempFileName,
                Document.DocumentTypes.SvgImage, _deletedImage.Document().Id);
            dataProvider.UpdateDocumentProperties(_deletedImage.Document());
        }

        public IVisualObjectDeleteHandler CreateNew()
        {
            return new BackgroundImageDeleteHandler();
        }

        #endregion
    }
}
