/*
 * Stores a scheme as an OPC package (System.IO.Packaging) that holds an XML schema part, a
 * document list, embedded document parts and a list of pending checkup rules. Over that package it
 * implements load, merge, save, save-as, autosave and document import and export. Packages this
 * class opens for FileName are kept in a static cache keyed by path, opened with FileShare.None,
 * and stay open and locked until CloseFile, CloseAllFilesExcept or CloseAllFiles releases them.
 * Load and save set FileName before touching the package, because the instance OpenOrCreatePackage
 * works only on FileName. While their callback runs they also publish the open package in
 * CurrentlyUsedPackage, so nested document calls reuse it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows;
using System.Xml;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;
using Microsoft.Win32;
using Ninject;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Instance state is FileName, from the base class, and CurrentlyUsedPackage. The package cache
    /// and the projection settings are static, so every instance shares them, including the
    /// temporary providers that Save and AutoSave create.
    /// </summary>
    internal class DataProvider : AutoSaveProviderBase
    {
        /// <summary>
        /// Holds the last projection settings JSON received through the message mediator. Every
        /// saved schema stores it as its "projectionSettings" option, and it is null until such a
        /// message arrives.
        /// </summary>
        private static string _projectionSettingsJson;
        private static readonly IMessageMediator MessageMediator;

        /// <summary>
        /// Non-null only while a load or save callback runs. Public document methods check it so
        /// that calls made from inside those callbacks work on the package already open, instead of
        /// reopening and flushing it.
        /// </summary>
        public Package CurrentlyUsedPackage { get; private set; }

        public override bool IsDefault => true;

        public override bool CanSaveScene => true;

        public override string FileExtension => ".brasarex";

        /// <summary>
        /// These are the part names inside the package: the schema XML, the document list, each
        /// embedded document under /docs/ by its id, and the pending checkup rules.
        /// </summary>
        public const string SchemaDocumentPath = "/schema.xml";
        public const string DocumentListFilePath = "/documents.xml";
        public const string DocumentPathTemplate = "/docs/{0}";
        public const string CheckupRulesPath = "/checkupRules.xml";
        public const string AutoSaveFileExtension = ".~tmp";

        /// <summary>
        /// Keys are compared as plain strings, not as normalised paths, and the cache is shared by
        /// all instances.
        /// </summary>
        private static Dictionary<string, Package> _openedFiles = new Dictionary<string, Package>();

        /// <summary>
        /// The static constructor runs once before the type is first used, so a single subscription
        /// serves the whole process and feeds the static projection settings field.
        /// </summary>
        static DataProvider()
        {
            MessageMediator = IoC.MessageMediator;
            MessageMediator.Subscribe(ActionHandler, new object());
        }

        /// <summary>
        /// Only SaveProjectionSettingsMessage is handled and every other message is ignored. A
        /// later message replaces the earlier value.
        /// </summary>
        private static void ActionHandler(Message message)
        {
            if (message is SaveProjectionSettingsMessage saveProjectionSettingsMessage)
            {
                _projectionSettingsJson = saveProjectionSettingsMessage.ProjectionSettingsJson;
            }
        }

        /// <summary>
        /// Keeps rolling copies of a scheme file in a ~backups folder next to it, and runs before
        /// the file is loaded. Any error inside the try block is swallowed, so a failed copy does
        /// not interrupt loading.
        /// </summary>
        private static void CreateBackupSchema(string schemaPath)
        {
            if (!ShellOptions.Default.CreateBackups)
                return;
            try
            {
                if (string.IsNullOrEmpty(schemaPath))
                    return;
                var fileInfo = new FileInfo(schemaPath);
                var originalSchemaLength = fileInfo.Length;
                var originalSchemaDirectory = fileInfo.DirectoryName;
                var originalSchemaName = fileInfo.Name;

                var backupsDir = $"{originalSchemaDirectory}/~backups";
                var backupName = $"{originalSchemaName}.backup";

                if (!Directory.Exists(backupsDir))
                    Directory.CreateDirectory(backupsDir);

                // Lists the backups of this file, newest first by last write time. The pattern
                // matches both name.backup and name(i).backup.
                var schemaBackups = Directory.GetFiles(backupsDir, $"{originalSchemaName}*.backup")
                    .OrderByDescending(f => new FileInfo(f).LastWriteTime)
                    .ToList();
                // The very first backup gets the plain name.backup.
                if (!schemaBackups.Any())
                {
                    File.Copy(schemaPath, $"{backupsDir}/{backupName}", true);
                    return;
                }
                // Only the length is compared with the newest backup. For example, a 10240-byte
                // scheme whose newest backup is also 10240 bytes is not copied, even if its
                // content differs.
                var lastSchemaBackup = new FileInfo(schemaBackups.First());

                //Если изменений нет, то не сохраняем
                if (lastSchemaBackup.Length == originalSchemaLength)
                    return;

                string backupDestination = string.Empty;
                // Если копий уже 5, то перезаписываем самую старую
                if (schemaBackups.Count >= 5)
                {
                    // With five or more matches, the last entry in the list (the oldest by write
                    // time) is overwritten instead of a new file being added.
                    backupDestination = schemaBackups.Last();
                }
                else
                {
                    // Otherwise the first free slot from name(1).backup to name(5).backup is used.
                    // For example, with name.backup and name(1).backup present, the copy goes to
                    // name(2).backup. If no slot is free, the loop ends on name(5).backup and the
                    // copy overwrites it.
                    for (int i = 1; i <= 5; i++)
                    {
                        backupDestination = $"{backupsDir}/{originalSchemaName}({i}).backup";
                        if (!File.Exists(backupDestination))
                        {
                            break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(backupDestination))
                    return;

                File.Copy(schemaPath, backupDestination, true);
            }
            catch (Exception)
            {
                //если не удалось создать копию, то перебиваться
            }
        }

        /// <summary>
        /// Opens the file to be merged by itself, outside the package cache, and reads its layers.
        /// A dialog then lets the user choose which layers to import, and an empty result makes
        /// Load return false.
        /// </summary>
        private IEnumerable<ImportedLayer> GetImportedLayers(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            var layers = new List<ImportedLayer>();
            // If reading fails, the dialog is skipped and only the layers collected before the
            // failure are returned.
            if (!ErrorHandler.TryExecuteFileAction(() =>
                {
                    var workingPackage = Package.Open(fileName);

                    if (workingPackage == null)
                        throw new ArgumentNullException("package");
                    if (IoC.Shell.DataProvider == null)
                        throw new ArgumentNullException("dataProvider");

                    var schemaDto = LoadSchemaFromFile(workingPackage);

                    layers.AddRange(schemaDto.Layers.Select(l => new ImportedLayer
                    {
                        Id = l.Id,
                        Name = l.Name,
                        Color = l.Color,
                        IsImported = true,
                    }));
                    workingPackage.Close();
                }))
                return layers;

            var schemeLayersWindow = new AddSchemaLayers(layers)
            {
                Owner = IoC.Shell.OwnerForDialogs,
            };

            // Only an explicit true from the dialog returns its selection. Cancelling or closing
            // the dialog yields an empty list.
            var result = schemeLayersWindow.ShowDialog();

            if (result != true)
                return new List<ImportedLayer>();

            return schemeLayersWindow.ImportedLayers;
        }

        /// <summary>
        /// Loads a scheme file into the scene, or merges it into the current scene when mergeOption
        /// is set. The steps run in this order: choose layers, back up the file, offer to restore
        /// the autosave, then read the package with FileName switched to the new file.
        /// </summary>
        public override bool Load(string fileName, bool mergeOption = false)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));

            var importedLayers = new List<ImportedLayer>();
            if (mergeOption)
            {
                importedLayers = GetImportedLayers(fileName).ToList();
                if (importedLayers.Count == 0)
                    return false;
            }

            CreateBackupSchema(fileName);
            var autoSaveFile = FileNameForAutoSave(fileName);
            if (!string.IsNullOrEmpty(autoSaveFile) && File.Exists(autoSaveFile))
            {
                // When there is no message box service, the autosave is restored without asking.
                // The recursive call cannot prompt again, because FileNameForAutoSave returns null
                // for a path that already ends in the autosave extension.
                if (IoC.MessageBox == null || IoC.MessageBox.ShowAskMessage(
                    IoC.LanguageIsEnglish ? "Restore the schema after the last autosave?" : "Восстановить сеть после автосохранения?", false) ==
                    MessageBoxResult.Yes ||
                    IoC.MessageBox == null)
                {
                    // The autosave copy is loaded in place of the file; after a successful non-merge
                    // load FileName is pointed back at the real file so later saves go there and
                    // not to the temporary copy.
                    var result = Load(autoSaveFile, mergeOption);
                    if (result && !mergeOption)
                    {
                        FileName = fileName;
                        DeleteAutoSaveFile(fileName);
                    }
                    return result;
                }
                // Declining the restore deletes the autosave copy, so it is not offered again.
                DeleteAutoSaveFile(fileName);
            }
            IoC.Notification?.Notify(
                IoC.LanguageIsEnglish ? "Opening the schema" : "Открытие схемы из файла",
                IoC.LanguageIsEnglish ? "Loading has begun" : "Начато чтение схемы из файла");


            // The previous name is kept so that a failed load, or a merge (which must not change
            // the scene's file), can put it back.
            var previousFileName = FileName;
            FileName = fileName;
            var openResult = ErrorHandler.TryExecuteFileAction(() =>
            {
                try
                {
                    OpenOrCreatePackage((package) =>
                    {
                        CurrentlyUsedPackage = package;

                        var schemaDto = LoadSchemaFromFile(package);
                        LoadSchema(schemaDto, mergeOption, importedLayers);
                        TriggerLoadHandlers(mergeOption);
                    });
                }
                finally
                {
                    // CurrentlyUsedPackage is cleared whether the action returns normally or
                    // loading throws.
                    CurrentlyUsedPackage = null;
                }

                IoC.Notification?.Notify(
                    IoC.LanguageIsEnglish ? "Opening the schema" : "Открытие схемы из файла",
                    IoC.LanguageIsEnglish ? "Loading has ended" : "Чтение схемы из файла успешно завершено");
            });

            // A merge keeps the current file as the scene's file. A failed load closes the package
            // it opened for the new file, unless that file was already the current one.
            if (!openResult || mergeOption)
            {
                FileName = previousFileName;
                if (!openResult && fileName != previousFileName)
                    CloseFile(fileName);
                return openResult;
            }
            // After a successful load of a different file, every other cached package is closed,
            // leaving only the new file open and locked.
            if (FileName != previousFileName)
                CloseAllFilesExcept(FileName);
            return openResult;
        }

        public override void AfterLoad()
        {
            TriggerAfterLoadHandlers();
        }

        /// <summary>
        /// Прочитать схему в виде dto из файла
        /// </summary>
        /// <returns></returns>
        private SchemaDto LoadSchemaFromFile(Package package)
        {
            // Because isOpen is passed as true, a package without a schema part throws the "scheme
            // is broken" exception instead of gaining a new empty part.
            var schemaDto = new SchemaDto();

            var schemaPart = OpenOrCreateSchemaDocument(package, true);
            if (schemaPart == null)
                return schemaDto;
            // External resources referenced from the XML are not resolved, because XmlResolver is
            // null.
            using (var reader = new XmlTextReader(schemaPart.GetStream()) { XmlResolver = null })
                schemaDto.ReadXml(reader);
            return schemaDto;
        }

        /// <summary>
        /// Reads the schema from a package supplied by the caller and returns the rib and rib item
        /// ids that the comparer reports as created.
        /// </summary>
        public override (List<Guid> createdRibsIds, List<Guid> createdRibItemsIds) CompareSchemes(Package package,
            bool isOriginal = false)
        {
            var comparer = new SchemaComparer();
            var schemaDto = LoadSchemaFromFile(package);
            comparer.Compare(schemaDto, isOriginal);
            return (comparer.CreatedRibsIds, comparer.CreatedRibItemsIds);
        }

        /// <summary>
        /// Returns only the emergency-position nodes from the third element of the converter's
        /// result. The package is neither cached nor closed here.
        /// </summary>
        public override IEnumerable<INode> LoadPositions(Package package)
        {
            var schemaDto = LoadSchemaFromFile(package);

            var dtoConverter = new DtoConverter();

            return dtoConverter.ConvertFromDtoToData(schemaDto).Item3.Where(n => n.IsEmergencyPosition());
        }

        /// <summary>
        /// Загрузить схему в сцену из файла
        /// </summary>
        private void LoadSchema(SchemaDto schemaDto, bool mergeOption = false,
            IList<ImportedLayer> importedLayers = null)
        {
            // LoadingSchema and the suspended change events are restored in the finally block, so
            // a failing conversion does not leave the scene with its events suspended.
            IoC.LoadingSchema = true;
            IoC.Scene.SuspendVisualObjectChangedEvent();
            try
            {
                if (!mergeOption)
                {
                    IoC.Scene.Clear(false, false);
                }
                else
                {
                    // For a merge, every existing object is selected first. After the converter
                    // adds the new objects, the inverted selection leaves only the merged objects
                    // selected.
                    new SelectAllCommand().Execute().Register();
                }

                var convertor = new DtoConverter();

                convertor.LoadSchema(schemaDto, mergeOption, importedLayers);

                if (mergeOption)
                    new InvertSelectionCommand().Execute().Register();

                // This runs while CurrentlyUsedPackage still points at the package being loaded,
                // so Documents() reads that package's list without reopening the file.
                LoadBackgroundImages();
            }
            finally
            {
                IoC.Scene.ResumeVisualObjectEvents();
                IoC.LoadingSchema = false;
            }
        }

        /// <summary>
        /// Adds one background image object to the scene for each Background-type document,
        /// resolving each instance through IoC.Default.
        /// </summary>
        private void LoadBackgroundImages()
        {
            var backgroundDocuments = Documents().Where(d => d.DocumentType == Document.DocumentTypes.Background);
            foreach (var backgroundDocument in backgroundDocuments)
            {
                var resolveBackgroundImage = IoC.Default.Get<IBackgroundImage>();
                resolveBackgroundImage.Initialize(backgroundDocument);
                IoC.Scene.AddVisualObject(resolveBackgroundImage);
            }
        }

        /// <summary>
        /// Сохранить схему с текщим именем
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            // Before writing, only the property sections whose panel is visible are saved.
            SaveVisibleProperties();
            var result = false;
            IoC.Notification?.Notify(
                IoC.LanguageIsEnglish ? "Saving the schema" : "Сохранение в файл",
                IoC.LanguageIsEnglish ? "The saving has begun" : "Начато сохранение схемы в файл");
            return ErrorHandler.TryExecuteFileAction(() =>
            {
                BackgroundReplaceService.RemoveCorruptedBackgroundsBeforeSavingSchema();
                // Without a file name, the chosen path is saved through a fresh provider, which
                // then replaces the shell's provider. Cancelling the dialog writes nothing.
                if (string.IsNullOrEmpty(FileName))
                {
                    var saveFileDialog = new SaveFileDialog
                    {
                        DefaultExt = "brasarex",
                        Filter = IoC.LanguageIsEnglish ? "Schema files|*.brasarex" : "Файлы схем|*.brasarex"
                    };
                    var dialogResult = saveFileDialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        var provider = new DataProvider();
                        provider.SaveAs(saveFileDialog.FileName);
                        IoC.Shell.DataProvider = provider;
                    }
                }
                else
                {
                    // A normal save first removes this file's autosave copy, closing its cached
                    // package, so a later Load does not offer to restore it.
                    DeleteAutoSaveFile(FileName);
                    // Saves into the existing package: the schema part is rewritten, embedded
                    // documents stay, and only the properties of background documents are updated.
                    OpenOrCreatePackage((package) =>
                    {
                        CurrentlyUsedPackage = package;
                        SaveSchemaToFile(package);
                        SaveBackgroundImages(package);
                        TriggerSaveHandlers();
                        UIHelpers.UpdateUI();
                    });
                    CurrentlyUsedPackage = null;
                }

                IoC.Notification?.Notify(
                    IoC.LanguageIsEnglish ? "Saving the schema" : "Сохранение в файл",
                    IoC.LanguageIsEnglish ? "The saving has ended" : "Сохранение схемы в файл успешно завершено");
            }) && !result;
        }

        #region Сохраниться как

        /// <summary>
        /// 'Сохранить как' схему в новый файл
        /// </summary>
        /// <returns></returns>
        public override bool SaveAs(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            SaveVisibleProperties();
            // When the target is the same file, only the schema is rewritten and the documents
            // already in the package are left as they are.
            var savingToTheSameFile = SavingAsToTheSameFile(fileName);

            var previousFileName = FileName;
            // The autosave copy of the file being left is deleted before FileName moves to the
            // target.
            DeleteAutoSaveFile(FileName);
            FileName = fileName;
            var openResult = ErrorHandler.TryExecuteFileAction(() =>
            {
                OpenOrCreatePackage((package) =>
                {
                    CurrentlyUsedPackage = package;
                    SaveSchemaToFile(package);
                    if (!savingToTheSameFile)
                    {
                        // For a different target, the target package's existing documents are
                        // removed first. Then every document of the shell's current provider is
                        // copied in through a temporary file.
                        ClearDocuments(package);
                        CopyDocumentsFromCurrentDataProvider(package);
                        SaveBackgroundImages(package);
                        TriggerSaveHandlers();
                        UIHelpers.UpdateUI();
                    }
                });
                CurrentlyUsedPackage = null;
            });
            if (!openResult)
            {
                FileName = previousFileName;
                return openResult;
            }
            // Once the save succeeds, the target stays open and every other cached package is
            // closed.
            if (FileName != previousFileName)
                CloseAllFilesExcept(FileName);
            return openResult;
        }

        /// <summary>
        /// Сократить настройки для ускорения bel 735
        /// </summary>
        private void SaveVisibleProperties()
        {
            foreach (var section in IoC.PropertySections().Where(item => item.PanelIsVisible))
                section.Save();
        }
        #endregion

        /// <summary>
        /// Opens the file exclusively and returns true only when the resulting IOException has 32
        /// or 33 in the low 16 bits of its HRESULT. A missing file also raises an IOException, but
        /// its code gives false. Exceptions that are not IOExceptions, such as
        /// UnauthorizedAccessException, propagate to the caller.
        /// </summary>
        public bool FileIsLocked(string filePath)
        {
            try
            {
                using (File.Open(filePath, FileMode.Open)) { }
            }
            catch (IOException e)
            {
                // The mask (1 << 16) - 1 equals 0xFFFF. For example, an HRESULT of 0x80070020
                // becomes 0x20, which is 32.
                var errorCode = Marshal.GetHRForException(e) & (( 1 << 16) - 1);
                return errorCode == 32 || errorCode == 33;
            }

            return false;
        }

        /// <summary>
        /// Returns the cached package for the path if it still answers GetParts. A closed or broken
        /// package is replaced by a fresh Package.Open, which creates the file if it is missing.
        /// Because of FileShare.None, other processes cannot open the file while it is cached.
        /// </summary>
        private static Package OpenOrCreatePackage(string fileName)
        {
            Package info = null;
            if (_openedFiles.ContainsKey(fileName))
            {
                info = _openedFiles[fileName];
                try
                {
                    info.GetParts();
                }
                catch (IOException)
                {
                    info = null;
                }
                catch (ObjectDisposedException)
                {
                    info = null;
                }

                if (info != null)
                    return info;
            }
            info = Package.Open(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            // The stale entry is removed first, because Dictionary.Add throws on a duplicate key.
            if (_openedFiles.ContainsKey(fileName))
                _openedFiles.Remove(fileName);
            _openedFiles.Add(fileName, info);
            return info;
        }

        /// <summary>
        /// Does nothing for a null path or a path that is not cached.
        /// </summary>
        public static void CloseFile(string fileName)
        {
            if (fileName == null)
                return;
            if (_openedFiles.ContainsKey(fileName))
            {
                _openedFiles[fileName].Close();
                _openedFiles.Remove(fileName);
            }
        }

        private static void CloseAllFilesExcept(string fileName)
        {
            if (fileName == null)
                return;
            // Iterates over a copy, because entries are removed from the dictionary inside the
            // loop.
            foreach (var item in _openedFiles.ToList())
            {
                if (item.Key != fileName)
                {
                    item.Value.Close();
                    _openedFiles.Remove(item.Key);
                }
            }
        }

        /// <summary>
        /// Closes every cached package, whichever instance opened it, and empties the cache.
        /// </summary>
        public override void CloseAllFiles()
        {
            foreach (var package in _openedFiles.Values)
            {
                package.Close();
            }
            _openedFiles.Clear();
        }

        /// <summary>
        /// Runs the action on FileName's cached package, then flushes it so the changes reach disk
        /// while the package stays open. With no FileName the action is not run at all, and callers
        /// keep their default results.
        /// </summary>
        private void OpenOrCreatePackage(Action<Package> saveAction)
        {
            if (string.IsNullOrEmpty(FileName))
                return;

            var package = OpenOrCreatePackage(FileName);
            saveAction?.Invoke(package);
            package.Flush();
        }

        private static void DeleteSchemaDocument(Package package)
        {
            var uriSchemaDoc = PackUriHelper.CreatePartUri(new Uri(SchemaDocumentPath, UriKind.Relative));
            package.DeletePart(uriSchemaDoc);
        }

        /// <summary>
        /// Returns the existing schema part. If it is missing, this throws when opening for reading
        /// (isOpen) and otherwise creates a compressed XML part.
        /// </summary>
        private static PackagePart OpenOrCreateSchemaDocument(Package package, bool isOpen = false)
        {
            var schemaPartUri = PackUriHelper.CreatePartUri(new Uri(SchemaDocumentPath, UriKind.Relative));

            if (package.GetParts().Any(p => p.Uri == schemaPartUri))
                return package.GetPart(schemaPartUri);

            if (isOpen)
                throw new Exception(IoC.LanguageIsEnglish ? "The scheme is broken.\nContact with technical support." : "Схема повреждена.\nОбратитесь в техническую поддержку.");

            return package.CreatePart(schemaPartUri, "text/xml", CompressionOption.Normal);
        }

        /// <summary>
        /// Чистое сохранение
        /// </summary>
        /// <param name="package"></param>
        private void SaveSchemaToFile(Package package)
        {
            // Deleting the schema part before recreating it makes each save start from an empty
            // part, so no trailing bytes from a longer earlier schema remain.
            DeleteSchemaDocument(package);

            var schemaPart = OpenOrCreateSchemaDocument(package);

            if (schemaPart == null)
                return;
            // The XML is written as UTF-16, since Encoding.Unicode is used.
            using (var writer = new XmlTextWriter(schemaPart.GetStream(), Encoding.Unicode))
            {
                var dtoConvertor = new DtoConverter();
                var schemaDto = dtoConvertor.SaveSchema();
                // The projection settings are stored as an extra schema option next to the
                // converted scene.
                schemaDto.AddOption(new SchemaOptionDto
                {
                    Name = "projectionSettings",
                    Value = _projectionSettingsJson
                });
                schemaDto.WriteXml(writer);
            }
        }
        #region Дополнительные методы

        /// <summary>
        /// Removes every embedded document part and its list entry from the target package, then
        /// writes the emptied list.
        /// </summary>
        private void ClearDocuments(Package package)
        {
            var documentList = DocumentDtos(package);
            foreach (var document in documentList.Documents.ToList())
            {
                var workingPart = OpenOrCreateDocument(package, document.InternalFileName);
                if (workingPart == null)
                    return;
                package.DeletePart(workingPart.Uri);
                documentList.RemoveDocument(document);
            }

            SaveDocumentList(package, documentList);
        }

        /// <summary>
        /// Copies each document of the shell's current provider into this package. Each document is
        /// exported to a uniquely named temporary file, imported under the same id, type and custom
        /// fields, and the temporary file is then deleted. Documents that fail to export are
        /// skipped.
        /// </summary>
        private void CopyDocumentsFromCurrentDataProvider(Package package)
        {
            var shell = IoC.Shell;
            if (shell == null)
                return;

            var dataProvider = shell.DataProvider;
            if (dataProvider == null)
                return;

            foreach (var document in dataProvider.Documents().ToList())
            {
                var externalFileName = dataProvider.ExportDocument(document.Id, false);
                if (externalFileName == null)
                    continue;

                ImportDocument(package, externalFileName, document.FileName, document.Id, document.DocumentType, document.CustomFields.ToString());
                File.Delete(externalFileName);
            }
        }

        /// <summary>
        /// Writes the properties of each scene background's document into this package's list.
        /// Backgrounds whose document is not listed there are skipped by UpdateDocumentProperties.
        /// </summary>
        private void SaveBackgroundImages(Package package)
        {
            foreach (var backgroundObject in IoC.Scene.BackgroundImages)
            {
                UpdateDocumentProperties(backgroundObject.Document(), package);
            }
        }
        #endregion

        private static void DeleteDocumentListFile(Package package)
        {
            var docListPartUri = PackUriHelper.CreatePartUri(new Uri(DocumentListFilePath, UriKind.Relative));
            package.DeletePart(docListPartUri);
        }

        private static void DeleteCheckupRulesListFile(Package package)
        {
            var uri = PackUriHelper.CreatePartUri(new Uri(CheckupRulesPath, UriKind.Relative));
            package.DeletePart(uri);
        }

        /// <summary>
        /// Returns null instead of creating the part, so reading a package that has no document
        /// list leaves the package unchanged.
        /// </summary>
        private static PackagePart OpenDocumentList(Package package)
        {
            var docListPartUri = PackUriHelper.CreatePartUri(new Uri(DocumentListFilePath, UriKind.Relative));

            if (package.GetParts().All(p => p.Uri != docListPartUri))
                return null;

            return package.GetPart(docListPartUri);
        }

        private static PackagePart OpenCheckupRuleList(Package package)
        {
            var checkupRuleListUri = PackUriHelper.CreatePartUri(new Uri(CheckupRulesPath, UriKind.Relative));

            if (package.GetParts().All(p => p.Uri != checkupRuleListUri))
                return null;

            return package.GetPart(checkupRuleListUri);
        }

        private static PackagePart OpenOrCreateCheckupRulesList(Package package)
        {
            var uri = PackUriHelper.CreatePartUri(new Uri(CheckupRulesPath, UriKind.Relative));

            if (package.GetParts().All(p => p.Uri != uri))
                return package.CreatePart(uri, "text/xml");

            return package.GetPart(uri);
        }

        private static PackagePart OpenOrCreateDocumentList(Package package)
        {
            var docListPartUri = PackUriHelper.CreatePartUri(new Uri(DocumentListFilePath, UriKind.Relative));

            if (package.GetParts().All(p => p.Uri != docListPartUri))
                {
                    return package.CreatePart(docListPartUri, "text/xml", CompressionOption.NotCompressed);
                }

            return package.GetPart(docListPartUri);
        }

        /// <summary>
        /// Прочитать dto для списка документов
        /// </summary>
        /// <returns></returns>
        private DocumentListDto DocumentDtos(Package package)
        {
            // An empty DTO stands for a package that has no document list.
            var listDto = new DocumentListDto();
            var docListPart = OpenDocumentList(package);
            if (docListPart == null)
                return listDto;
            using (var reader = new XmlTextReader(docListPart.GetStream()) { XmlResolver = null })
                listDto.ReadXml(reader);
            return listDto;
        }

        private CheckupRules.PendingCheckupRuleListDto CheckupRulesDtos(Package package)
        {
            var listDto = new CheckupRules.PendingCheckupRuleListDto();
            var checkupRuleList = OpenCheckupRuleList(package);
            if (checkupRuleList == null)
                return listDto;

            using (var reader = new XmlTextReader(checkupRuleList.GetStream()) { XmlResolver = null })
                listDto.ReadXml(reader);
            return listDto;
        }

        /// <summary>
        /// Прочитать список документов
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Document> Documents()
        {
            // Outside a load or save, this opens FileName's cached package. With no FileName, the
            // empty list is returned. Exceptions are not wrapped and propagate to the caller.
            IEnumerable<Document> docList = new List<Document>();
            if (CurrentlyUsedPackage == null)
                OpenOrCreatePackage(package =>
                {
                    docList = Documents(package);
                });
            else
                docList = Documents(CurrentlyUsedPackage);
            return docList;
        }

        /// <summary>
        /// This is an iterator, so nothing is read until enumeration starts. Each stored rule is
        /// mapped to the registered ICheckupRule whose class name matches case-insensitively, and
        /// First throws if none matches.
        /// </summary>
        public override IEnumerable<ICheckupRule> GetPendingCheckupRules()
        {
            List<ICheckupRule> checkupRules = new List<ICheckupRule>();
            if (CurrentlyUsedPackage == null)
                OpenOrCreatePackage(package => { checkupRules = CheckupRules(package); });
            else
                checkupRules = CheckupRules(CurrentlyUsedPackage);

            var checkupRulesOriginal = IoC.Default.GetAll<ICheckupRule>().ToArray();

            foreach (var checkupRule in checkupRules)
            {
                yield return checkupRulesOriginal.First(r =>
                    string.Equals(r.GetType().Name.ToLowerInvariant(), checkupRule.GetType().Name.ToLowerInvariant()));
            }
            
        }

        /// <summary>
        /// Each stored type name is resolved with GetType, and names that match no loaded type are
        /// skipped. For each resolved type, the first instance IoC.Default returns is used.
        /// </summary>
        private List<ICheckupRule> CheckupRules(Package package)
        {
            List<ICheckupRule> checkupRules = new List<ICheckupRule>();
            var checkupRuleDtos = CheckupRulesDtos(package).CheckupRules;
            foreach (var checkupRuleDto in checkupRuleDtos)
            {
                var type = GetType(checkupRuleDto.CheckupRuleType);
                if (type == null) continue;
                var rule = IoC.Default.GetAll(type).First() as ICheckupRule;
                checkupRules.Add(rule);
            }

            return checkupRules;
        }

        /// <summary>
        /// Tries Type.GetType first. For a name without assembly qualification, that looks only in
        /// the calling assembly and mscorlib. It then searches every assembly loaded in the app
        /// domain and returns the first match in enumeration order.
        /// </summary>
        public static Type GetType(string typeName)
        {
            // Попробуем получить тип напрямую
            var type = Type.GetType(typeName);

            // Если получилось, возвращаем его
            if (type != null)
                return type;

            // Получим список всех загруженных сборок в текущем домане
            var currentAssembly = AppDomain.CurrentDomain.GetAssemblies();

            // В ход всех сборок
            foreach (var assemblyName in currentAssembly)
            {
                // Попробуем найти тип в сборке
                type = assemblyName.GetType(typeName);

                // Если нашли, выходим
                if (type != null)
                    return type;
            }

            // Тип не найден
            return null;
        }

        /// <summary>
        /// Builds Document objects from the list entries. Each entry's internal file name is the
        /// document id, which also names its part under /docs/.
        /// </summary>
        private IEnumerable<Document> Documents(Package package)
        {
            var result = new List<Document>();
            var documentList = DocumentDtos(package);
            foreach (var documentDto in documentList.Documents)
            {
                var doct = new Document(this, documentDto.InternalFileName, documentDto.FileName,
                    (Document.DocumentTypes)documentDto.DocumentType, documentDto.CustomFields);
                result.Add(doct);
            }

            return result;
        }

        /// <summary>
        /// Экспорт файла в темп. Если id = null экспортируется активный документ.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="saveFileName"></param>
        /// <returns>путь к созданному файлу</returns>
        public override string ExportDocument(string id, bool saveFileName = true)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));

            string externalFileName = null;
            if (CurrentlyUsedPackage == null)
            {
                // Outside a load or save, failures are handled by ErrorHandler and return null.
                ErrorHandler.TryExecuteFileAction(() => OpenOrCreatePackage(package => { externalFileName = ExportDocument(package, id, saveFileName); }));
            }
            else
                externalFileName = ExportDocument(CurrentlyUsedPackage, id, saveFileName);
            return externalFileName;

        }

        private string ExportDocument(Package package, string id, bool saveFileName = true)
        {
            if (string.IsNullOrEmpty(FileName))
                return null;

            // The id is looked up in the list first, so an unknown id returns null instead of
            // OpenOrCreateDocument creating an empty part.
            var doc = Documents(package).FirstOrDefault(d => d.Id == id);

            if (doc == null)
                return null;
            // With saveFileName, the export keeps the original name in the temp folder, so a
            // second export of report.pdf overwrites the first. Otherwise the file is named "f",
            // then 32 hex digits, then the document's extension.
            var filePath = saveFileName ?
                Path.GetTempPath() + Path.GetFileName(doc.FileName) :
                Path.GetTempPath() + GenerateUniqueFileName() + doc.FileNameExtension;

            var workingPart = OpenOrCreateDocument(package, id);

            if (workingPart == null)
                return null;

            using (var fileStream = File.Create(filePath))
            using (var stream = workingPart.GetStream())
            {
                stream.CopyTo(fileStream);
            }
            return filePath;
        }

        /// <summary>
        /// Passes the stored stream to readAction and disposes it when readAction returns, so
        /// readAction must not keep the stream. Outside a load or save, failures go through
        /// ErrorHandler; inside one, they propagate.
        /// </summary>
        public override void ReadDocument(string id, Action<Stream> readAction)
        {
            if (CurrentlyUsedPackage == null)
            {
                ErrorHandler.TryExecuteFileAction(() => OpenOrCreatePackage(package => { ReadDocument(package, id, readAction); }));
                return;
            }

            ReadDocument(CurrentlyUsedPackage, id, readAction);
        }

        private void ReadDocument(Package package, string id, Action<Stream> readAction)
        {
            if (string.IsNullOrEmpty(FileName))
                return;
            var doc = Documents(package).FirstOrDefault(d => d.Id == id);

            if (doc == null)
                return;

            var workingPart = OpenOrCreateDocument(package, id);
            if (workingPart == null)
                return;
            using (var stream = workingPart.GetStream())
            {
                readAction?.Invoke(stream);
            }
        }

        /// <summary>
        /// Produces "f" followed by the 32 hex digits of a new GUID with the dashes removed.
        /// </summary>
        private static string GenerateUniqueFileName()
        {
            return "f" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        }

        /// <summary>
        /// Добавить документ
        /// </summary>
        /// <param name="externalFileName"></param>
        /// <param name="docType"></param>
        /// <returns></returns>
        protected override string ImportDocumentInt(string externalFileName,
            Document.DocumentTypes docType = Document.DocumentTypes.File, string id = null)
        {
            // A missing id becomes a unique name plus the source file's extension; for example,
            // C:\a\plan.png gives "f", then 32 hex digits, then ".png".
            id = id ?? GenerateUniqueFileName() + Path.GetExtension(externalFileName);

            var result = true;
            if (CurrentlyUsedPackage == null)
                result = ErrorHandler.TryExecuteFileAction(() =>
                {
                    OpenOrCreatePackage(package =>
                    {
                        ImportDocument(package, externalFileName, Path.GetFileName(externalFileName), id, docType,
                            string.Empty);
                    });
                });
            else
                ImportDocument(CurrentlyUsedPackage, externalFileName, Path.GetFileName(externalFileName), id, docType,
                    string.Empty);

            // Null signals that the wrapped import failed. When a package is already in use there
            // is no wrapper, so failures throw instead.
            return !result ? null : id;
        }

        /// <summary>
        /// Returns the part for the id, creating an empty, uncompressed octet-stream part if it
        /// does not exist yet.
        /// </summary>
        private static PackagePart OpenOrCreateDocument(Package package, string id)
        {
            var docPartUri = PackUriHelper.CreatePartUri(new Uri(string.Format(DocumentPathTemplate, id), UriKind.Relative));

            if (package.GetParts().All(p => p.Uri != docPartUri))
                return package.CreatePart(docPartUri, "application/octet-stream",
                    CompressionOption.NotCompressed);

            return package.GetPart(docPartUri);
        }

        private void ImportDocument(Package package, string externalFileName, string fileName, string id,
            Document.DocumentTypes docType, string customFieldsText)
        {
            if (string.IsNullOrEmpty(FileName))
                return;

            var workingPart = OpenOrCreateDocument(package, id);
            if (workingPart == null)
                return;

            // The part's stream is emptied in a separate step because opening an existing part's
            // stream keeps its old content. Without this, copying in a shorter file would leave
            // old bytes at the end.
            using (var stream = workingPart.GetStream())
            {
                stream.SetLength(0);
            }


            using (var fileStream = File.OpenRead(externalFileName))
            using (var stream = workingPart.GetStream())
            {
                fileStream.CopyTo(stream);
            }

            // The list entry is added only when the id is not listed yet. Re-importing an existing
            // id replaces the bytes but keeps the old name, type and custom fields.
            AddDocument(
                new Document(this, id, fileName, docType,
                    new FieldCollection(customFieldsText)), package);
        }

        /// <summary>
        /// Добавить документ в конец списка документов
        /// </summary>
        /// <param name="document"></param>
        private void AddDocument(Document document, Package package)
        {
            var docListDto = DocumentDtos(package);
            if (docListDto.Documents.Any(d => d.InternalFileName == document.Id))
                return;
            docListDto.AddDocument(new DocumentDto
            {
                FileName = document.FileName,
                InternalFileName = document.Id,
                DocumentType = (int)document.DocumentType,
                CustomFields = document.CustomFields,
            });
            SaveDocumentList(package, docListDto);
        }

        /// <summary>
        /// Replaces the whole stored list with these rules, saving each rule by its full type name.
        /// An empty array stores an empty list.
        /// </summary>
        public override void AddPendingCheckupRules(ICheckupRule[] rules)
        {
            var checkupRuleDtos = rules.Select(r => new CheckupRules.CheckupRuleDto()
            {
                CheckupRuleType = r.GetType().FullName
            });


            var checkupRuleListDot = new CheckupRules.PendingCheckupRuleListDto();

            foreach (var checkupRuleDto in checkupRuleDtos)
            {
                checkupRuleListDot.AddRule(checkupRuleDto);
            }

            if (CurrentlyUsedPackage == null)
            {
                ErrorHandler.TryExecuteFileAction(() => OpenOrCreatePackage(package => { SaveCheckupRulesList(package, checkupRuleListDot); }));

                return;
            }

            SaveCheckupRulesList(CurrentlyUsedPackage, checkupRuleListDot);
        }


        /// <summary>
        /// The part is deleted and recreated, so each call writes the list from scratch in UTF-16.
        /// </summary>
        private void SaveCheckupRulesList(Package package, CheckupRules.PendingCheckupRuleListDto pendingCheckupRuleListDto)
        {
            DeleteCheckupRulesListFile(package);

            var checkupRulePart = OpenOrCreateCheckupRulesList(package);

            if (checkupRulePart == null)
                return;
            using (var writer = new XmlTextWriter(checkupRulePart.GetStream(), Encoding.Unicode))
            {
                pendingCheckupRuleListDto.WriteXml(writer);
            }
        }

        /// <summary>
        /// The document list is deleted and recreated on every change, so it is always written
        /// whole, uncompressed, in UTF-16.
        /// </summary>
        private void SaveDocumentList(Package package, DocumentListDto docListDto)
        {
            DeleteDocumentListFile(package);

            var docListPart = OpenOrCreateDocumentList(package);

            if (docListPart == null)
                return;
            using (var writer = new XmlTextWriter(docListPart.GetStream(), Encoding.Unicode))
            {
                docListDto.WriteXml(writer);
            }
        }

        /// <summary>
        /// Удалить документ
        /// </summary>
        /// <param name="id"></param>
        protected override void DeleteDocumentInt(string id)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));

            ErrorHandler.TryExecuteFileAction(() =>
            {
                if (CurrentlyUsedPackage == null)
                {
                    OpenOrCreatePackage(package => { DeleteDocument(id, package); });
                    return;
                }

                DeleteDocument(id, CurrentlyUsedPackage);
            });
        }

        /// <summary>
        /// An id that is not in the list is ignored. Otherwise both the part and the list entry are
        /// removed and the list is rewritten.
        /// </summary>
        private void DeleteDocument(string id, Package package)
        {
            var docList = DocumentDtos(package);
            var document = docList.Documents.FirstOrDefault(d => d.InternalFileName == id);
            if (document == null)
                return;
            var doc = new Document(this, document.InternalFileName, document.FileName);


            var workingPart = OpenOrCreateDocument(package, id);

            if (workingPart == null)
                return;
            package.DeletePart(workingPart.Uri);
            docList.RemoveDocument(document);
            SaveDocumentList(package, docList);
        }

        public override void UpdateDocumentProperties(Document document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));

            ErrorHandler.TryExecuteFileAction(() =>
            {
                if (CurrentlyUsedPackage == null)
                {
                    OpenOrCreatePackage(package => { UpdateDocumentProperties(document, package); });
                    return;
                }

                UpdateDocumentProperties(document, CurrentlyUsedPackage);
            });
        }

        /// <summary>
        /// The entry is removed and added again with the document's current name, type and custom
        /// fields, rather than edited in place. Documents not in the list are left alone.
        /// </summary>
        private void UpdateDocumentProperties(Document document, Package package)
        {
            var docList = DocumentDtos(package);

            var oldDoc = docList.Documents.FirstOrDefault(d => d.InternalFileName == document.Id);
            if (oldDoc == null)
                return;
            docList.RemoveDocument(oldDoc);
            docList.AddDocument(new DocumentDto
            {
                FileName = document.FileName,
                InternalFileName = document.Id,
                DocumentType = (int)document.DocumentType,
                CustomFields = document.CustomFields
            });
            SaveDocumentList(package, docList);
        }

        public static string FileNameForAutoSave(string file)
        {
            if (string.IsNullOrEmpty(file))
                throw new ArgumentNullException(nameof(file));

            // A path that already ends in .~tmp yields null. This keeps Load from offering to
            // restore an autosave of an autosave, makes AutoSave return false, and makes
            // DeleteAutoSaveFile do nothing.
            if (file.EndsWith(AutoSaveFileExtension))
                return null;
            var name = Path.GetFileNameWithoutExtension(file);
            var folder = Path.GetDirectoryName(file);
            // A separator is appended only when the folder from GetDirectoryName does not already
            // end in one, as a drive root does.
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folder += Path.DirectorySeparatorChar;
            // For a scheme file named a.brasarex the autosave copy is a.~tmp in the same folder.
            return folder + name + AutoSaveFileExtension;
        }

        public override void DeleteAutoSaveFile()
        {
            DeleteAutoSaveFile(FileName);
        }

        private void DeleteAutoSaveFile(string fileName = null)
        {
            if (string.IsNullOrEmpty(fileName))
                return;

            var autoSave = FileNameForAutoSave(fileName);
            if (string.IsNullOrEmpty(autoSave))
                return;
            try
            {
                if (!File.Exists(autoSave))
                    return;
                // The cached package was opened with FileShare.None, so it is closed first to
                // allow the delete. File-system errors are swallowed.
                CloseFile(autoSave);
                File.Delete(autoSave);
            }
            catch (IOException) { }
            catch (ArgumentException) { }
            catch (SecurityException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Writes the scene to a hidden autosave copy next to FileName through a separate provider,
        /// so this provider's FileName does not change. Because the package cache is static, that
        /// SaveAs can close every other cached package, this provider's included; the next access
        /// reopens it.
        /// </summary>
        public override bool AutoSave()
        {
            if (string.IsNullOrEmpty(FileName))
                return false;

            var autosaveFile = FileNameForAutoSave(FileName);
            if (string.IsNullOrEmpty(autosaveFile))
                return false;

            var success = new DataProvider().SaveAs(autosaveFile);
            if (success)
            {
                try
                {
                    // If the hidden attribute cannot be set, the result is false even though the
                    // copy was written.
                    File.SetAttributes(autosaveFile, FileAttributes.Hidden);
                }
                catch (ArgumentException)
                {
                    success = false;
                }
                catch (IOException)
                {
                    success = false;
                }
                catch (NotSupportedException)
                {
                    success = false;
                }
                catch (UnauthorizedAccessException)
                {
                    success = false;
                }
            }
            return success;
        }
    }
}
