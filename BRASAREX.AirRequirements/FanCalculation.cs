/*
 * Sizes an auxiliary fan. It takes the air required downstream of the fan, applies duct leakage
 * and fan factors, and finds where each fan curve meets the duct resistance curve. It then writes
 * the required and duty flows, pressures and leakage factors back onto the component. The returned
 * consumption holds only the surplus under the separation factor: the fan's flow beyond downstream
 * MaxQ plus a reserve for air passing by. Force, exhaust and combined ventilation decide which fan
 * side is filled and which is zeroed.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class FanCalculation : IAirComponentCalculation
  {
    /// <summary>
    /// Replaceable pressure formula P = 1.1 × Q² × R × ksi, with ksi looked up by 1/leakage.
    /// Leakage 2 looks up 0.5, which the table pairs with 0.48, so Q = 5 and R = 0.1 give 1.32.
    /// </summary>
    public Func<double, double, double, double> RequiredPCalculator { get; set; } = 
      (requiredQ, ductR, ductLeakage) => { //Формула по расчету требуемого Р при выборе вентилятора
        var ksiD = 1.0 / ductLeakage; // неизвестна формула по расчету границ
        var ksiM = _ksiValues.Value(ksiD);
        return 1.1 * requiredQ * requiredQ * ductR * ksiM;
      };
    /// <summary>
    /// Upper bound of the flow range searched for a fan duty point.
    /// </summary>
    public const double SolverMaxQ = 100.0;
    public bool IsApplicable(IAirComponent component) => component.TypeId == AuxiliaryFan.IdValue;
    public double Priority { get; } = 1.0; // Components priority in calculation stack
    /// <summary>
    /// Required flow at the fan. For the current section it is the components' consumption computed
    /// with the fan's calculation order index, and for child sections it is the child sections'
    /// consumption. Any other location gives an empty result.
    /// </summary>
    public static AirConsumption RequiredQBeforeFan(IAirComponent fan, MineSection section)
    {
      if (fan == null) throw new ArgumentNullException(nameof(fan));
      if (section == null) throw new ArgumentNullException(nameof(section));

      var fanLocation = AirComponentProps.ConsumerLocation(fan);
      if(fanLocation == ConsumerLocations.CurrentSection)
        return new MineSectionCalculation().ComponentsConsumption(section, new AuxiliaryFan().CalculationOrderIndex);
      if(fanLocation == ConsumerLocations.ChildSections)
        return new MineSectionCalculation().ChildSectionsConsumption(section, false);
      return new AirConsumption();
    }
    double _extraQFraction = 0.30;
    public double ExtraQFraction
    {
      get { return _extraQFraction; }
      set
      {
        // Kept in [0, 1) because the pass-by reserve divides by 1 − fraction. Values outside that
        // range are ignored.
        if (value < 0.0 || value >= 1.0) return;
        _extraQFraction = value;
      }
    }
    double _combinedVentMethodFactor = 1.25;
    public double CombinedVentMethodFactor
    {
      get { return _combinedVentMethodFactor; }
      set
      {
        // Must exceed 1, and values at or below 1 are ignored. It multiplies the exhaust
        // requirement in combined mode.
        if (value <= 1.0) return;
        _combinedVentMethodFactor = value;
      }
    }
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      var fanCalcMethod = AirService.Default.FanCalcMethod;
      double calculatedQ = 0.0;
      var fanRequiredAirlow = RequiredQBeforeFan(component, section);
      var ductMethod = AirService.Default.DuctMethod();
      // Leakage factors, fan factors and duct resistances are read for both sides up front, and
      // each branch below uses those it needs.
      var forceLeakageFactor = ductMethod.LeakageFactor(component, true, fanRequiredAirlow.MaxQ);
      var forceFanRequiredFactor = AirService.Default.DuctMethod().FanQFactor(component, true);
      var forceDuctR = ductMethod.Resistance(component, true);
      var exhaustLeakageFactor = AirService.Default.DuctMethod().LeakageFactor(component, false, fanRequiredAirlow.MaxQ);
      var exhaustFanRequiredFactor = AirService.Default.DuctMethod().FanQFactor(component, false);
      var exhaustDuctR = ductMethod.Resistance(component, false);
      var type = AirComponentProps.StopeVentMethod(component);
      // Each branch computes duty points first, because under ByDutyPoint the chosen flow reads
      // back the duty flow those calls store on the component.
      switch (type)
      {
        case StopeVentMethods.Force:
          CalculateFanDutyPoint(component, true); 
          var calculatedForceQ = fanRequiredAirlow.Fraction(forceLeakageFactor*forceFanRequiredFactor).MaxQ;
          AirComponentProps.SetForceFanRequiredQ(component, calculatedForceQ);
          AirComponentProps.SetExhaustFanRequiredQ(component, 0.0);
          AirComponentProps.SetForceFanDuctLeakageK(component, forceLeakageFactor* forceFanRequiredFactor);
          AirComponentProps.SetExhaustFanDuctLeakageK(component, 0.0);
          // ByDutyPoint takes the larger of the duty and required flows, and ByRequiredQ takes the
          // required flow alone. Any other method leaves calculatedQ at 0.
          if (fanCalcMethod == FanCalcMethods.ByDutyPoint)
            calculatedQ = Math.Max(AirComponentProps.ForceFanDutyQ(component), AirComponentProps.ForceFanRequiredQ(component));
          else if(fanCalcMethod == FanCalcMethods.ByRequiredQ)
            calculatedQ = AirComponentProps.ForceFanRequiredQ(component);
          // Required pressure uses the required flow and the leakage factor alone, without the fan
          // factor.
          AirComponentProps.SetForceFanRequiredP(component, 
            CalculateRequiredP(AirComponentProps.ForceFanRequiredQ(component), forceDuctR, forceLeakageFactor));
          AirComponentProps.SetExhaustFanRequiredP(component, 0.0);
          break;
        case StopeVentMethods.Exhaust:
          CalculateFanDutyPoint(component, false);
          var calculatedExhaustQ = fanRequiredAirlow.Fraction(exhaustLeakageFactor* exhaustFanRequiredFactor).MaxQ;
          AirComponentProps.SetExhaustFanRequiredQ(component, calculatedExhaustQ);
          AirComponentProps.SetForceFanRequiredQ(component, 0.0);
          AirComponentProps.SetForceFanDuctLeakageK(component, 0.0);
          AirComponentProps.SetExhaustFanDuctLeakageK(component, exhaustLeakageFactor * exhaustFanRequiredFactor);
          if (fanCalcMethod == FanCalcMethods.ByDutyPoint)
            calculatedQ = Math.Max(AirComponentProps.ExhaustFanDutyQ(component), AirComponentProps.ExhaustFanRequiredQ(component));
          else if (fanCalcMethod == FanCalcMethods.ByRequiredQ)
            calculatedQ = AirComponentProps.ExhaustFanRequiredQ(component);
          AirComponentProps.SetExhaustFanRequiredP(component,
            CalculateRequiredP(AirComponentProps.ExhaustFanRequiredQ(component), exhaustDuctR, exhaustLeakageFactor));
          AirComponentProps.SetForceFanRequiredP(component, 0.0);
          break;
        case StopeVentMethods.Combined:
          CalculateFanDutyPoint(component, true);
          CalculateFanDutyPoint(component, false);
          AirComponentProps.SetForceFanRequiredQ(component, fanRequiredAirlow.Fraction(forceLeakageFactor * forceFanRequiredFactor).MaxQ);
          double calculatedMaxQ = 0.0;
          if (fanCalcMethod == FanCalcMethods.ByDutyPoint)
            calculatedMaxQ = Math.Max(AirComponentProps.ForceFanDutyQ(component), AirComponentProps.ForceFanRequiredQ(component));
          else if (fanCalcMethod == FanCalcMethods.ByRequiredQ)
            calculatedMaxQ = AirComponentProps.ForceFanRequiredQ(component);
          // The exhaust requirement derives from the force fan's chosen flow. With factor 1.25, a
          // chosen flow of 10 and an exhaust leakage × fan factor of 1.2, the exhaust fan needs
          // 15.
          AirComponentProps.SetExhaustFanRequiredQ(component, CombinedVentMethodFactor * calculatedMaxQ * exhaustLeakageFactor * exhaustFanRequiredFactor);
          AirComponentProps.SetForceFanDuctLeakageK(component, forceLeakageFactor * forceFanRequiredFactor);
          AirComponentProps.SetExhaustFanDuctLeakageK(component, exhaustLeakageFactor * exhaustFanRequiredFactor);
          // In combined mode, the total flow on the fan is taken from the exhaust side.
          if (fanCalcMethod == FanCalcMethods.ByDutyPoint)
            calculatedQ = Math.Max(AirComponentProps.ExhaustFanDutyQ(component), AirComponentProps.ExhaustFanRequiredQ(component));
          else if (fanCalcMethod == FanCalcMethods.ByRequiredQ)
            calculatedQ = AirComponentProps.ExhaustFanRequiredQ(component);
          AirComponentProps.SetForceFanRequiredP(component,
            CalculateRequiredP(AirComponentProps.ForceFanRequiredQ(component), forceDuctR, forceLeakageFactor));
          AirComponentProps.SetExhaustFanRequiredP(component,
            CalculateRequiredP(AirComponentProps.ExhaustFanRequiredQ(component), exhaustDuctR, exhaustLeakageFactor));
          break;
      }

      var ret = new AirConsumption();
      // With calculatedQ = 14 and a fraction of 0.3, the pass-by reserve is 14 × 0.3 / 0.7 = 6.
      // The separation factor gets that plus the excess over the downstream MaxQ.
      double extraQOnFan = calculatedQ - fanRequiredAirlow.MaxQ; // Запас для утечек + запас на рабочей точке
      double qPassBy = calculatedQ * ExtraQFraction / (1.0 - ExtraQFraction); // Запас на проходящих мимо струях
      ret.SetFactorQ(SeparationFactor.IdValue, qPassBy + extraQOnFan);
      SetNotes(ret, calculatedQ, extraQOnFan, qPassBy);
      return ret;
    }
    /// <summary>
    /// Builds a multi-line note in the language set by IoC.LanguageIsEnglish. The leakage and
    /// pass-by lines appear only when their amounts are positive.
    /// </summary>
    static void SetNotes(AirConsumption consumption, double totalQ, double extraQ, double fractionQ)
    {
      var metersUnitStr = IoC.UnitStr(AirQQuantity.IdValue);
      consumption.Notes = IoC.LanguageIsEnglish ? "Total on fan: " : "Требуется на вентиляторе: ";
      consumption.Notes += IoC.UnitDisplayValueStr(AirQQuantity.IdValue, totalQ, true, false) + " " + metersUnitStr;
      if (extraQ > 0.0)
      {
        consumption.Notes += IoC.LanguageIsEnglish ? "\nLeakage and duty point: " : "\nУтечки и рабочая точка: ";
        consumption.Notes += IoC.UnitDisplayValueStr(AirQQuantity.IdValue, extraQ, true, false) + " " + metersUnitStr;
      }
      if (fractionQ > 0.0)
      {
        consumption.Notes += IoC.LanguageIsEnglish ? "\nReserve on passing by flow: " : "\nЗапас на проходящей мимо струе: ";
        consumption.Notes += IoC.UnitDisplayValueStr(AirQQuantity.IdValue, fractionQ, true, false) + " " + metersUnitStr;
      }
    }
    double CalculateRequiredP(double requiredQ, double ductR, double ductLeakage)
    {
      return RequiredPCalculator(requiredQ, ductR, ductLeakage);
    }
    /// <summary>
    /// Finds one fan side's duty point, the flow where the fan curve pressure equals the duct loss
    /// R × q². Duty values are zeroed first, so a missing curve or a failed solve leaves 0 rather
    /// than an earlier result.
    /// </summary>
    void CalculateFanDutyPoint(IAirComponent component, bool isForceFan)
    {
      FanPressure fanPressure = null;
      double ductR;
      if (isForceFan)
      {
        fanPressure = AirComponentProps.ForceFanPressure(component);
        ductR = AirService.Default.DuctMethod().Resistance(component, true);
        AirComponentProps.SetForceFanDutyQ(component, 0.0);
        AirComponentProps.SetForceFanDutyP(component, 0.0);
      }
      else
      {
        fanPressure =AirComponentProps.ExhaustFanPressure(component);
        ductR = AirService.Default.DuctMethod().Resistance(component, false);
        AirComponentProps.SetExhaustFanDutyQ(component, 0.0);
        AirComponentProps.SetExhaustFanDutyP(component, 0.0);
      }
      if (fanPressure == null) return;
      var solver = new DichotomySolver() { MaxError = 0.01 };
      // Searches from 0 to SolverMaxQ with a tolerance of 0.01. If Solve returns false, the zeroed
      // values stay.
      if (!solver.Solve(q => fanPressure.Pressure(q, 0.0) - ductR * q * q, 0.0, SolverMaxQ)) return;
      if (isForceFan)
      {
        AirComponentProps.SetForceFanDutyQ(component, solver.Root);
        var pressure = fanPressure.Pressure(AirComponentProps.ForceFanDutyQ(component), 0.0);
        AirComponentProps.SetForceFanDutyP(component, pressure);
      }
      else
      {
        AirComponentProps.SetExhaustFanDutyQ(component, solver.Root);
        AirComponentProps.SetExhaustFanDutyP(component, 
          fanPressure.Pressure(AirComponentProps.ExhaustFanDutyQ(component), 0.0));
      }
    }
    /// <summary>
    /// ksi keyed by 1/leakage from 0.1 to 1.0, reaching 1.00 at 1.0, so a leakage factor of 1
    /// applies ksi = 1.
    /// </summary>
    static ValueInterpolator _ksiValues = new ValueInterpolator(
      Tuple.Create(0.1, 0.20),
      Tuple.Create(0.2, 0.27),
      Tuple.Create(0.3, 0.33),
      Tuple.Create(0.4, 0.40),
      Tuple.Create(0.5, 0.48),
      Tuple.Create(0.6, 0.57),
      Tuple.Create(0.7, 0.68),
      Tuple.Create(0.8, 0.78),
      Tuple.Create(0.9, 0.88),
      Tuple.Create(1.0, 1.00)
    );
  }
}
