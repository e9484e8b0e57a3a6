/*
 * Backs the measurement type dialog. On construction it builds one selectable item for each
 * measurement type that applies to the edited object, sorted by display name. It then re-ticks the
 * types last chosen for an object of the same runtime type. Each tick change refreshes the create
 * command and stores the current choice in a static dictionary, so every dialog instance shares
 * that memory. Running the command adds one measurement per ticked type and raises
 * MeasurementCreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class MeasurementCreatorVM : ViewModelBase
    {
        public MeasurementCreatorVM(IVisualObject editedObject)
        {
            if (editedObject == null)
                throw new ArgumentNullException(nameof(editedObject));
            EditedObject = editedObject;
            PopulateTypes();
            // Must follow PopulateTypes, because it only ticks items that are already in the list.
            RestoreSelectedTypes();
        }

        public RelayCommand CreateCommand
        {
            get
            {
                return _createCommand ?? (_createCommand = new RelayCommand(
                    args =>
                    {
                        // Create is enabled only while at least one type is ticked.
                        return SelectedTypes.Any();
                    },
                    args =>
                    {
                        Create();
                    }));
            }
        }

        public IVisualObject EditedObject { get; private set; }
        public IEnumerable<MeasurementTypeVM> Types { get { return _types; } }

        /// <summary>
        /// Called by MeasurementTypeVM each time an item's IsSelected actually changes.
        /// </summary>
        internal void UpdateCanCreateMeasurement()
        {
            CreateCommand.RefreshCanExecute();
            SaveSelectedTypeIds();
        }

        private void SaveSelectedTypeIds()
        {
            // Skipped while RestoreSelectedTypes is ticking items. Otherwise each restored tick
            // would rewrite the stored set from the partial selection, dropping stored ids of
            // types that do not apply to this object.
            if (_suspendSavingSelectedTypes)
                return;
            // The key is the runtime type GUID of the edited object, not its Id, so all objects of
            // one class share a remembered selection.
            var type = EditedObject.GetType();
            if (!_selectedTypeIds.ContainsKey(type.GUID))
                _selectedTypeIds.Add(type.GUID, new HashSet<Guid>());
            var type_ids = _selectedTypeIds[type.GUID];
            // The set is rebuilt every time to mirror the current ticks. For example, ticking A
            // then B stores {A, B}, and then unticking A leaves {B}.
            type_ids.Clear();
            foreach (var t in _types)
                if (t.IsSelected)
                    type_ids.Add(t.MeasurementType.Id);
        }

        /// <summary>
        /// Deferred query, so each enumeration reflects the current ticks.
        /// </summary>
        private IEnumerable<IMeasurementType> SelectedTypes { get { return _types.Where(t => t.IsSelected).Select(t => t.MeasurementType); } }

        private void PopulateTypes()
        {
            _types.Clear();
            // Only types whose IsApplicable accepts the edited object are offered.
            _types.AddRange(IoC.Measurements.MeasurementTypes
                .Where(t => t.IsApplicable(EditedObject))
                .OrderBy(t => t.DisplayName)
                .Select(t => new MeasurementTypeVM(t, this)));
        }

        private void RestoreSelectedTypes()
        {
            _suspendSavingSelectedTypes = true;
            var type = EditedObject.GetType();
            if (_selectedTypeIds.ContainsKey(type.GUID))
            {
                var type_ids = _selectedTypeIds[type.GUID];
                foreach (var t in _types)
                    if (type_ids.Contains(t.MeasurementType.Id))
                        t.IsSelected = true;
            }
            _suspendSavingSelectedTypes = false;
        }

        public IList<Measurement> CreatedMeasurements { get; private set; }

        private void Create()
        {
            if (SelectedTypes == null)
                return;
            CreatedMeasurements = new List<Measurement>();
            foreach (var t in SelectedTypes)
            {
                var m = new Measurement() { ObjectId = EditedObject.Id, TypeId = t.Id };
                IoC.Measurements.AddMeasurement(m);
                // Inserting at index 0 reverses the order, so for ticked types A, B, C in display
                // order the list ends up C, B, A.
                CreatedMeasurements.Insert(0, m);
            }

            MeasurementCreated?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler MeasurementCreated;

        /// <summary>
        /// Maps an object runtime type GUID to the set of chosen measurement type ids. It is
        /// static, so it lasts for the whole process.
        /// </summary>
        private static Dictionary<Guid, HashSet<Guid>> _selectedTypeIds = new Dictionary<Guid, HashSet<Guid>>();

        private bool _suspendSavingSelectedTypes;

        private RelayCommand _createCommand;
        private List<MeasurementTypeVM> _types = new List<MeasurementTypeVM>();
    }
}
