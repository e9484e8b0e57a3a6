/*
 * Opens a DXF file as soon as the provider is constructed, and lets the user adjust import
 * settings in this control. The same control serves as the settings panel. The view model lives in
 * DataContext and wraps the loaded document and the converter. Load pushes the chosen settings
 * into the converter and then turns the document into a CadSchema.
 */
using System.Windows.Controls;
using System;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.IO;

namespace BRASAREX.CadIntegration
{
	/// <summary>
	/// Логика взаимодействия для DxfSchemaProvider.xaml
	/// </summary>
	internal partial class DxfSchemaProvider : ICadSchemaProvider
	{
		public DxfSchemaProvider(String fileName)
		{
			if (fileName == null)
			{
                throw new ArgumentNullException(nameof(fileName));
			}

			FileName = fileName;
			// The converter must exist before the view model is built, because the view model
			// receives this same instance.
			Converter = new DxfToXmlConverter();
            LoadDocument();
            // The view model is created only when a document was produced, so ViewModel reads back
            // null otherwise.
            if (Document != null)
                ViewModel = new DxfSchemaProviderVM(Document, Converter);
	
			InitializeComponent();
		}

		/// <summary>
		/// Backed by DataContext rather than a field, so the XAML bindings and this property always
		/// refer to the same object.
		/// </summary>
		public DxfSchemaProviderVM ViewModel
		{
			get { return DataContext as DxfSchemaProviderVM; }
			set { DataContext = value; }
		}

		public String FileName { get; private set; }
		public String OperationName
		{
			get
			{
				if(!IoC.LanguageIsEnglish)
				{
					return "Импорт данных из DXF";
				}
				else
				{
					return "Importing the data";
				}
			}
		}
		public DxfToXmlConverter Converter { get; private set; }
		public DxfDocument Document { get; private set; }

		private void LoadDocument()
		{
			// Document is assigned before ReadDxf runs, so a read that returns false still leaves
			// a non-null, partly filled Document after the error message is shown.
			ErrorHandler.TryExecuteFileAction(() =>
			{
				using (var fileStream = File.OpenRead(FileName))
				{
                        var dxfStreamReader = new DxfStreamReader(fileStream);
                        Document = new DxfDocument();
                        if (!Document.ReadDxf(dxfStreamReader))
						{
							IoC.MessageBox.ShowError(IoC.LanguageIsEnglish ? "Failed to read the DXF file" : "Не удалось прочитать файл DXF");
						}
				}
			});
		}

		public CadSchema Load()
		{
			// Settings are applied first so the conversion uses what the user chose in the panel.
			ViewModel.ApplySettings();
			return Converter.Convert(Document);
		}

		public void Save(CadSchema cadSchema)
		{
		}

		/// <summary>
		/// The provider is its own settings panel.
		/// </summary>
		public System.Windows.FrameworkElement SettingsUI => this;
	}
}
