/*
 * Reads and writes a CadSchema as XML in FileName. This provider has no settings panel. File
 * errors in both directions go through ErrorHandler.TryExecuteFileAction.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using BRASAREX.WelmeRen.Common;
using System.Xml;

namespace BRASAREX.CadIntegration
{
	internal class XmlSchemaProvider : ICadSchemaProvider
	{
		public XmlSchemaProvider(String fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException(nameof(fileName));
			}

			FileName = fileName;
		}

		public String FileName { get; private set; }
		public String OperationName
		{
			get
			{
				if(!IoC.LanguageIsEnglish)
				{
					return "Импорт данных из XML";
				}
				else
				{
					return "Importing the data";
				}
			}
		}

		public CadSchema Load()
		{
			var schema = new CadSchema();

			ErrorHandler.TryExecuteFileAction(() =>
			{
				using (var fileStream = File.OpenRead(FileName))
				{
					// XmlResolver is null, so external resources referenced by the document are
					// not fetched.
					using (var xmlReader = new XmlTextReader(fileStream) { XmlResolver = null })
					{
						// An empty file yields the new, empty schema instead of being parsed.
						if (fileStream.Length > 0)
						{
							schema.ReadXml(xmlReader);
						}
					}
				}
			});

			return schema;
		}

		public void Save(CadSchema cadSchema)
		{
			if (cadSchema == null)
			{
				throw new ArgumentNullException(nameof(cadSchema));
			}

			ErrorHandler.TryExecuteFileAction(() =>
			{
				// OpenWrite does not truncate, so the old file is deleted first. Otherwise a
				// shorter new document would leave stale bytes from the old one at the end.
				if (File.Exists(FileName)) File.Delete(FileName);
				using (var fileStream = File.OpenWrite(FileName))
				{
					// Encoding.Unicode writes the XML as UTF-16.
					using (var xmlWriter = new XmlTextWriter(fileStream, Encoding.Unicode))
					{
						cadSchema.WriteXml(xmlWriter);
					}
				}
			});
		}

		public FrameworkElement SettingsUI => null;
	}
}
