/*
 * Base ribbon window that runs the shell's schema lifecycle (new, open, merge, save and save-as)
 * through the current data provider. Each open path asks whether to save unsaved changes, then
 * loads inside Scene.PostponeRefresh with auto-saving suspended. It then refreshes the scene and
 * registers the recent file. Resuming auto-saving and sending RefreshTemplatesMessage(false) sit
 * in a finally block, so they also happen after a failed load. Save paths cancel any pending
 * auto-save and suspend auto-saving around the write. WindowTitle mirrors every title change into
 * IoC.SchemeTitle.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.AirRequirements.Common.Messages;
using Fluent;
using Ninject;
using System.Diagnostics;
using NLog;

namespace BRASAREX.WelmeRen.Core
{
	public class ShellBase: RibbonWindow, IShell
	{
        /// <summary>
        /// Null until first read. The DataProvider getter fills it lazily, and the setter never
        /// stores null.
        /// </summary>
        private IDataProvider _currentDataProvider;
        private string _windowTitle;

        /// <summary>
        /// Resolved with TryGet on each access and may be null; RegisterRecentFile checks for that.
        /// </summary>
        private IRecentFilesService RecentFilesService
        {
            get { return IoC.Default.TryGet<IRecentFilesService>(); }
        }

        /// <summary>
        /// Only modes implementing IDefaultSceneDisplayMode are candidates. With edit-on-startup,
        /// the editing mode with the highest PriorityIndex wins. If there is no editing mode, the
        /// mode with the lowest PriorityIndex is used. Otherwise the highest PriorityIndex overall
        /// wins. Example: A(editing, 2), B(editing, 5), C(1): edit-on gives B; edit-off also gives
        /// B; edit-on without A and B gives C. With no candidates nothing is enabled.
        /// </summary>
        protected void EnableDefaultStartupDisplayMode()
        {
            var allModes = IoC.Scene.DisplayModes.Where(m => m is IDefaultSceneDisplayMode).Cast<IDefaultSceneDisplayMode>().ToList();
            if (ShellOptions.Default.TurnEditModeOnStartup)
            {
                var modeToSetInEdit = allModes.Where(m => m.IsSchemaEditingMode).OrderByDescending(m => m.PriorityIndex).FirstOrDefault();
                if (modeToSetInEdit != null)
                {
                    IoC.Scene.EnableDisplayMode(modeToSetInEdit.Id);
                    return;
                }
                else
                {
                    var modeToLeave = allModes.OrderBy(m => m.PriorityIndex).FirstOrDefault();
                    if (modeToLeave != null)
                    {
                        IoC.Scene.EnableDisplayMode(modeToLeave.Id);
                        return;
                    }
                }
            }
            else
            {
                var modeToEnable = allModes.OrderByDescending(m => m.PriorityIndex).FirstOrDefault();
                if (modeToEnable != null)
                {
                    IoC.Scene.EnableDisplayMode(modeToEnable.Id);
                }
            }
        }

        #region IShell implementation

        public string Version
        {
            // Reads the version of the assembly that contains ShellBase, not that of a derived
            // shell's assembly.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public IDataProvider DataProvider
        {
            get
            {
                // A null provider is first resolved from the registered providers. If none are
                // registered, a VanillaDataProvider is created and kept, so the getter never
                // returns null.
                if (_currentDataProvider == null)
                {
                    this.SetDefaultDataProvider();
                }
                return _currentDataProvider ?? (_currentDataProvider = new VanillaDataProvider());
            }
            set
            {
                // Assigning null, for example from a failed FirstOrDefault lookup, installs a
                // VanillaDataProvider.
                _currentDataProvider = value ?? new VanillaDataProvider();
            }
        }

        /// <summary>
        /// Prefers the provider flagged IsDefault, then the first registered one. It may still
        /// leave null, which the getter then covers.
        /// </summary>
        public void SetDefaultDataProvider()
        {
            _currentDataProvider = IoC.Default.GetAll<IDataProvider>().FirstOrDefault(p => p.IsDefault);
            if (_currentDataProvider == null)
            {
                _currentDataProvider = IoC.Default.GetAll<IDataProvider>().FirstOrDefault();
            }
        }

        public void SuspendAutoSaving()
        {
            AutoSavingService.Default.Suspend();
        }
        public void ResumeAutoSaving()
        {
            AutoSavingService.Default.Resume();
        }

        /// <summary>
        /// Reading DataProvider may itself resolve a default provider. Non-auto-save providers are
        /// skipped.
        /// </summary>
        protected void DeleteCurrentAutoSaveFileIfAny()
        {
            (DataProvider as IAutoSaveProvider)?.DeleteAutoSaveFile();
        }

        private void CloseOpenedFiles()
        {
            (DataProvider as IFileDataProvider)?.CloseAllFiles();
        }

        /// <summary>
        /// Cancel aborts the whole operation, No discards the changes, and Yes saves through the
        /// current provider before the reset. Without a message box, unsaved changes are dropped
        /// silently.
        /// </summary>
        public void CreateNewSchema()
        {
            if (IoC.Scene.HasUnsavedChanges && IoC.MessageBox != null)
            {
                var userResponse = IoC.MessageBox.ShowAskMessage(IoC.LanguageIsEnglish ? "Save the changes?" : "Сохранить изменения?", true);
                if (userResponse != MessageBoxResult.Cancel)
                {
                    if (userResponse == MessageBoxResult.Yes) DataProvider.Save();
                }
                else
                {
                    return;
                }
            }
            DeleteCurrentAutoSaveFileIfAny();
            CloseOpenedFiles();
            // The old schema's auto-save file and open files are released before the scene is
            // cleared. The provider is replaced only afterwards.
            IoC.Scene.Clear(saveDefaultLayer: true, raiseSceneReloaded: true);
            IoC.MessageMediator.Send(new RefreshTemplatesMessage(true));
            // With no IsDefault provider this yields null, so the setter installs a
            // VanillaDataProvider rather than the first registered provider.
            DataProvider = IoC.Default.GetAll<IDataProvider>().FirstOrDefault(p => p.IsDefault);
            IoC.MessageMediator.Send(new SetDefaultScale(4000));
        }


        /// <summary>
        /// A merge skips SaveCurrentSchemeIfNecessary, so it neither prompts nor deletes the
        /// auto-save file. Without a merge, Cancel at the prompt leaves everything unchanged.
        /// </summary>
        public void OpenSchema(IDataProvider dataProvider = null, bool mergeOption = false)
        {
            if (!mergeOption && !SaveCurrentSchemeIfNecessary()) return; 

            IoC.Scene.PostponeRefresh(() =>
            {
                SuspendAutoSaving();
                try
                {
                    var provider = dataProvider ?? DataProvider;
                    // On a failed load the lambda returns early: the provider and title stay
                    // unchanged and the scene is not refreshed. The finally block still resumes
                    // auto-saving.
                    if (!provider.Load(mergeOption)) return;
                    // A plain open adopts the loaded provider. A merge keeps the current provider
                    // and copies each document of the loaded one into it under the same Id and
                    // document type.
                    if (!mergeOption)
                    {
                        this.DataProvider = provider;
                        this.WindowTitle = provider.SchemaName;
                    }
                    else
                    {
                        foreach (var template in provider.Documents())
                        {
                            string docXml = provider.ExportDocument(template.Id, true);

                            DataProvider.ImportDocument(docXml, template.DocumentType, template.Id);
                        }
                    }
                    
                    // In a merge, RegisterRecentFile sees the current provider, so the file
                    // registered is the current one's and not the merged source.
                    IoC.Scene.RefreshAfterLoading(raiseSceneReloaded: true, isMerged: mergeOption);
                    this.RegisterRecentFile();
                    DataProvider.AfterLoad();
                }
                finally
                {
                    ResumeAutoSaving();
                    IoC.MessageMediator.Send(new RefreshTemplatesMessage(false));
                }
            });
        }

        /// <summary>
        /// Loads through the current provider, which must be a FileDataProviderBase or the cast
        /// throws. In a merge the current provider loads filePath with merging on, and the export
        /// and import loop reads and writes the same provider.
        /// </summary>
        public void OpenExternalSchemeFile(string filePath, bool mergeOption = false)
        {
            if (!mergeOption && !SaveCurrentSchemeIfNecessary()) return;

            IoC.Scene.PostponeRefresh(() =>
            {
                SuspendAutoSaving();
                try
                {
                    var provider = (FileDataProviderBase)this.DataProvider;
                    if (!provider.Load(filePath, mergeOption)) return;
                    if (!mergeOption)
                    {
                        this.DataProvider = provider;
                        this.WindowTitle = provider.SchemaName;
                    }
                    else
                    {
                        foreach (var template in provider.Documents())
                        {
                            DataProvider.ImportDocument(provider.ExportDocument(template.Id, true), template.DocumentType, template.Id);
                        }
                    }
                    IoC.Scene.RefreshAfterLoading(raiseSceneReloaded: true, isMerged: mergeOption);
                    this.RegisterRecentFile();
                }
                finally
                {
                    ResumeAutoSaving();
                    IoC.MessageMediator.Send(new RefreshTemplatesMessage(false));
                }
            });
        }

        /// <summary>
        /// The auto-save file is deleted before the prompt, whatever the answer. The method returns
        /// false only when the user picks Cancel; with no unsaved changes or no message box it
        /// returns true without asking.
        /// </summary>
        private bool SaveCurrentSchemeIfNecessary()
        {
            DeleteCurrentAutoSaveFileIfAny();
            if (IoC.Scene.HasUnsavedChanges && IoC.MessageBox != null)
            {
                var userResponse = IoC.MessageBox.ShowAskMessage(IoC.LanguageIsEnglish ? "Save the changes?" : "Сохранить изменения?", true);
                if (userResponse != MessageBoxResult.Cancel)
                {
                    if (userResponse == MessageBoxResult.Yes) DataProvider.Save();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Registers only when the provider is file-based, has a non-empty FileName, and a
        /// recent-files service is registered.
        /// </summary>
        private void RegisterRecentFile()
        {
            if (this.DataProvider is IFileDataProvider)
            {
                var schema = (IFileDataProvider) this.DataProvider;
                if (this.RecentFilesService != null && !String.IsNullOrEmpty(schema.FileName))
                {
                    RecentFilesService.RegisterRecentFile(schema.FileName);
                }
            }
        }

        /// <summary>
        /// Opens schema via one of the file data provider
        /// </summary>
        public void OpenSchemaFromFile(string fileName)
        {
            // The extension is lowercased and includes the dot, so "Plan.XML" matches a provider
            // whose FileExtension is ".xml". An unmatched extension falls back to the IsDefault
            // file provider.
            var fileExtension = (Path.GetExtension(fileName) ?? "").ToLower();
            var fileDataProvider = IoC.Default.GetAll<IFileDataProvider>().FirstOrDefault(p => p.FileExtension == fileExtension);
            if (fileDataProvider == null)
            {
                fileDataProvider = IoC.Default.GetAll<IFileDataProvider>().FirstOrDefault(p => p.IsDefault);
            }
            // Provider selection happens before the save prompt, so a file with no usable provider
            // returns without asking anything.
            if (fileDataProvider == null) return;
            if (!SaveCurrentSchemeIfNecessary()) return;
            
            IoC.Scene.PostponeRefresh(() =>
            {
                SuspendAutoSaving();
                try
                {
                    // A failed load keeps the previous provider and title.
                    if (!fileDataProvider.Load(fileName, false)) return;
                    this.DataProvider = fileDataProvider;
                    this.WindowTitle = fileDataProvider.SchemaName;
                    IoC.Scene.RefreshAfterLoading(raiseSceneReloaded: true, isMerged: false);
                    this.RegisterRecentFile();
                }
                finally
                {
                    ResumeAutoSaving();
                    IoC.MessageMediator.Send(new RefreshTemplatesMessage(false));
                }
            });
        }

        /// <summary>
        /// With unsaved changes the file opens in a new process of the program's executable, so the
        /// current schema stays untouched. Otherwise it replaces the current schema in place.
        /// </summary>
        public void OpenSchemaFromFileInNewWindow(string fileName)
        {
            if (IoC.Scene.HasUnsavedChanges)
            {
                // Starts a second instance of the running executable. The file name is wrapped in
                // quotes so a path with spaces arrives as a single argument.
                var shellAssemblyName = Process.GetCurrentProcess().MainModule.FileName;
                try
                {
                    Process.Start(shellAssemblyName, "\"" + fileName + "\"");
                }
                catch (FileNotFoundException ex)
                {
                    IoC.MessageBox.ShowError(ex.Message);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    IoC.MessageBox.ShowError(ex.Message);
                }
            }
            else
            {
                OpenSchemaFromFile(fileName);
            }
        }

        /// <summary>
        /// Saves schema via current data provider.
        /// </summary>
        public void SaveSchema()
        {
            // When the current format cannot save, a Yes answer switches to the default provider.
            // The check after the prompt runs again because the new provider may also be unable to
            // save; without a message box that check alone decides.
            if (!DataProvider.CanSaveScene && IoC.MessageBox != null)
            {
                var errorMessage = IoC.LanguageIsEnglish ? "You cannot save the schema in the current format. Please, try to save the schema using another format." : "Сохранение схемы в данном формате невозможно. Попробовать сохранить схему, используя формат по умолчанию?";
                if (IoC.MessageBox.ShowAskMessage(errorMessage, false) == MessageBoxResult.Yes)
                {
                    SetDefaultDataProvider();
                }
                else
                {
                    return;
                }
            }
            if (!DataProvider.CanSaveScene) return;
            // The pending auto-save is dropped before suspending. The title changes only when Save
            // returns true, and auto-saving resumes even if Save throws.
            AutoSavingService.Default.CancelPendingSave();
            SuspendAutoSaving();
            try
            {
                if (DataProvider.Save())
                {
                    this.WindowTitle = DataProvider.SchemaName;
                }
            }
            finally
            {
                ResumeAutoSaving();
            }
        }


        /// <summary>
        /// A fresh IFileDataProvider is resolved rather than reusing the current provider. If none
        /// is registered the method returns, but only after the auto-save file has already been
        /// deleted.
        /// </summary>
        public void SaveSchemaAs(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            AutoSavingService.Default.CancelPendingSave();
            var saved = false;
            SuspendAutoSaving();
            try
            {
                DeleteCurrentAutoSaveFileIfAny();
                var dataProvider = IoC.Default.TryGet<IFileDataProvider>();
                if (dataProvider == null) return;
                // saved becomes true only when SaveAs returns without throwing. The title and
                // recent file are updated after auto-saving has resumed.
                dataProvider.SaveAs(fileName);
                this.DataProvider = dataProvider;
                saved = true;
            }
            finally
            {
                ResumeAutoSaving();
            }
            if (saved)
            {
                this.WindowTitle = DataProvider.SchemaName;
                this.RegisterRecentFile();
            }
        }

        /// <summary>
        /// Passing the current provider instance is a no-op. When SaveAs returns false, the current
        /// provider and title stay unchanged.
        /// </summary>
        public void SaveSchemaAs(IDataProvider dataProvider)
        {
            if (dataProvider == null) throw new ArgumentNullException(nameof(dataProvider));
            if (this.DataProvider == dataProvider) return;
            AutoSavingService.Default.CancelPendingSave();
            SuspendAutoSaving();
            try
            {
                DeleteCurrentAutoSaveFileIfAny();
                if (dataProvider.SaveAs())
                {
                    this.DataProvider = dataProvider;
                }
                else
                {
                    return;
                }
                this.WindowTitle = this.DataProvider.SchemaName;
                this.RegisterRecentFile();
            }
            finally
            {
                ResumeAutoSaving();
            }
        }

        public Window OwnerForDialogs => this;

        public virtual bool PanelContainerIsVisible { get; set; }

        /// <summary>
        /// Each assignment also updates IoC.SchemeTitle, so derived overrides should keep calling
        /// this setter.
        /// </summary>
        public virtual string WindowTitle
        {
            get { return _windowTitle; }
            set
            {
                _windowTitle = value;
                IoC.SchemeTitle = value;
            }
        }

        /// <summary>
        /// Base returns no panel container and AddKeyBinding ignores its bindings; derived shells
        /// override them.
        /// </summary>
        public virtual IShellPanelService PanelContainer => null;

        public virtual void AddKeyBinding(System.Windows.Input.KeyGesture gesture, ICommand command)
        {
        }

        public event EventHandler<ShellEventArgs> OnShellEvent;

        /// <summary>
        /// The null check lets the event be raised when no handler is subscribed.
        /// </summary>
        public void RaiseShellEvent(Guid eventId)
        {
            if (OnShellEvent != null) OnShellEvent(this, new ShellEventArgs(eventId));
        }

        #endregion
	};
}
