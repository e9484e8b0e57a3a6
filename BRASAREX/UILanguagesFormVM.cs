/*
 * Backs the language picker. It lists the available UI languages, tracks the selection, and
 * exposes whether the selection differs from the active language. Its save command stores the
 * chosen language id and restarts the application so the new language takes effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class UILanguagesFormVM : ViewModelBase
    {
        private IUILanguage _selectedLanguage;
        private RelayCommand _saveAndRestartCommand;

        /// <summary>
        /// The command is created on first access and reused afterwards, so bindings always see the
        /// same instance.
        /// </summary>
        public ICommand SaveAndRestartCommand =>
            this._saveAndRestartCommand ??= new RelayCommand(args => this.SaveAndRestart());

        public UILanguagesFormVM()
            => this._selectedLanguage = IoC.Language.CurrentLanguage;

        public IEnumerable<IUILanguage> Languages => IoC.Language.Languages;

        public IUILanguage SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
            set
            {
                // A null value is ignored, so clearing the list selection keeps the last chosen
                // language.
                if (value is null)
                {
                    return;
                }

                this._selectedLanguage = value;
                this.RaisePropertyChanged(nameof(this.LanguageCanBeChanged));
            }
        }

        /// <summary>
        /// This is a reference comparison against the active language object. Selecting the current
        /// language again gives false, and the command then does nothing.
        /// </summary>
        public bool LanguageCanBeChanged => this._selectedLanguage != IoC.Language.CurrentLanguage;

        private void SaveAndRestart()
        {
            if (!this.LanguageCanBeChanged)
            {
                return;
            }

            // Removes the autosave file before exiting, when the current data provider supports
            // autosave.
            if (IoC.Shell?.DataProvider is IAutoSaveProvider autoSaveProvider)
            {
                autoSaveProvider.DeleteAutoSaveFile();
            }

            ShellOptions.Default.CurrentUILanguageId = this._selectedLanguage.Id;
            ShellOptions.Default.Save();
            // Launches a new copy of the same executable, then ends this process with exit code 0.
            // The language id must be saved before the launch so the new process reads it.
            Process.Start(Process.GetCurrentProcess().MainModule.FileName);
            Environment.Exit(0);
        }
    }
}
