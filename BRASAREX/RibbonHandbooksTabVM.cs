/*
 * Exposes the ribbon's handbook tab buttons as bindable commands that do no work of their own:
 * each command, when executed, raises a shell event through IoC.Shell, identified by a fixed Guid,
 * and returns. The only instance state is the cached command objects, each created the first time
 * its property is read and reused afterwards. Every action follows one pattern of Guid field,
 * backing field, command property and static raiser, so adding a button means adding all four with
 * a new, distinct Guid.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Input;

namespace BRASAREX
{
    /// <summary>
    /// Derives from ViewModelBase but raises no property changes itself; the command properties
    /// never change after first creation, so a view can bind them once.
    /// </summary>
    class RibbonHandbooksTabVM : ViewModelBase
    {
        /// <summary>
        /// Fan template group: open, save and load. The raised event carries only the Guid, so a
        /// receiver can tell these actions apart only by these values; they must stay distinct from
        /// each other and unchanged, or raised events will no longer match what handles them.
        /// </summary>
        private static readonly Guid OpenFanTemplateEditorEventId = new Guid("0e4423c6-8d26-4073-a8e2-05452f932681");
        private static readonly Guid SaveFanTemplatesEventId = new Guid("2f51223b-8dd8-45d0-8941-e887ce2967c0");
        private static readonly Guid LoadFanTemplatesEventId = new Guid("0f6d1ae0-f0b9-4572-a922-cb1212669aee");

        /// <summary>
        /// Rib type group has four actions, with an export event besides save and load to file.
        /// </summary>
        private static readonly Guid OpenRibTypeEditorEventId = new Guid("8cac004f-8a83-4f68-8f62-2aa0d1883a16");
        private static readonly Guid ExportRibTypesEventId = new Guid("e6edb427-9d35-4e68-ac10-5184cae978a1");
        private static readonly Guid SaveRibTypesToFileEventId = new Guid("9aa059c4-c881-4e70-ac61-cecaebe500fe");
        private static readonly Guid LoadRibTypesFromFileEventId = new Guid("1e02bc20-e305-4c44-913a-1b6b57ef5a13");

        /// <summary>
        /// Seal resistance group: open, save and load.
        /// </summary>
        private static readonly Guid OpenSealResistanceEditorEventId = new Guid("eec95dfc-962c-421c-90bb-0afdf473f726");
        private static readonly Guid SaveSealResistancesEventId = new Guid("dee7affd-1b16-4a90-8a97-b5c12159092d");
        private static readonly Guid LoadSealResistancesEventId = new Guid("8ad77b5f-e4e9-4920-a668-eb8af8b3f1a5");

        /// <summary>
        /// Phone book has only an open event; the executors group that follows has open, save and
        /// load.
        /// </summary>
        private static readonly Guid OpenPhoneBookEventId = new Guid("04b12c78-8bbe-451e-b8ef-6a11866b594b");
        private static readonly Guid OpenExecutorsEventId = new Guid("9b34cc5b-e35c-40a6-a2c0-304ad8ce11fa");
        private static readonly Guid SaveExecutorsEventId = new Guid("ebda672e-0b35-45e8-842c-384553709da4");
        private static readonly Guid LoadExecutorsEventId = new Guid("ed93d890-0ce6-4393-92e5-984d5f20322a");

        /// <summary>
        /// Sensor group: open, save and load.
        /// </summary>
        private static readonly Guid OpenSensorsEventId = new Guid("3bb254a6-50a3-4dfe-90ba-92a2dba3d590");
        private static readonly Guid SaveSensorsEventId = new Guid("e49e28d9-ba50-4a97-a36d-f9a312d5b027");
        private static readonly Guid LoadSensorsEventId = new Guid("dbdd6f62-e9d8-4df3-abb0-910c4532904a");

        /// <summary>
        /// Pump group: open, save and load.
        /// </summary>
        private static readonly Guid OpenPumpEditorEventId = new Guid("b698e347-b67d-4c8b-b5a3-deef343d67cf");
        private static readonly Guid SavePumpsEventId = new Guid("73ac0375-3fad-46e7-b4b2-19e15665dbca");
        private static readonly Guid LoadPumpsEventId = new Guid("244693cd-1876-480d-949c-02e15742ce23");

        /// <summary>
        /// Pipe editor, like economic costs below, has only an open event, with no save or load.
        /// </summary>
        private static readonly Guid OpenPipeEditorEventId = new Guid("3a8c8f3d-55b6-4c80-aa00-f51c29912bb7");

        private static readonly Guid OpenEconomicCostsEventId = new Guid("643a2cbb-b803-492e-9213-75441859a1c8");

        /// <summary>
        /// Stays null until OpenFanTemplateEditorCommand is first read.
        /// </summary>
        private RelayCommand _openFanTemplateEditorCommand;
        public ICommand OpenFanTemplateEditorCommand
        {
            // The ?? assignment builds the RelayCommand on first read and returns the stored one
            // after, so every binding gets the same instance; the lambda ignores its argument, so
            // a CommandParameter set in the view has no effect.
            get { return _openFanTemplateEditorCommand ?? (_openFanTemplateEditorCommand = new RelayCommand(args => OpenFanTemplateEditor())); }
        }

        /// <summary>
        /// Static because it uses no instance state; it only hands the event id to the shell, and
        /// nothing here checks the outcome.
        /// </summary>
        private static void OpenFanTemplateEditor()
        {
            IoC.Shell.RaiseShellEvent(OpenFanTemplateEditorEventId);
        }

        private RelayCommand _saveFanTemplatesCommand;
        public ICommand SaveFanTemplatesCommand
        {
            // Same lazy pattern: one RelayCommand per view model instance, argument ignored.
            get { return _saveFanTemplatesCommand ?? (_saveFanTemplatesCommand = new RelayCommand(args => SaveFanTemplates())); }
        }

        /// <summary>
        /// Raises the fan template save event; where and how templates are written is left to
        /// whatever receives it.
        /// </summary>
        private static void SaveFanTemplates()
        {
            IoC.Shell.RaiseShellEvent(SaveFanTemplatesEventId);
        }

        private RelayCommand _loadFanTemplatesCommand;
        public ICommand LoadFanTemplatesCommand
        {
            // Created on first read and then reused, like the other commands.
            get { return _loadFanTemplatesCommand ?? (_loadFanTemplatesCommand = new RelayCommand(args => LoadFanTemplates())); }
        }

        /// <summary>
        /// Raises the fan template load event only; no file name or data is passed along.
        /// </summary>
        private static void LoadFanTemplates()
        {
            IoC.Shell.RaiseShellEvent(LoadFanTemplatesEventId);
        }

        private RelayCommand _openRibTypeEditorCommand;
        public ICommand OpenRibTypeEditorCommand
        {
            // Lazily created command that opens the rib type editor.
            get { return _openRibTypeEditorCommand ?? (_openRibTypeEditorCommand = new RelayCommand(args => OpenRibTypeEditor())); }
        }

        private static void OpenRibTypeEditor()
        {
            IoC.Shell.RaiseShellEvent(OpenRibTypeEditorEventId);
        }

        private RelayCommand _exportRibTypesCommand;
        public ICommand ExportRibTypesCommand
        {
            // Export is a separate event from saving to a file below, so the two buttons must keep
            // their own Guids.
            get { return _exportRibTypesCommand ?? (_exportRibTypesCommand = new RelayCommand(args => ExportRibTypes())); }
        }

        private static void ExportRibTypes()
        {
            // Raises the rib type export event and returns.
            IoC.Shell.RaiseShellEvent(ExportRibTypesEventId);
        }

        private RelayCommand _saveRibTypesToFileCommand;
        public ICommand SaveRibTypesToFileCommand
        {
            // Lazily created command for saving rib types to a file.
            get { return _saveRibTypesToFileCommand ?? (_saveRibTypesToFileCommand = new RelayCommand(args => SaveRibTypesToFile())); }
        }

        private static void SaveRibTypesToFile()
        {
            // Only the event id is sent; choosing a file is not done here.
            IoC.Shell.RaiseShellEvent(SaveRibTypesToFileEventId);
        }

        private RelayCommand _loadRibTypesFromFileCommand;
        public ICommand LoadRibTypesFromFileCommand
        {
            // Lazily created command for loading rib types from a file.
            get { return _loadRibTypesFromFileCommand ?? (_loadRibTypesFromFileCommand = new RelayCommand(args => LoadRibTypesFromFile())); }
        }

        private static void LoadRibTypesFromFile()
        {
            IoC.Shell.RaiseShellEvent(LoadRibTypesFromFileEventId);
        }

        private RelayCommand _openSealResistanceEditorCommand;
        public ICommand OpenSealResistanceEditorCommand
        {
            // Lazily created command for the seal resistance editor.
            get { return _openSealResistanceEditorCommand ?? (_openSealResistanceEditorCommand = new RelayCommand(args => OpenSealResistanceEditor())); }
        }

        private static void OpenSealResistanceEditor()
        {
            IoC.Shell.RaiseShellEvent(OpenSealResistanceEditorEventId);
        }

        private RelayCommand _saveSealResistancesCommand;
        public ICommand SaveSealResistancesCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _saveSealResistancesCommand ?? (_saveSealResistancesCommand = new RelayCommand(args => SaveSealResistances())); }
        }

        private static void SaveSealResistances()
        {
            IoC.Shell.RaiseShellEvent(SaveSealResistancesEventId);
        }

        private RelayCommand _loadSealResistancesCommand;
        public ICommand LoadSealResistancesCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _loadSealResistancesCommand ?? (_loadSealResistancesCommand = new RelayCommand(args => LoadSealResistances())); }
        }

        private static void LoadSealResistances()
        {
            IoC.Shell.RaiseShellEvent(LoadSealResistancesEventId);
        }

        private RelayCommand _openPhoneBookCommand;
        public ICommand OpenPhoneBookCommand
        {
            // The phone book has no save or load command on this tab.
            get { return _openPhoneBookCommand ?? (_openPhoneBookCommand = new RelayCommand(args => OpenPhoneBook())); }
        }

        private static void OpenPhoneBook()
        {
            IoC.Shell.RaiseShellEvent(OpenPhoneBookEventId);
        }

        private RelayCommand _openExecutorsCommand;
        public ICommand OpenExecutorsCommand
        {
            // Lazily created command that opens the executors handbook.
            get { return _openExecutorsCommand ?? (_openExecutorsCommand = new RelayCommand(args => OpenExecutors())); }
        }

        private static void OpenExecutors()
        {
            IoC.Shell.RaiseShellEvent(OpenExecutorsEventId);
        }

        private RelayCommand _saveExecutorsCommand;
        public ICommand SaveExecutorsCommand
        {
            // Save and load for executors mirror the other groups, each with its own Guid.
            get { return _saveExecutorsCommand ?? (_saveExecutorsCommand = new RelayCommand(args => SaveExecutors())); }
        }

        private static void SaveExecutors()
        {
            IoC.Shell.RaiseShellEvent(SaveExecutorsEventId);
        }

        private RelayCommand _loadExecutorsCommand;
        public ICommand LoadExecutorsCommand
        {
            get { return _loadExecutorsCommand ?? (_loadExecutorsCommand = new RelayCommand(args => LoadExecutors())); }
        }

        private static void LoadExecutors()
        {
            IoC.Shell.RaiseShellEvent(LoadExecutorsEventId);
        }

        private RelayCommand _openSensorsCommand;
        public ICommand OpenSensorsCommand
        {
            // Lazily created command that opens the sensors handbook.
            get { return _openSensorsCommand ?? (_openSensorsCommand = new RelayCommand(args => OpenSensors())); }
        }

        private static void OpenSensors()
        {
            IoC.Shell.RaiseShellEvent(OpenSensorsEventId);
        }

        private RelayCommand _saveSensorsCommand;
        public ICommand SaveSensorsCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _saveSensorsCommand ?? (_saveSensorsCommand = new RelayCommand(args => SaveSensors())); }
        }

        private static void SaveSensors()
        {
            IoC.Shell.RaiseShellEvent(SaveSensorsEventId);
        }

        private RelayCommand _loadSensorsCommand;
        public ICommand LoadSensorsCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _loadSensorsCommand ?? (_loadSensorsCommand = new RelayCommand(args => LoadSensors())); }
        }

        private static void LoadSensors()
        {
            IoC.Shell.RaiseShellEvent(LoadSensorsEventId);
        }

        private RelayCommand _openPumpEditorCommand;
        public ICommand OpenPumpEditorCommand
        {
            // Lazily created command for the pump editor.
            get { return _openPumpEditorCommand ?? (_openPumpEditorCommand = new RelayCommand(args => OpenPumpEditor())); }
        }

        private static void OpenPumpEditor()
        {
            IoC.Shell.RaiseShellEvent(OpenPumpEditorEventId);
        }

        private RelayCommand _savePumpsCommand;
        public ICommand SavePumpsCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _savePumpsCommand ?? (_savePumpsCommand = new RelayCommand(args => SavePumps())); }
        }

        private static void SavePumps()
        {
            IoC.Shell.RaiseShellEvent(SavePumpsEventId);
        }

        private RelayCommand _loadPumpsCommand;
        public ICommand LoadPumpsCommand
        {
            // Same lazy pattern, argument ignored.
            get { return _loadPumpsCommand ?? (_loadPumpsCommand = new RelayCommand(args => LoadPumps())); }
        }

        private static void LoadPumps()
        {
            IoC.Shell.RaiseShellEvent(LoadPumpsEventId);
        }

        private RelayCommand _openPipeEditorCommand;
        public ICommand OpenPipeEditorCommand
        {
            // Only an open command exists for pipes.
            get { return _openPipeEditorCommand ?? (_openPipeEditorCommand = new RelayCommand(args => OpenPipeEditor())); }
        }

        private static void OpenPipeEditor()
        {
            IoC.Shell.RaiseShellEvent(OpenPipeEditorEventId);
        }

        private RelayCommand _openEconomicCostsCommand;
        public ICommand OpenEconomicCostsCommand
        {
            // Last command of the tab; like pipes it only opens its view.
            get { return _openEconomicCostsCommand ?? (_openEconomicCostsCommand = new RelayCommand(args => OpenEconomicCosts())); }
        }

        private static void OpenEconomicCosts()
        {
            // Raises the economic costs open event and returns.
            IoC.Shell.RaiseShellEvent(OpenEconomicCostsEventId);
        }

    }
}
