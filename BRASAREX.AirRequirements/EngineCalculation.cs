/*
 * Estimates the CO and NOx air need of one engine from its horsepower, a per-horsepower rate
 * chosen by fuel, and a coincidence factor that shrinks the value when a section holds several
 * engines. The four rates are settable properties whose setters ignore out-of-range values. When
 * the service's engine method is MaximumOnSection, a note marks the result as used for
 * verification.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class EngineCalculation : IAirComponentCalculation
  {
    double _qPerHorsepowerForDiesel = 1.0/12.0;
    public double QPerHorsepowerForDiesel
    {
      get { return _qPerHorsepowerForDiesel; }
      // Negative rates are ignored and the previous value is kept. Zero is accepted.
      set { if(value < 0.0) return; _qPerHorsepowerForDiesel = value; }
    }
    double _qPerHorsepowerForGasoline = 0.10;
    public double QPerHorsepowerForGasoline
    {
      get { return _qPerHorsepowerForGasoline; }
      set { if (value < 0.0) return; _qPerHorsepowerForGasoline = value; }
    }
    double _coincidenceFactor2 = 0.90;
    public double CoincidenceFactor2
    {
      get { return _coincidenceFactor2; }
      // Coincidence factors must be positive, so zero or negative assignments are dropped.
      set { if (value <= 0.0) return; _coincidenceFactor2 = value; }
    }
    double _coincidenceFactor3 = 0.85;
    public double CoincidenceFactor3
    {
      get { return _coincidenceFactor3; }
      set { if (value <= 0.0) return; _coincidenceFactor3 = value; }
    }
    public bool IsApplicable(IAirComponent component) => component.TypeId == Engine.IdValue;
    public double Priority { get; } = 1.0;
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      AirConsumption ret = new AirConsumption();
      // Counts every engine-type component of the section to choose the coincidence factor.
      var engines = MineSectionProps.Components(section).Count(c => c.TypeId == Engine.IdValue);
      var q = 0.0;
      var horsepowePower = new EnginePowerHorsepowerUnit().DisplayValue((AirComponentProps.EnginePower(component, 95.0)));
      var etype = AirComponentProps.EngineType(component);
      switch (etype)
      {
        case EngineTypes.Diesel:
          // Unlisted engine types leave q at 0, so zero is written to both factors.
          q = QPerHorsepowerForDiesel * horsepowePower;
          break;
        case EngineTypes.Gasoline:
          q = QPerHorsepowerForGasoline * horsepowePower;
          break;
      }
      // Three or more engines apply 0.85, exactly two apply 0.9, and one or none leave q
      // unchanged. A 120 hp diesel gives 10, or 8.5 in a section with three engines.
      if (engines > 2)
        q *= CoincidenceFactor3;
      else if (engines > 1)
        q *= CoincidenceFactor2;
      ret.SetFactorQ(COFactor.IdValue, q);
      ret.SetFactorQ(NOxFactor.IdValue, q);
      if (AirService.Default.Method().EngineCalculation == AirCalculations.MaximumOnSection)
      {
        ret.Notes = IoC.LanguageIsEnglish ? "Used for verification calculation" : "Используется для проверочного расчета";
      }
      return ret;
    }
  }
}
