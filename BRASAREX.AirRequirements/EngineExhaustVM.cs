/*
 * Exposes an engine component's exhaust gas concentrations for editing, along with the minimum
 * airflow derived from them. Values pass through IoC unit conversion. Getters turn stored internal
 * values into display units, and setters turn user input back into internal units. Each edit is
 * stored on the component, saved at once, and then triggers a re-render and a shell event so views
 * showing minimum airflow can update. QMin is recomputed on each read from the engine's parent
 * section, and SpecificQMin divides it by engine power.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.ComponentModel;

namespace BRASAREX.AirRequirements
{
    internal class EngineExhaustVM: ViewModelBase
    {
        public EngineExhaustVM(IAirComponent engine)
        {
            if (engine == null)
                throw new ArgumentNullException("engine");

            Engine = engine;
        }

        public IAirComponent Engine { get; private set; }

        public string Description
        {
            get
            {
                return AirComponentProps.Description(Engine);
            }
        }

        public double NOx
        {
            get
            {
                return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, AirComponentProps.NOxConcentration(Engine)).Value;
            }
            set
            {
                // The edit is saved immediately, so there is no separate commit step for this
                // form.
                double quantityValue = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, value).Value;

                AirComponentProps.SetNOxConcentration(Engine, quantityValue);
                AirComponentProps.SaveProperties(Engine);

                RaisePropertyChanged("NOx");
                RefreshAfterEditing();
            }
        }

        public double CO
        {
            get
            {
                return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, AirComponentProps.COConcentration(Engine)).Value;
            }
            set
            {
                double quantityValue = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, value).Value;

                AirComponentProps.SetCOConcentration(Engine, quantityValue);
                AirComponentProps.SaveProperties(Engine);

                RaisePropertyChanged("CO");
                RefreshAfterEditing();
            }
        }

        /// <summary>
        /// Re-announces every editable and computed value, for use when the engine has changed
        /// outside this model.
        /// </summary>
        internal void Refresh()
        {
            RaisePropertyChanged("Description");
            RaisePropertyChanged("CO");
            RaisePropertyChanged("NOx");
            RaisePropertyChanged("QMin");
            RaisePropertyChanged("SpecificQMin");
        }

        public double QMin
        {
            get
            {
                var calc = new MineSectionCalculation().ComponentCalculation(Engine);

                // Returns zero, not an error, when no calculation fits the engine or the engine
                // belongs to no section.
                if (calc == null)
                    return 0;

                var section = Engine.ParentSection;

                if (section == null)
                    return 0;

                double quantityValue = calc.Calculate(Engine, section).MaxQ;

                return IoC.UnitDisplayValue(AirQQuantity.IdValue, quantityValue).Value;
            }
        }

        public string QUnit
        {
            get
            {
                return IoC.UnitStr(AirQQuantity.IdValue);
            }
        }

        public int QDigitsAfterComma
        {
            get
            {
                return IoC.DigitsAfterComma(AirQQuantity.IdValue);
            }
        }

        public double SpecificQMin
        {
            get
            {
                // Power is converted to display units before dividing, so the ratio matches the
                // composite unit built by SpecificQMinUnit.
                double enginePower = IoC.UnitDisplayValue(EnginePowerQuantity.IdValue, AirComponentProps.EnginePower(Engine, 95d)).Value;

                double qmin = QMin;

                // A power of zero or less yields 0 instead of a division. Otherwise the result is
                // rounded to one decimal, for example QMin 12.34 and power 5 give 2.468, shown as
                // 2.5.
                if (enginePower > 0)
                    return Math.Round(qmin / enginePower, 1);

                return 0;
            }
        }

        public string SpecificQMinUnit
        {
            get
            {
                // Composes the ratio's unit as the airflow unit, a slash, then the power unit.
                return QUnit + "/" + IoC.UnitStr(EnginePowerQuantity.IdValue);
            }
        }

        private void RefreshAfterEditing()
        {
            // Only engines that sit on a rib item are re-rendered. Other engines go straight to
            // the notifications.
            if (Engine is RibItemComponent)
                ((IVisualObject)(Engine as RibItemComponent).RibItem).Render(false);
            
            RaisePropertyChanged("QMin");
            RaisePropertyChanged("SpecificQMin");
            // If no shell is present, the event is skipped.
            IoC.Shell?.RaiseShellEvent(MinQIndicator.MineSectionPropsChangedEventId);
        }

        public string GasConcentrationUnit
        {
            get
            {
                return IoC.UnitStr(GasConcentrationQuantity.IdValue);
            }
        }

        public int GasConcentrationDigitsAfterComma
        {
            get
            {
                return IoC.DigitsAfterComma(GasConcentrationQuantity.IdValue);
            }
        }
    }
}
