/*
 * Converts a component's gas inflow into the air flow that keeps its concentration below the
 * subclass limit, stored under the subclass factor. Subclasses supply only applicability, MaxGasC
 * and FactorId. Inflow and concentrations are turned into per-minute and percent display values
 * before the formula.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// Источник поступления газа предельную концентрацию которого нужно контролировать
  /// </summary>
  abstract class GasEmissionCalculation : IAirComponentCalculation
  {
    public abstract bool IsApplicable(IAirComponent component);
    public double Priority { get; } = 1;
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      var ret = new AirConsumption();
      var ribType = AirComponentProps.RibType(component);
      var evoloutionGasFlowSI = new GasEmissionM3PerMinuteUnit().DisplayValue(AirComponentProps.GasEmission(component));
      var initialGasCPercent = new GasConcentrationPercentUnit().DisplayValue(AirComponentProps.InitialGasC(component));
      var maxGasCPercent = new GasConcentrationPercentUnit().DisplayValue(MaxGasC);
      // If incoming air already meets or exceeds the limit, dilution cannot help, so an empty
      // result is returned. This also avoids a zero or negative divisor below.
      if (initialGasCPercent >= maxGasCPercent)
        return ret;
      // Inflow 0.6, limit 0.5 and initial 0.1 give 100 × 0.6 / 0.4 = 150. A flat rib multiplies
      // this by the table's 1.53 to give 229.5, and dividing by 60 stores 3.825.
      var required = 100.0 * evoloutionGasFlowSI / (maxGasCPercent - initialGasCPercent);
      if (ribType == RibTypes.FlatRib)
        required *= _factors.Value(evoloutionGasFlowSI);
      ret.SetFactorQ(FactorId, required / 60.0);
      return ret;
    }
    public abstract double MaxGasC { get; }
    public abstract Guid FactorId { get; } 
    /// <summary>
    /// Flat-rib multiplier keyed by inflow, falling from 2.10 at 0.3 to 1.07 at 2.1.
    /// </summary>
    ValueInterpolator _factors = new ValueInterpolator(
      Tuple.Create(0.3, 2.10),
      Tuple.Create(0.6, 1.53),
      Tuple.Create(0.9, 1.32),
      Tuple.Create(1.2, 1.20),
      Tuple.Create(1.5, 1.14),
      Tuple.Create(1.8, 1.10),
      Tuple.Create(2.1, 1.07)
    );
  }
}
