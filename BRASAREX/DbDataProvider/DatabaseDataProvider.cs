/*
 * Connects the application's scene to the database. It loads a selected schema's XML into the
 * scene, writes the scene back, and stores attached files as document rows under the current
 * schema. DataContext is created lazily and prompts for login when no user name is recorded.
 * CurrentSchema is chosen through a dialog or, in silent mode, taken from the static
 * SelectedSchema. Scene content travels as text: DataProvider.SchemaContent returns a string that
 * is fed through a UTF-16 stream into SchemaDto and DtoConverter, and saving runs the same path in
 * reverse. Most database work is wrapped in ErrorHandler.TryExecuteDbAction, whose boolean result
 * becomes the method's result or is dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using Ninject;
using BRASAREX.WelmeRen.Common;
using BRASAREX.FileDataProvider;

namespace BRASAREX.DbDataProvider
{
    /// <inheritdoc cref="DataProviderBase" />
    /// <summary>
    /// Interface to load and save schema.
    /// </summary>
    public class DatabaseDataProvider : DataProviderBase
    {
        /// <summary>
        /// Currently loaded schema.
        /// </summary>
        public Schema CurrentSchema { get; set; }

        /// <summary>
        /// Data context for database access.
        /// </summary>
        public DataProvider DataContext { get; set; }

        /// <summary>
        /// Resolved on every access and may be null, so each call site uses ?. and skips
        /// notifications when no service is registered.
        /// </summary>
        private static INotificationService NotificationService =>
            IoC.Default.TryGet<INotificationService>();

        private IScene Scene => IoC.Scene;

        /// <inheritdoc />
        public override string SchemaName
        {
            get
            {
                if (CurrentSchema == null)
                {
                    return string.Empty;
                }
                return CurrentSchema.Name;
            }
        }

        /// <inheritdoc />
        public override bool CanExportDocuments => DataContext != null;

        /// <inheritdoc />
        public override bool CanImportDocuments => DataContext != null;

        /// <inheritdoc />
        public override bool CanSaveScene => DataContext != null;

        /// <summary>
        /// If true no MessageBoxes and dialog boxes are shown.
        /// </summary>
        public bool SilentModeIsOn { get; set; }

        /// <inheritdoc />
        public override bool Load(bool mergeOption = false)
        {
            // Reuses an existing context. Otherwise CreateDataContext may show the login dialog,
            // and it returns null on cancel or in silent mode.
            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return false;
            }

            // Stays true unless schema selection is cancelled. It is kept apart from result
            // because a cancel is not an error, and TryExecuteDbAction still reports success for
            // it.
            var loadingWasSuccesful = true;
            var oldSchema = CurrentSchema;

            var result = ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        // Assigned before population because PopulateBackgroundImages reads
                        // CurrentSchema through Documents.
                        CurrentSchema = SelectSchema(DataContext, SelectDbSchemaFormModes.SchemaOpening);
                        if (CurrentSchema == null)
                        {
                            loadingWasSuccesful = false;
                            return;
                        }
                        
                        NotificationService?.Notify("Чтение из базы данных", "Начато чтение схемы из базы данных");

                        PopulateScene(CurrentSchema, mergeOption);
                        PopulateBackgroundImages();
                        TriggerLoadHandlers(mergeOption);

                        NotificationService?.Notify("Чтение из базы данных", "Чтение схемы из базы данных успешно завершено");
                    });
            // A failed load gets no RefreshAfterLoading, so the change events that PopulateScene
            // suspended are resumed here.
            if (!result)
            {
                Scene.ResumeVisualObjectEvents();
            }

            // On failure, cancel or merge, the previous schema is restored. A merge adds items to
            // the scene without making the merged schema the one that Save writes to.
            if (!result || mergeOption || !loadingWasSuccesful)
            {
                CurrentSchema = oldSchema;
            }
            return loadingWasSuccesful && result;
        }

        /// <inheritdoc />
        public override bool Save()
        {
            // Save needs a schema already chosen by Load or SaveAs; without one it returns false
            // and shows no prompt.
            if (CurrentSchema == null)
            {
                return false;
            }

            if (!CanSaveScene)
            {
                MessageBox.Show(
                    "Недостаточно прав для сохранения изменений в плане ликвидации аварий.",
                    "Ошибка",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return false;
            }
            
            NotificationService?.Notify("Сохранение в базу данных", "Начато сохранение схемы в базу данных");

            // Returns what TryExecuteDbAction reports. SaveScene writes the schema's audit fields
            // and content first, then the background image document properties are updated.
            return ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        SaveScene(CurrentSchema);
                        SaveBackgroundImageProperties();

                TriggerSaveHandlers();
                        
                        NotificationService?.Notify("Сохранение в базу данных", "Сохранение в базу данных успешно завершено");
                    });
        }

        /// <summary>
        /// True only when the shell's active provider is a DatabaseDataProvider whose CurrentSchema
        /// has the same Id as newSchema. A missing shell or provider, or a provider of another
        /// kind, gives false.
        /// </summary>
        private bool SavingAsToTheSameSchema(Schema newSchema)
        {
            if (newSchema == null)
            {
                throw new ArgumentNullException(nameof(newSchema));
            }

            var shell = IoC.Shell;
            if (shell == null)
            {
                return false;
            }

            var currentDp = shell.DataProvider;
            if (currentDp == null)
            {
                return false;
            }

            if (!(currentDp is DatabaseDataProvider currentDb))
            {
                return false;
            }

            return currentDb.CurrentSchema != null && currentDb.CurrentSchema.Id == newSchema.Id;
        }

        /// <inheritdoc />
        public override bool SaveAs()
        {
            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return false;
            }

            if (!CanSaveScene)
            {
                MessageBox.Show(
                    "Недостаточно прав для сохранения плана ликвидации аварий в базу данных.",
                    "Ошибка",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return false;
            }

            var oldSchema = CurrentSchema;
            // The dialog's choice replaces CurrentSchema at once; a cancel restores the old schema
            // and returns false.
            CurrentSchema = SelectSchema(DataContext, SelectDbSchemaFormModes.SchemaSaving);
            if (CurrentSchema == null)
            {
                CurrentSchema = oldSchema;
                return false;
            }

            // must set before other operations, because need former CurrentSchema
            var savingToTheSameSchema = SavingAsToTheSameSchema(CurrentSchema);

            return ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        var schemaName = CurrentSchema.Name;

                        NotificationService?.Notify("Сохранение в базу данных", "Начато сохранение схемы в базу данных");

                        if (!savingToTheSameSchema)
                        {
                            // Saving to a different schema replaces it: the selected row is
                            // deleted and a new Schema with the same mine and name is inserted,
                            // and the scene content is then written to that new row.
                            DataContext.DeleteObject(CurrentSchema);
                            CurrentSchema = new Schema(CurrentSchema.DataProvider)
                                                {
                                                    MineId = CurrentSchema.MineId,
                                                    Name = schemaName
                                                };
                            DataContext.InsertObject(CurrentSchema);
                        }

                        SaveScene(CurrentSchema);

                        if (!savingToTheSameSchema)
                        {
                            // Documents and background properties are copied only when the target
                            // differs from the schema being edited.
                            CopyDocuments();
                            SaveBackgroundImageProperties();
                        }

                        TriggerSaveHandlers();

                        NotificationService?.Notify("Сохранение в базу данных", "Сохранение в базу данных успешно завершено");
                    });
        }

        /// <inheritdoc />
        public override IEnumerable<Document> Documents()
        {
            // Because this is an iterator, the context creation and any login dialog happen only
            // when the result is first enumerated, not when Documents is called.
            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                yield break;
            }
            if (CurrentSchema == null)
            {
                yield break;
            }

            foreach (var dbDocument in DataContext.SchemaDocuments(CurrentSchema.Id))
            {
                // DocumentType is cast straight to the enum, relying on CreateDocument having
                // reduced stored values of 100 and above.
                var document = new Document(
                    this,
                    dbDocument.InternalFileName,
                    dbDocument.FileName,
                    (Document.DocumentTypes)dbDocument.DocumentType,
                    dbDocument.CustomFields);

                yield return document;
            }
        }

        /// <summary>
        /// Copies every document of the shell's active provider into CurrentSchema. Each one is
        /// exported to a randomly named temp file, read back as bytes, imported under the same id,
        /// and the temp file is then deleted. Documents whose export returns null are skipped.
        /// </summary>
        private void CopyDocuments()
        {
            if (CurrentSchema == null)
            {
                return;
            }

            var shell = IoC.Shell;
            if (shell == null)
            {
                return;
            }

            var currentDp = shell.DataProvider;
            if (currentDp == null)
            {
                return;
            }

            foreach (var document in currentDp.Documents())
            {
                var externalFileName = currentDp.ExportDocument(document.Id, false);
                if (externalFileName == null)
                {
                    continue;
                }

                // When CurrentSchema already has a document with this id, ImportDocumentContent
                // replaces only its content and keeps its existing metadata.
                DataContext.ImportDocumentContent(CurrentSchema, document.Id, document.FileName, (int)document.DocumentType, File.ReadAllBytes(externalFileName), document.CustomFields.ToString());

                ErrorHandler.TryExecuteFileAction(() => File.Delete(externalFileName));
            }
        }

        /// <inheritdoc />
        public override string ExportDocument(string id, bool saveFileName = true)
        {
            // Returns null for an empty id, a missing context or schema, or when the document is
            // not found; it also returns null when TryExecuteDbAction catches an error, since
            // externalFileName is then never assigned.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return null;
            }

            if (CurrentSchema == null)
            {
                return null;
            }

            string externalFileName = null;
            ErrorHandler.TryExecuteDbAction(() =>
            {
                externalFileName = DataContext.ExportDocumentContent(CurrentSchema.Id, id, saveFileName);
            });

            return externalFileName;
        }

        /// <inheritdoc />
        public override void ReadDocument(string id, Action<Stream> readAction)
        {
            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return;
            }

            if (CurrentSchema == null)
            {
                return;
            }

            // Failures are absorbed by TryExecuteDbAction, so the caller can only tell that
            // something went wrong because readAction was never called.
            ErrorHandler.TryExecuteDbAction(() =>
            {
                DataContext.ReadDocumentContent(CurrentSchema.Id, id, readAction);
            });
        }

        private void ReadDocument(Guid schemaId, string id, Action<Stream> readAction)
        {
        }

        /// <summary>
        /// Produces "f" followed by the 32 hex digits of a new Guid with its four hyphens removed,
        /// a 33-character name.
        /// </summary>
        private static string GenerateUniqueFileName()
        {
            return "f" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        }

        /// <inheritdoc />
        protected override string ImportDocumentInt(string externalFileName, Document.DocumentTypes docType = Document.DocumentTypes.Other, string id = null)
        {
            if (externalFileName == null)
            {
                throw new ArgumentNullException(nameof(externalFileName));
            }

            if (!File.Exists(externalFileName))
            {
                return null;
            }

            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return null;
            }

            if (CurrentSchema == null)
            {
                return null;
            }

            // A caller-supplied id replaces the content of any existing document with that
            // internal name; only a null id gets a fresh name.
            id = id ?? GenerateUniqueFileName();
            if (!ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        // Stores the file name without its directory and with empty custom fields;
                        // the whole file is read into memory first.
                        DataContext.ImportDocumentContent(CurrentSchema, id, Path.GetFileName(externalFileName), (int)docType, File.ReadAllBytes(externalFileName), string.Empty);
                    }))
            {
                return null;
            }

            return id;
        }

        protected override void DeleteDocumentInt(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return;
            }

            if (CurrentSchema == null)
            {
                return;
            }

            // Deleting an id that has no document under CurrentSchema does nothing.
            ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        var document = DataContext.Document(CurrentSchema.Id, id);
                        if (document != null)
                        {
                            DataContext.DeleteObject(document);
                        }
                    });
        }

        /// <inheritdoc />
        public override void UpdateDocumentProperties(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            DataContext = DataContext ?? CreateDataContext();
            if (DataContext == null)
            {
                return;
            }

            if (CurrentSchema == null)
            {
                return;
            }

            ErrorHandler.TryExecuteDbAction(
                () =>
                    {
                        // The row is re-read, so UpdateObject writes back its other columns as
                        // CreateDocument produced them; for example, a stored doc_type of 300 is
                        // rewritten as 3.
                        var dbDocument = DataContext.Document(CurrentSchema.Id, document.Id);
                        if (dbDocument != null)
                        {
                            dbDocument.FileName = document.FileName;
                            dbDocument.CustomFieldsText = document.CustomFields.ToString();
                            DataContext.UpdateObject(dbDocument);
                        }
                    });
        }

        /// <summary>
        /// When no user name is recorded, the login dialog must return true before a provider is
        /// created. In silent mode no dialog is shown and null is returned. A non-empty UserName
        /// skips the dialog, and the new instance uses the static connection from the earlier
        /// login.
        /// </summary>
        private DataProvider CreateDataContext()
        {
            if (string.IsNullOrEmpty(DataProvider.UserName))
            {
                var form = new DbLogonForm();
                if (!SilentModeIsOn)
                {
                    var result = form.ShowDialog();
                    if (result != true)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            return new DataProvider();
        }

        /// <summary>
        /// Opens new window and ask users to select schema from database. 
        /// </summary>
        /// <param name="dataContext">Current DataContext object.</param>
        /// <returns>Selected schema or null.</returns>
        private Schema SelectSchema(DataProvider dataContext, SelectDbSchemaFormModes mode)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }
            
            if (!SilentModeIsOn)
            {
                var form = new SelectDbSchemaForm(dataContext, mode);
                var result = form.ShowDialog();
                if (result != true)
                {
                    return null;
                }

                return form.ViewModel.SelectedSchema.Schema;
            }

            // In silent mode the static SelectedSchema is returned as it is, possibly null, which
            // Load and SaveAs treat like a cancel.
            return SelectedSchema;
        }

        internal static Schema SelectedSchema { get; set; }

        /// <summary>
        /// Populate current scene with selected schema.
        /// </summary>
        /// <param name="brasarex">Loaded schema from database.</param>
        /// <param name="mergeOption">True if we want merge given schema and current scene.</param>
        private void PopulateScene(Schema brasarex, bool mergeOption)
        {
            if (DataContext == null)
            {
                return;
            }

            // Events stay suspended for the whole population; the matching resume happens outside
            // this method.
            Scene.SuspendVisualObjectChangedEvent();

            if (!mergeOption)
            {
                Scene.Clear(false, false);
            }
            else
            {
                // select all items before merging
                new SelectAllCommand().Execute().Register();
            }

            // An empty or missing content string skips parsing, leaving the scene cleared, or
            // unchanged when merging.
            var content = DataContext.SchemaContent(brasarex.Id);
            if (!string.IsNullOrEmpty(content))
            {
                using (var stream = new MemoryStream())
                {
                    // The string is written as UTF-16, matching the encoding SaveScene uses, and
                    // the stream is rewound before XmlTextReader parses it.
                    var writer = new StreamWriter(stream, Encoding.Unicode);
                    writer.Write(content);
                    writer.Flush();
                    stream.Seek(0, SeekOrigin.Begin);

                    var dto = new SchemaDto();
                    var reader = new XmlTextReader(stream);
                    dto.ReadXml(reader);

                    var dtoConverter = new DtoConverter();
                    dtoConverter.LoadSchema(dto, mergeOption);
                }
            }

            // select loaded items after merging
            if (mergeOption)
            {
                // Inverting deselects the items that were selected before loading and selects the
                // ones added since.
                new InvertSelectionCommand().Execute().Register();
            }
        }

        /// <summary>
        /// Add background images from documents.
        /// </summary>
        private void PopulateBackgroundImages()
        {
            // Each background document attached to the schema becomes a background image object in
            // the scene.
            foreach (var document in Documents().Where(d => d.DocumentType == Document.DocumentTypes.Background))
            {
                var backgroundImage = IoC.Default.Get<IBackgroundImage>();
                backgroundImage.Initialize(document);
                Scene.AddVisualObject(backgroundImage);
            }
        }

        /// <summary>
        /// Save current scene.
        /// </summary>
        /// <param name="brasarex">Current schema.</param>
        private void SaveScene(Schema brasarex)
        {
            // Audit fields come from the static login name and the local time, and they are
            // written through the schema's own provider before the content.
            brasarex.LastModifiedBy = DataProvider.UserName;
            brasarex.LastModifiedOn = DateTime.Now;
            brasarex.DataProvider.UpdateObject(brasarex);

            var dtoConverter = new DtoConverter();
            var dto = dtoConverter.SaveSchema();

            using (var stream = new MemoryStream())
            {
                // Serialises the DTO as UTF-16 and reads the same bytes back with a UTF-16 reader,
                // giving the XML as a string that SetSchemaContent stores as gzip-compressed
                // UTF-8.
                var writer = new XmlTextWriter(stream, Encoding.Unicode);
                dto.WriteXml(writer);
                writer.Flush();

                var reader = new StreamReader(stream, Encoding.Unicode);
                stream.Seek(0, SeekOrigin.Begin);
                var content = reader.ReadToEnd();

                DataContext.SetSchemaContent(brasarex.Id, content);
            }
        }

        /// <summary>
        /// Pushes each background image's file name and custom fields to its document row; images
        /// whose document is not found under CurrentSchema are skipped inside
        /// UpdateDocumentProperties.
        /// </summary>
        private void SaveBackgroundImageProperties()
        {
            if (CurrentSchema == null)
            {
                return;
            }

            foreach (var backgroundImage in Scene.BackgroundImages)
            {
                var document = backgroundImage.Document();
                UpdateDocumentProperties(document);
            }
        }
    }
}
