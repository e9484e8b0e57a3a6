using System;
using System.IO;
using Microsoft.Win32;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Базовый класс провайдера, поддерживающего сохранение данных в файл.
    /// </summary>
    public abstract class FileDataProviderBase : DataProviderBase, IFileDataProvider
    {
        public abstract string FileExtension { get; }

        /// <summary>
        /// Имя файла, в котором содержатся данные (null - нет возможности загрузить данные из файла).
        /// </summary>
        public string FileName{ get; protected set; }

        /// <summary>
        /// Имя схемы
        /// </summary>
        public override string SchemaName
        {
            get
            {
                // No file yet means the schema has an empty name rather than a null one.
                if (string.IsNullOrEmpty(FileName))
                {
                    return "";
                }
                return Path.GetFileNameWithoutExtension(FileName);
            }
        }

        /// <summary>
        /// Возможен ли экспорт документов.
        /// </summary>
        public override bool CanExportDocuments => !string.IsNullOrEmpty(FileName);

        /// <summary>
        /// Возможен ли импорт документов.
        /// </summary>
        public override bool CanImportDocuments => !string.IsNullOrEmpty(FileName);

        /// <summary>Закрывает все открытые файлы.</summary>
        public virtual void CloseAllFiles()
        {
        }

        /// <summary>
        /// Загружает данные из файла (получая имя файла).
        /// </summary>
        /// <param name="mergeOption">Присоединить ли загружаемые данные к уже имеющимся.</param>
        /// <returns>Удалось ли загрузить данные.</returns>
        public override bool Load(bool mergeOption = false)
        {
            var dlg = new OpenFileDialog 
            { 
                DefaultExt = FileExtension,
                Filter = IoC.LanguageIsEnglish ? "Schema files|*" + FileExtension : "Файлы схем|*" + FileExtension
            };
            // ShowDialog returns bool?; a cancel or a closed dialog counts as no load.
            if (dlg.ShowDialog() != true)
            {
                return false;
            }

            return Load(dlg.FileName, mergeOption);
        }

        /// <summary>
        /// Загружает данные из указанного файла.
        /// </summary>
        /// <param name="fileName">Имя файла, из которого следует загрузить данные.</param>
        /// <param name="mergeOption">Присоединить ли загружаемые данные к уже имеющимся.</param>
        /// <returns>Удалось ли загрузить данные.</returns>
        public virtual bool Load(string fileName, bool mergeOption = false)
        {
            return false;
        }


        /// <summary>
        /// Проверить, сохраняется ли схема в тот же файл, из которого она была загружена
        /// </summary>
        /// <param name="newFileName">Имя нового файла</param>
        protected bool SavingAsToTheSameFile(string newFileName)
        {
            if (newFileName == null)
                throw new ArgumentNullException("newFileName");
            
            // Compares against the provider currently in the shell, not this instance; any missing
            // link means "not the same file".
            var shell = IoC.Shell;
            if (shell == null)
                return false;
            var dataProvider = shell.DataProvider;
            if (dataProvider == null)
                return false;
            var fdp = dataProvider as IFileDataProvider;
            if (fdp == null)
                return false;

            // Plain ordinal comparison: differing case or a relative path counts as a different
            // file.
            return fdp.FileName == newFileName;
        }

        /// <summary>
        /// Сохраняет данные в указанный файл.
        /// </summary>
        /// <param name="fileName">Имя файла, в который следует сохранить данные.</param>
        /// <returns>Успешно ли сохранение данных.</returns>
        public virtual bool SaveAs(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Сохраняет данные в файл (получая имя файла).
        /// </summary>
        /// <returns>Успешно ли сохранение данных.</returns>
        public override bool SaveAs()
        {
            // When saving is disallowed the dialog is never shown.
            if (!CanSaveScene)
            {
                return false;
            }

            var filter = IoC.LanguageIsEnglish ? "Schema files|*" + FileExtension : "Файлы схем|*" + FileExtension;
            var dlg = new SaveFileDialog
            {
                DefaultExt = FileExtension,
                Filter = filter
            };
            if (dlg.ShowDialog() != true)
            {
                return false;
            }

            IoC.Notification?.Notify(IoC.LanguageIsEnglish ? "Saving the schema" : "Сохранение в файл",
                IoC.LanguageIsEnglish ? "The saving has begun" : "Начато сохранение схемы в файл");
            var result = SaveAs(dlg.FileName);
            if (result)
            {
                IoC.Notification?.Notify(IoC.LanguageIsEnglish ? "Saving the schema" : "Сохранение в файл",
                    IoC.LanguageIsEnglish ? "The saving has ended" : "Сохранение схемы в файл успешно завершено");
                // The window title is updated only after a successful save.
                IoC.Shell.WindowTitle = Path.GetFileNameWithoutExtension(dlg.FileName);
            }

            return result;
        }
    }
}
