/*
 * Presents one BulkheadAirPermeability and one BulkheadEnergyOfDestruction as bindable values in
 * the current display units. Each setter converts the entered value to internal units, stores it
 * on the wrapped object, passes that object to its service and raises a property change. The two
 * commands open a dictionary picker. A picked value is converted to display units and assigned
 * through the same setter, so it is saved along the same path as a typed value. The icon and the
 * display name come from the item template whose Code matches the permeability's BulkheadItemCode.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.PipeCalculation;
using Ninject;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace BRASAREX.AirflowCalculation
{
	public sealed class BulkheadPermeabilityAndEnergyOfDestructionVM : ViewModelBase
	{
		/// <summary>
		/// Also supplies BulkheadItemCode, which IconPath and DisplayName use to find the item
		/// template.
		/// </summary>
		private readonly BulkheadAirPermeability _permeability;
		private readonly BulkheadEnergyOfDestruction _energyOfDestruction;
		/// <summary>
		/// Dictionary ids passed to ElementDictionaryForm.DoubleValue: the first by
		/// AirPermeabilityFromDictionary, the second by SetEnergyOfDestruction.
		/// </summary>
		public readonly static Guid BulkheadAirPermeabilityDictionaryId = new Guid("aaa7e077-3da1-4ced-9419-5fc410208d2d");
		public readonly static Guid BulkheadEnergyOfDestructionDictionaryId = new Guid("6c0cb4a9-0367-4f73-b956-1b6fc0f4ae34");
		private RelayCommand _setAirPermeabilityCommand;
		private RelayCommand _setEnergyOfDestructionCommand;

		public double EnergyOfDestruction
		{
			get
			{
				// Converts the stored internal value to display units on every read, so a unit
				// change shows up on the next read.
				return IoC.UnitDisplayValue(BulkheadDestructionPressureQuantity.IdValue, _energyOfDestruction.EnergyOfDestruction, true).Value;
			}
			set
			{
				// Converts from display units to internal units before storing. The getter
				// converts back through BulkheadDestructionPressureQuantity, and this line
				// converts through the same quantity, so a round trip returns the entered value.
				value = IoC.UnitInternalValue(BulkheadDestructionPressureQuantity.IdValue, value, true).Value;
				_energyOfDestruction.EnergyOfDestruction = value;
				// The service receives the object only after its value has been updated.
				BulkheadEnergyOfDestructionService.Default.SetBulkheadEnergyOfDestruction(_energyOfDestruction);
				RaisePropertyChanged("EnergyOfDestruction");
			}
		}

		public ICommand SetAirPermeabilityCommand
		{
			get
			{
				// Created on first read and cached, so every binding gets the same command; the
				// command argument is ignored.
				return _setAirPermeabilityCommand ?? (_setAirPermeabilityCommand = new RelayCommand((object args) => 
				{
					SetAirPermeability();
				}));
			}
		}

		public ICommand SetEnergyOfDestructionCommand
		{
			get
			{
				return _setEnergyOfDestructionCommand ?? (_setEnergyOfDestructionCommand = new RelayCommand((object args) => 
				{
					SetEnergyOfDestruction();
				}));
			}
		}

		public BulkheadPermeabilityAndEnergyOfDestructionVM(BulkheadAirPermeability permeability, [NotNull] BulkheadEnergyOfDestruction energyOfDestruction)
		{
			// Checks energyOfDestruction before permeability, so when both are null the exception
			// names energyOfDestruction.
			if (energyOfDestruction == null)
			{
				throw new ArgumentNullException("energyOfDestruction");
			}
			_energyOfDestruction = energyOfDestruction;
			if (permeability == null)
			{
				throw new ArgumentNullException("permeability");
			}
			_permeability = permeability;
		}

		public double AirPermeability
		{
			get
			{
				return IoC.UnitDisplayValue(BulkheadAirPermeabilityQuantity.IdValue, _permeability.AirPermeability, true).Value;
			}
			set
			{
				// Same pattern as EnergyOfDestruction: convert to internal units, store, save
				// through the service, then notify.
				value = IoC.UnitInternalValue(BulkheadAirPermeabilityQuantity.IdValue, value, true).Value;
				_permeability.AirPermeability = value;
				BulkheadPermeabilityService.Default.SetAirPermeability(_permeability);
				RaisePropertyChanged("AirPermeability");
			}
		}

		public string EnergyOfDestructionUnit
		{
			get
			{
				// Uses the same quantity that EnergyOfDestruction converts through, so the label
				// matches the displayed number.
				return IoC.UnitStr(BulkheadDestructionPressureQuantity.IdValue);
			}
		}

		public string AirPermeabilityUnit
		{
			get
			{
				return IoC.UnitStr(BulkheadAirPermeabilityQuantity.IdValue);
			}
		}

		public ImageSource IconPath
		{
			get
			{
				// Scans the template list on each read; if no template has a matching Code, this
				// returns null.
				IRibItemTemplate iRibItemTemplate = (from t in IoC.Default.Get<IRibItemTemplateService>().Templates where t.Code == _permeability.BulkheadItemCode select t).FirstOrDefault<IRibItemTemplate>();
				if (iRibItemTemplate == null)
				{
					return null;
				}
				return iRibItemTemplate.IconSource;
			}
		}

		public string DisplayName
		{
			get
			{
				IRibItemTemplate iRibItemTemplate = (from t in IoC.Default.Get<IRibItemTemplateService>().Templates where t.Code == _permeability.BulkheadItemCode select t).FirstOrDefault<IRibItemTemplate>();
				if (iRibItemTemplate == null)
				{
					// With no matching template the name is an empty string, not null.
					return string.Empty;
				}
				return iRibItemTemplate.DisplayName;
			}
		}

		/// <summary>
		/// Returns a nullable value; SetAirPermeability treats no value as "leave the current value
		/// unchanged". The method is static and needs no instance.
		/// </summary>
		public static double? AirPermeabilityFromDictionary()
		{
			return ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Air Permeability" : "Воздухопроницаемость перемычек", BulkheadAirPermeabilityDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue), new QuantityDictionaryElementFormatter(BulkheadAirPermeabilityQuantity.IdValue));
		}

		private void SetAirPermeability()
		{
            double? permeability = AirPermeabilityFromDictionary();
			if (permeability.HasValue)
			{
				// The picked value is converted to display units here because the setter converts
				// back to internal units. The stored value therefore ends up equal to the picked
				// value.
				this.AirPermeability = IoC.UnitDisplayValue(BulkheadAirPermeabilityQuantity.IdValue, permeability, true).Value;
			}
		}

		private void SetEnergyOfDestruction()
		{
            // Same lookup as AirPermeabilityFromDictionary, but with the energy dictionary id and
            // the destruction pressure quantity.
            double? energyOfDestruction = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Destructibility of jumpers" : "Разрушаемость перемычек", BulkheadEnergyOfDestructionDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue), new QuantityDictionaryElementFormatter(BulkheadDestructionPressureQuantity.IdValue));
			if (energyOfDestruction.HasValue)
			{
				// Converts to display units before going through the setter, which converts back,
				// so the dictionary value is stored unchanged.
				this.EnergyOfDestruction = IoC.UnitDisplayValue(BulkheadDestructionPressureQuantity.IdValue, energyOfDestruction, true).Value;
			}
		}
	}
}
