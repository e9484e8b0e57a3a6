/*
 * Adds an image object to the scene from a file path passed as the argument or, when there is
 * none, from a path picked in an open-file dialog. First it makes sure the current data provider
 * can import documents, and offers to save a file-based schema if it can't. It then hands the path
 * to BackgroundReplaceService and logs whether the object was created.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds;
using Microsoft.Win32;
using NLog;

namespace BRASAREX
{
	public class AddVisualImageCommand : ShellCommandBase
	{
		#region Класс состояния

		/// <summary>
        /// Добавление объекта "Изображение"
        /// </summary>
		public static readonly Guid IdValue = new Guid(0x3A8671DE, 0x21E9, 0x4100, 0xA5, 0xD7, 0x1, 0x29, 0x5E, 0x44, 0x3C, 0x83);
		/// <summary>
		/// Идентификатор команды. Устанавливается в наследниках класса.
		/// </summary>
		public override Guid Id { get { return IdValue; } }

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish
		    ? "Добавление объекта \"Изображение\""
		    : "Adding an object \"Image\"";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);

		public override bool CanBeAutoRepeated => false;

		public override void Execute(object args)
		{
			// Any argument that is not a string becomes null here, which leads to the file dialog
			// below.
			var imagePath = args as string;

		    var dataProvider = IoC.Shell.DataProvider;
		    // A provider that cannot import and is not an IFileDataProvider skips this block and
		    // goes straight on to the image steps.
		    if (!dataProvider.CanImportDocuments)
		    {
		        var save = dataProvider as IFileDataProvider;
		        if (save != null)
		        {
		            var message = IoC.LanguageIsEnglish
		                ? "You need to save the schema to some file in order to be able to add a background image. Do you want to save the schema now?"
		                : "Чтобы иметь возможность добавить фоновое изображение, нужно предварительно сохранить сеть. Выполнить сохранение сейчас?";
		            if (IoC.MessageBox.ShowAskMessage(message) != System.Windows.MessageBoxResult.Yes)
		                return;

		            save.Save();
		            // The flag is read again after saving; if import is still not possible, the
		            // command stops without adding anything.
		            if (!dataProvider.CanImportDocuments) 
                        return;
                }
		    }


			if (string.IsNullOrEmpty(imagePath))
			{
			    string filter = IoC.LanguageIsEnglish
			        ? "Images|*.jpg;*.png|All files|*.*"
			        : "Картинки|*.jpg;*.png|Все файлы|*.*";
			    var dialog = new OpenFileDialog
			    {
			        Filter = filter,
			        FilterIndex = 0
			    };


			    // ShowDialog returns a nullable bool, so Cancel (false) and closing the window
			    // some other way (null) both end the command here.
			    if (dialog.ShowDialog() != true)
			    {
			        return;
			    }

			    imagePath = dialog.FileName;
            }

            var service = new BackgroundReplaceService();


		    LogManager.GetCurrentClassLogger()
		        .Info("Старт создания объекта \"Изображение\", при перетаскивании картинки на сцену.");
		    var result = service.AddNewVisualImage(imagePath);

		    if (result)
		    {
		        LogManager.GetCurrentClassLogger().Info("Объект \"Изображение\" - создан.");
		    }
		    else
		    {
		        LogManager.GetCurrentClassLogger()
		            .Warn("Ошибка при создании объекта \"Изображение\".");
		    }

		    // Runs whether or not the image was created; only the early returns above skip it.
		    base.Execute(args);
		    
		}
	}
}
