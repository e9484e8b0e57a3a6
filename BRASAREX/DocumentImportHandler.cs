/*
 * Rejects a null document, then forwards it to the shared document panel view model.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal sealed class DocumentImportHandler : IDocumentImportHandler
	{
		public void ImportDocument(Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			DocumentPanelVM.Default.ImportDocument(document);
		}
	}
}
