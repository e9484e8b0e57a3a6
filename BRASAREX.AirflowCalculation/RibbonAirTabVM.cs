/*
 * Backs the air ribbon tab by exposing command objects for binding, keeping a sorted list of user
 * ventilation modes in step with the vent mode service, and reacting to shell and scene events.
 * Shell events whose id matches one of the fixed ids run a new instance of the matching command,
 * and the vent-modes-changed id rebuilds the list. A scene reload adds the default mode only for a
 * newly created scene, then rebuilds. Removing a mode asks the user first, then clears the mode's
 * data from the scene's rib items, deletes it from the service, raises the change event and moves
 * the scene off it if it was current.
 */
namespace BRASAREX.AirflowCalculation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using BRASAREX.WelmeRen.Common;

	class RibbonAirTabVM : ViewModelBase
	{
		/// <summary>
		/// Ids compared against each incoming shell event in the constructor's handler; each id
		/// runs one command.
		/// </summary>
		static readonly Guid OpenFanTemplateEditorEventId = new Guid("0e4423c6-8d26-4073-a8e2-05452f932681");
		static readonly Guid SaveFanTemplatesEventId = new Guid("2f51223b-8dd8-45d0-8941-e887ce2967c0");
		static readonly Guid LoadFanTemplatesEventId = new Guid("0f6d1ae0-f0b9-4572-a922-cb1212669aee");

		static readonly Guid OpenRibTypeEditorEventId = new Guid("8cac004f-8a83-4f68-8f62-2aa0d1883a16");
		static readonly Guid ExportRibTypesEventId = new Guid("e6edb427-9d35-4e68-ac10-5184cae978a1");
		static readonly Guid SaveRibTypesToFileEventId = new Guid("9aa059c4-c881-4e70-ac61-cecaebe500fe");
		static readonly Guid LoadRibTypesFromFileEventId = new Guid("1e02bc20-e305-4c44-913a-1b6b57ef5a13");

		static readonly Guid OpenSealResistanceEditorEventId = new Guid("eec95dfc-962c-421c-90bb-0afdf473f726");
		static readonly Guid SaveSealResistancesEventId = new Guid("dee7affd-1b16-4a90-8a97-b5c12159092d");
		static readonly Guid LoadSealResistancesEventId = new Guid("8ad77b5f-e4e9-4920-a668-eb8af8b3f1a5");

		/// <summary>
		/// Raised by RemoveVentMode and handled in the constructor by rebuilding the list, so any
		/// instance subscribed to the shell resyncs.
		/// </summary>
		static readonly Guid VentModesChangedEventId = new Guid("266e0794-2221-4001-bae7-fb325a507404");

		/// <summary>
		/// Backing fields for the command properties, filled on first read.
		/// </summary>
		OpenRibTypeEditorCommand _openRibbonTypeEditorCommand;
		LoadRibTypesFromFileCommand _loadRibTypesFromFileCommand;
		SaveRibTypesToFileCommand _saveRibTypesToFileCommand;
		OpenAirPermeabilityEditorCommand _openSealREditorCommand;
		LoadAirPermeabilitiesCommand _loadSealRCommand;
		SaveAirPermeabilitiesCommand _saveSealRCommand;
		OpenFanTemplateEditorCommand _openFanTemplateEditorCommand;
		LoadFanTemplatesCommand _loadFanTemplatesCommand;
		SaveFanTemplatesCommand _saveFanTemplatesCommand;
		ExportRibTypesCommand _exportRibTypesCommand;
		CreatePressureChartShellCommand _createPressureChartCommand;
		CreateTChartShellCommand _createTChartCommand;
		CreateGasConcentrationChartShellCommand _createGasConcentrationChartCommand;
		ViewPressureDeltaShellCommand _viewPressureDeltaCommand;
		ViewPowerInputShellCommand _viewPowerInputCommand;
		CreateUserVentModeCommand _createUserVentModeCommand;
		/// <summary>
		/// Cleared and refilled in place, never replaced, so read-only wrappers handed out by
		/// VentModes keep seeing the current contents.
		/// </summary>
		readonly SmartCollection<VentModeVM> _ventModes = new SmartCollection<VentModeVM>();

		public RibbonAirTabVM()
		{
			// The default mode is ensured before the first population of the list.
			AirflowProperties.VentModeService.Default.AddDefaultVentMode();
			PopulateVentModes();

			// The checks are independent ifs, and each match runs a freshly created command, not
			// the cached instance exposed by the properties.
			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (e.EventId == VentModesChangedEventId)
				{
					PopulateVentModes();
				}

				if (e.EventId == OpenFanTemplateEditorEventId)
				{
					new OpenFanTemplateEditorCommand().Execute(null);
				}

				if (e.EventId == SaveFanTemplatesEventId)
				{
					new SaveFanTemplatesCommand().Execute(null);
				}

				if (e.EventId == LoadFanTemplatesEventId)
				{
					new LoadFanTemplatesCommand().Execute(null);
				}

				if (e.EventId == OpenRibTypeEditorEventId)
				{
					new OpenRibTypeEditorCommand().Execute(null);
				}

				if (e.EventId == ExportRibTypesEventId)
				{
					new ExportRibTypesCommand().Execute(null);
				}

				if (e.EventId == SaveRibTypesToFileEventId)
				{
					new SaveRibTypesToFileCommand().Execute(null);
				}

				if (e.EventId == LoadRibTypesFromFileEventId)
				{
					new LoadRibTypesFromFileCommand().Execute(null);
				}

				if (e.EventId == OpenSealResistanceEditorEventId)
				{
					new OpenAirPermeabilityEditorCommand().Execute(null);
				}

				if (e.EventId == SaveSealResistancesEventId)
				{
					new SaveAirPermeabilitiesCommand().Execute(null);
				}

				if (e.EventId == LoadSealResistancesEventId)
				{
					new LoadAirPermeabilitiesCommand().Execute(null);
				}
			};

			IoC.Scene.SceneReloaded += (o, e) =>
			{
				// Only a newly created scene gets the default mode added; the list is rebuilt in
				// both cases.
				if (e.IsCreated)
				{
					AirflowProperties.VentModeService.Default.AddDefaultVentMode();
				}
				PopulateVentModes();
			};

			IoC.Scene.VentModeChanged += (o, e) =>
			{
				// Entries are refreshed only when IsPanel is set; the list contents are not
				// rebuilt here.
				if (e.IsPanel)
				{
					Refresh();
				}
			};
		}

		/// <summary>
		/// Each command property creates its command on first read and returns that same instance
		/// afterwards, so every binding shares one object.
		/// </summary>
		public ICommand CreateUserVentModeCommand
		{
			get { return _createUserVentModeCommand ?? (_createUserVentModeCommand = new CreateUserVentModeCommand()); }
		}

		public ViewPowerInputShellCommand ViewPowerInputCommand
		{
			get { return _viewPowerInputCommand ?? (_viewPowerInputCommand = new ViewPowerInputShellCommand()); }
		}

		public ViewPressureDeltaShellCommand ViewPressureDeltaCommand
		{
			get { return _viewPressureDeltaCommand ?? (_viewPressureDeltaCommand = new ViewPressureDeltaShellCommand()); }
		}

		public CreatePressureChartShellCommand CreatePressureChartCommand
		{
			get { return _createPressureChartCommand ?? (_createPressureChartCommand = new CreatePressureChartShellCommand()); }
		}

		public CreateTChartShellCommand CreateTChartCommand
		{
			get { return _createTChartCommand ?? (_createTChartCommand = new CreateTChartShellCommand()); }
		}

		public CreateGasConcentrationChartShellCommand CreateGasConcentrationChartCommand
		{
			get { return _createGasConcentrationChartCommand ?? (_createGasConcentrationChartCommand = new CreateGasConcentrationChartShellCommand()); }
		}

		public OpenRibTypeEditorCommand OpenRibTypeEditorCommand
		{
			get { return _openRibbonTypeEditorCommand ?? (_openRibbonTypeEditorCommand = new OpenRibTypeEditorCommand()); }
		}

		public LoadRibTypesFromFileCommand LoadRibTypesFromFileCommand
		{
			get { return _loadRibTypesFromFileCommand ?? (_loadRibTypesFromFileCommand = new LoadRibTypesFromFileCommand()); }
		}

		public SaveRibTypesToFileCommand SaveRibTypesToFileCommand
		{
			get { return _saveRibTypesToFileCommand ?? (_saveRibTypesToFileCommand = new SaveRibTypesToFileCommand()); }
		}

		public OpenAirPermeabilityEditorCommand OpenSealResistanceEditorCommand
		{
			get { return _openSealREditorCommand ?? (_openSealREditorCommand = new OpenAirPermeabilityEditorCommand()); }
		}

		public ICommand LoadSealResistancesCommand
		{
			get { return _loadSealRCommand ?? (_loadSealRCommand = new LoadAirPermeabilitiesCommand()); }
		}

		public ICommand SaveSealResistancesCommand
		{
			get { return _saveSealRCommand ?? (_saveSealRCommand = new SaveAirPermeabilitiesCommand()); }
		}

		public ICommand OpenFanTemplateEditorCommand
		{
			get { return _openFanTemplateEditorCommand ?? (_openFanTemplateEditorCommand = new OpenFanTemplateEditorCommand()); }
		}

		public ICommand LoadFanTemplatesCommand
		{
			get { return _loadFanTemplatesCommand ?? (_loadFanTemplatesCommand = new LoadFanTemplatesCommand()); }
		}

		public ICommand SaveFanTemplatesCommand
		{
			get { return _saveFanTemplatesCommand ?? (_saveFanTemplatesCommand = new SaveFanTemplatesCommand()); }
		}

		public ICommand ExportRibTypesCommand
		{
			get { return _exportRibTypesCommand ?? (_exportRibTypesCommand = new ExportRibTypesCommand()); }
		}

		public System.Collections.ObjectModel.ReadOnlyObservableCollection<VentModeVM> VentModes
		{
			// Each read wraps _ventModes in a new read-only view; all such views share the
			// underlying collection and reflect later changes.
			get { return new System.Collections.ObjectModel.ReadOnlyObservableCollection<VentModeVM>(_ventModes); }
		}

		void PopulateVentModes()
		{
			// Rebuilds from scratch: only UserVentMode entries are kept, ordered by DisplayName,
			// each wrapped with this view model passed in. For user modes named B and A, the list
			// becomes A, B.
			_ventModes.Clear();

			_ventModes.AddRange(AirflowProperties.VentModeService.Default.VentModes
				.OfType<AirflowProperties.UserVentMode>()
				.OrderBy(m => m.DisplayName)
				.Select(m => new VentModeVM(m, this)));

			// Refresh after the rebuild so every new entry updates its state.
			Refresh();
		}

		internal void RemoveVentMode(VentModeVM ventModeVM)
		{
			// A null view model throws, while a view model with no VentMode is ignored silently.
			if (ventModeVM == null) throw new ArgumentNullException(nameof(ventModeVM));
			var ventMode = ventModeVM.VentMode;
			if (ventMode == null) return;

			var msg = string.Format(IoC.LanguageIsEnglish ? "Delete the ventilation mode '{0}'?" : "Удалить режим проветривания '{0}'?", ventModeVM.DisplayName);
			// Any answer but Yes cancels; the membership check after the prompt ignores a view
			// model that is not in the current list, leaving everything unchanged.
			if (IoC.MessageBox.ShowAskMessage(msg, false) != MessageBoxResult.Yes) return;
			if (!_ventModes.Contains(ventModeVM)) return;

			// Selection is cleared before any data of the mode is removed.
			IoC.Scene.ClearSelection();

			ventMode.RemoveDicharges();
			ventMode.RemoveAirflowTypes();

			// Id captured up front because it is used after the mode is removed from the service.
			var ventModeId = ventMode.Id;

			foreach (IRibItem item in IoC.Scene.RibItems())
			{
				// Each rib item is cast directly, so an item that does not implement
				// IObjectWithVentModeFields throws InvalidCastException; in every VentModeFields
				// value the entry keyed by the removed mode's id is dropped.
				var objWithFields = (IObjectWithVentModeFields)item;
				foreach (var fieldsItem in objWithFields.VentModeFields)
				{
					if (fieldsItem.Value.ContainsKey(ventModeId))
					{
						fieldsItem.Value.Remove(ventModeId);
					}
				}
			}

			AirflowProperties.VentModeService.Default.RemoveVentMode(ventMode);
			IoC.Shell.RaiseShellEvent(VentModesChangedEventId);

			if (IoC.Scene.CurrentVentModeId == ventModeId)
			{
				// Falls back to the first entry of _ventModes, which is the alphabetically first
				// user mode when the list was built by PopulateVentModes; First throws
				// InvalidOperationException on an empty list.
				IoC.Scene.SetVentMode(((AirflowProperties.VentMode)_ventModes.First().VentMode).Id, false);
			}

			Refresh();
		}

		/// <summary>
		/// Calls Refresh on each entry currently in the list, via a snapshot taken by ToList.
		/// </summary>
		public void Refresh()
		{
			VentModes.ToList().ForEach(m => m.Refresh());
		}
	}
}
