/*
 * View model behind the schema selection dialog. The constructor loads all mines and selects the
 * first one. That selection fills Schemas with the mine's schemas sorted by name and selects the
 * first of them. NewName drives two commands that insert a new mine or schema into the database;
 * on success they add it to its list and select it, which runs the same selection logic. Every
 * database call goes through ErrorHandler.TryExecuteDbAction, and when a load yields nothing the
 * lists fall back to empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Mines of the database and the schemas of the selected mine; when saving, a new mine or schema
    /// can be added under the entered name.
    /// </summary>
    internal class SelectDbSchemaFormVM : NotifyObject
    {
        private readonly DataProvider _dataContext;
        private Mine _selectedMine;
        private SchemaVM _selectedSchema;
        private string _newName = "";

        public SelectDbSchemaFormVM(DataProvider dataContext, SelectDbSchemaFormModes mode)
        {
            _dataContext = dataContext ?? throw new ArgumentNullException(nameof(dataContext));
            Mode = mode;
            // If the load fails, Mines stays null here; the next line then puts in an empty
            // collection, so bindings and FirstOrDefault never see null.
            ErrorHandler.TryExecuteDbAction(() => Mines = new ObservableCollection<Mine>(_dataContext.Mines()));
            Mines = Mines ?? new ObservableCollection<Mine>();
            // Both commands are created before SelectedMine is set below, because the SelectedMine
            // setter calls AddSchemaCommand.RefreshCanExecute.
            AddMineCommand = new RelayCommand(o => !string.IsNullOrWhiteSpace(NewName), o => AddMine());
            AddSchemaCommand = new RelayCommand(o => SelectedMine != null && !string.IsNullOrWhiteSpace(NewName), o => AddSchema());
            SelectedMine = Mines.FirstOrDefault();
        }

        public SelectDbSchemaFormModes Mode { get; }

        public bool IsSaving => Mode == SelectDbSchemaFormModes.SchemaSaving;

        public ObservableCollection<Mine> Mines { get; private set; }

        public ObservableCollection<SchemaVM> Schemas { get; } = new ObservableCollection<SchemaVM>();

        public Mine SelectedMine
        {
            get { return _selectedMine; }
            set
            {
                // When SetProperty reports no change, the current schema list and selection are
                // kept as they are.
                if (!SetProperty(ref _selectedMine, value))
                {
                    return;
                }
                Schemas.Clear();
                if (value != null)
                {
                    IEnumerable<Schema> schemas = null;
                    // ToList runs the query inside the guarded action, so a database error is
                    // raised there. A failed call leaves schemas null, and the loop then walks an
                    // empty sequence.
                    ErrorHandler.TryExecuteDbAction(() => schemas = _dataContext.MineSchemas(value.Id).ToList());
                    foreach (var schema in (schemas ?? Enumerable.Empty<Schema>()).OrderBy(s => s.Name))
                    {
                        Schemas.Add(new SchemaVM(schema));
                    }
                }
                // Selecting the first schema, or null when the list is empty or no mine is
                // selected, keeps SelectedSchema from pointing at a schema of the previous mine.
                SelectedSchema = Schemas.FirstOrDefault();
                // A new schema needs a selected mine, so this command's availability is rechecked
                // on every mine change.
                AddSchemaCommand.RefreshCanExecute();
            }
        }

        public SchemaVM SelectedSchema
        {
            get { return _selectedSchema; }
            set { SetProperty(ref _selectedSchema, value); }
        }

        public string NewName
        {
            get { return _newName; }
            set
            {
                SetProperty(ref _newName, value);
                AddMineCommand.RefreshCanExecute();
                AddSchemaCommand.RefreshCanExecute();
            }
        }

        public RelayCommand AddMineCommand { get; }

        public RelayCommand AddSchemaCommand { get; }

        private void AddMine()
        {
            // The entered name is trimmed, for example "  North " is stored as "North"; CanExecute
            // has already ruled out blank input.
            var mine = new Mine(_dataContext) { Name = NewName.Trim() };
            // The mine joins the list and becomes selected only if the insert succeeded; selecting
            // it runs the setter, which queries that mine's schemas.
            if (ErrorHandler.TryExecuteDbAction(() => _dataContext.InsertObject(mine)))
            {
                Mines.Add(mine);
                SelectedMine = mine;
            }
        }

        private void AddSchema()
        {
            // AddSchemaCommand's CanExecute requires SelectedMine, so its Id is available here.
            var schema = new Schema(_dataContext) { Name = NewName.Trim(), MineId = SelectedMine.Id };
            if (ErrorHandler.TryExecuteDbAction(() => _dataContext.InsertObject(schema)))
            {
                var schemaVM = new SchemaVM(schema);
                // The new schema is appended at the end rather than in name order; the list is
                // sorted only when a mine's schemas are reloaded.
                Schemas.Add(schemaVM);
                SelectedSchema = schemaVM;
            }
        }
    }
}
