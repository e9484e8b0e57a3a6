/*
 * Estimates the air flow needed to clear blast fumes for a blasting component, and stores the same
 * value under both the CO and NOx factors. Calculate picks one formula from the blasting type, and
 * then from the flow type, stope ventilation method or raise setup. Each formula reads its inputs
 * from the component through AirComponentProps. Shared helpers supply the turbulence factor, an
 * effective explosive mass that adds a share tied to ore output, and height-keyed tables for
 * raises. The only instance state is the two lookup tables built at construction.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class BlastingCalculation : IAirComponentCalculation
  {
    public bool IsApplicable(IAirComponent component) => component.TypeId == Blasting.IdValue;
    public double Priority { get; } = 1;
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));
      var ret = new AirConsumption();
      var q = 0.0;
      var blastingType = AirComponentProps.BlastingType(component);
      // Any blasting type or sub-type not matched below leaves q at 0, so a zero requirement is
      // still written to both factors.
      switch (blastingType)
      {
        case BlastingTypes.Camera:
          switch (AirComponentProps.FlowType(component))
          {
            case FlowTypes.Restricted:
              q = CameraRestrictedFlow(component);
              break;
            case FlowTypes.Free:
              q = CameraFreeFlow(component);
              break;
            case FlowTypes.Mixed:
              q = CameraMixedFlow(component);
              break;
          }
          break;
        case BlastingTypes.SecondaryBreakage:
          q = ThroughAirway(component);
          break;
        case BlastingTypes.FrontOreDischarge:
          switch (AirComponentProps.StopeVentMethod(component))
          {
            case StopeVentMethods.Force:
            case StopeVentMethods.Combined:
              q = ForceOrCombinedFanFrontOreDischarge(component);
              break;
            case StopeVentMethods.Exhaust:
              q = ExhaustFanFrontOreDischarge(component);
              break;
          }
          break;
        case BlastingTypes.HorizontalStope:
          switch (AirComponentProps.StopeVentMethod(component))
          {
            case StopeVentMethods.Force:
              q = ForceFanStope(component);
              break;
            case StopeVentMethods.Combined:
              q = CombinedFanStope(component);
              break;
            case StopeVentMethods.Exhaust:
              q = ExhaustFanStope(component);
              break;
          }
          break;
        case BlastingTypes.RaiseStope:
          q = RaiseStope(component);
          break;
      }
      // CO and NOx get the identical value, because the formulas do not tell the two gases apart.
      ret.SetFactorQ(COFactor.IdValue, q);
      ret.SetFactorQ(NOxFactor.IdValue, q);
      return ret;
    }
    /// <summary>
    /// Square-root formula over mass, fume yield and camera volume, divided by the vent period t.
    /// The volume is the rib volume for a longwall face, or is derived from mass and cross-section
    /// for an elongated camera. Any other camera type leaves vm at 0, so the result is 0.
    /// </summary>
    double CameraRestrictedFlow(IAirComponent component)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var vm = 0.0;
      var cameraType = AirComponentProps.CameraType(component);
      switch (cameraType)
      {
        case CameraTypes.LongwallFace:
          vm = AirComponentProps.RibVolume(component);
          break;
        case CameraTypes.ElongatedCamera:
          var sr = AirComponentProps.RibCrossSectionArea(component);
          // Mine type 0 uses a linear estimate and any other value a power law. With m = 100 and
          // sr = 10 the first gives (50 + 5) × 10 = 550 and the second gives 16.5 × 10 × 10^(2/3)
          // ≈ 766.
          if (AirComponentProps.MineType(component) == 0)
            vm = (0.5 * m + 5) * sr;
          else
            vm = 16.5 * Math.Sqrt(m) * Math.Pow(sr, 2.0 / 3.0);
          break;
      }
      return 3.40 / t * Math.Sqrt(m * a1 * vm) / 60.0;
    }
    /// <summary>
    /// Cube-root formula for free flow. Dividing by the turbulence factor k raises the requirement
    /// as k falls, so k = 0.5 doubles the result compared with k = 1.
    /// </summary>
    double CameraFreeFlow(IAirComponent component)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var vm = AirComponentProps.RibVolume(component);
      var k = TurbulenceFactor(component);
      return 2.32 / k / t * Math.Pow(m * a1 * vm * vm, 1.0 / 3.0) / 60.0;
    }
    /// <summary>
    /// Maps the free-flow type to a coefficient between 0.15 and 0.7. A type not listed yields 1.0,
    /// the largest value and so the smallest requirement wherever the factor divides.
    /// </summary>
    static double TurbulenceFactor(IAirComponent component)
    {
      var result = 1.0;
      var freeType = AirComponentProps.FreeFlowType(component);
      switch (freeType)
      {
        case FreeFlowTypes.RoundDuct04:
          result = 0.7;
          break;
        case FreeFlowTypes.RoundDuct0506:
          result = 0.6;
          break;
        case FreeFlowTypes.RoundDuct08:
          result = 0.5;
          break;
        case FreeFlowTypes.RoundRib5:
          result = 0.5;
          break;
        case FreeFlowTypes.RoundRib79:
          result = 0.4;
          break;
        case FreeFlowTypes.RoundRib12:
          result = 0.3;
          break;
        case FreeFlowTypes.FlatRib2:
          result = 0.3;
          break;
        case FreeFlowTypes.FlatRib25:
          result = 0.25;
          break;
        case FreeFlowTypes.FlatRib3035:
          result = 0.2;
          break;
        case FreeFlowTypes.ByPassingFlow:
          result = 0.15;
          break;
      }
      return result;
    }
    double CameraMixedFlow(IAirComponent component)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var vm = AirComponentProps.RibVolume(component);
      var k = TurbulenceFactor(component);
      // Caps the effective volume at 12.5 × k × m × a1. For example, k = 0.5, m = 100 and a1 = 40
      // give a cap of 2500, so a volume of 3000 is treated as 2500 while smaller volumes pass
      // unchanged.
      double max = 12.5 * k * m * a1;
      vm = Math.Min(vm, max);
      return 2.25 / t * Math.Pow(m * a1 * vm * vm, 1.0 / 3.0) / 60.0;
    }
    /// <summary>
    /// The raise requirement scales with sqrt(m·a1·h·sr/k) and two multipliers: b from the height
    /// tables by construction method, and c from the ventilation method.
    /// </summary>
    double RaiseStope(IAirComponent component)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var sr = AirComponentProps.RibCrossSectionArea(component);
      var h = AirComponentProps.Height(component);
      var k = AirComponentProps.Leakage(component);
      var b = 1.0;
      var constructionType = AirComponentProps.RaiseConstruction(component);
      // Ross uses the first height table and both rigid variants use the second. Krigh and any
      // unlisted method keep b = 1.
      switch (constructionType)
      {
        case RaiseConstructionMethods.Ross:
          b = _usualRaiseContructionMethod.Value(h);
          break;
        case RaiseConstructionMethods.Rigid:
        case RaiseConstructionMethods.KvarnerRigidSupport:
          b = _rigContructionMethod.Value(h);
          break;
        case RaiseConstructionMethods.Krigh:
          break;
      }
      var c = 1.0;
      var ventType = AirComponentProps.RaiseVentMethod(component);
      // Forcing through a duct keeps c = 1, exhausting through a hole lowers it to 0.40, and an
      // air-water mixture lowers it to 0.44. Unlisted methods also keep 1.
      switch (ventType)
      {
        case RaiseVentMethods.ForcingAirThroughDuct:
          c = 1;
          break;
        case RaiseVentMethods.ExhaustingAirThroughHole:
          c = 0.40;
          break;
        case RaiseVentMethods.AirWaterMixture:
          c = 0.44;
          break;
      }
      return 3.35 * b * c / t * Math.Sqrt(m * a1 * h * sr / k) / 60.0;
    }
    double ForceFanStope(IAirComponent component)
    {
      var l = AirComponentProps.RibLength(component);
      return ForceOrCombinedFanStope(component, l);
    }
    /// <summary>
    /// Combined ventilation passes the face-to-duct distance instead of the full rib length that
    /// the force case uses.
    /// </summary>
    double CombinedFanStope(IAirComponent component)
    {
      var l = AirComponentProps.ExhaustFanStopeFaceToDuctL(component);
      return ForceOrCombinedFanStope(component, l);
    }
    /// <summary>
    /// Shared stope formula for force and combined fans. It shortens the supplied length to a
    /// solved point, then applies a cube-root formula in which leakage k enters squared in the
    /// denominator.
    /// </summary>
    double ForceOrCombinedFanStope(IAirComponent component, double length)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var sr = AirComponentProps.RibCrossSectionArea(component);
      var b = 1.0;
      var type = AirComponentProps.WaterContent(component);

      // Wet and medium-wet rock lower the requirement through b. Dry and unlisted values keep 1.
      switch (type)
      {
        case WaterContents.Wet:
          b = 0.8;
          break;
        case WaterContents.MediumWet:
          b = 0.6;
          break;
        case WaterContents.Dry:
          break;
      }
      double k = AirComponentProps.Leakage(component);
      double a = TurbulenceFactor(component);
      double root = length;

      // max grows with mass, fume yield and turbulence factor, and shrinks with cross-section. It
      // sets the scale the solved length is compared against.
      double max = 12.5 * m * a1 * a / sr;

      var solver = new AirflowProperties.DichotomySolver();
      // Finds l in [0, length] where max times the squared leakage-adjusted ratio equals l, with
      // k0 rising linearly from 1 at l = 0 to k at l = length. The function equals max at l = 0
      // and max/k² − length at l = length. When Solve returns false, the full length is kept.
      if (solver.Solve(
        l => {
          double k0 = (k - 1.0) * l / length + 1.0;
          return max * Math.Pow(((k0 - 1.0) * (length - l) + length) / (k0 * length), 2) - l;
        }, 0.0, length))
        root = solver.Root;

      // The minimum keeps the effective length from exceeding the one supplied by the caller.
      length = Math.Min(length, root);

      return 2.25 / t * Math.Pow(m * a1 * sr * sr * length * length * b / k / k, 1.0 / 3.0) / 60.0;
    }
    double ExhaustFanStope(IAirComponent component)
    {
      var m = AirComponentProps.ExplosiveMass(component);
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var sr = AirComponentProps.RibCrossSectionArea(component);
      // Uses a volume estimated from mass alone in place of the rib volume: m = 60 gives v = 20 +
      // 20 = 40.
      var v = 20.0 + m / 3.0;
      return 2.80 / t * Math.Sqrt(m * a1 * sr * v) / 60.0;
    }
    /// <summary>
    /// Same square-root form as the restricted camera, but using the effective mass that includes
    /// the ore-discharge share.
    /// </summary>
    double ThroughAirway(IAirComponent component)
    {
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var t = AirComponentProps.VentPeriod(component);
      var vm = AirComponentProps.RibVolume(component);
      var m = EffectiveExplosiveMass(component);
      return 3.4 / t * Math.Sqrt(m * a1 * vm) / 60.0;
    }
    /// <summary>
    /// Adds a term m1, derived from daily ore output, discharge period, vent period and rock
    /// density divided by 1000, to the explosive mass adjusted for the blasting method. External
    /// charges count four times, water-tamped blastholes count half and others count as is, so 10
    /// of external charge contributes 40.
    /// </summary>
    double EffectiveExplosiveMass(IAirComponent component)
    {
      var a = AirComponentProps.OreDailyProduction(component);
      var t1 = AirComponentProps.OreDischargePeriod(component);
      var t = AirComponentProps.VentPeriod(component);
      var d = AirComponentProps.RockDensity(component) / 1000.0;
      var m1 = 2.7 * a * 0.3 * t / (d * t1 * 0.9);
      var m = AirComponentProps.ExplosiveMass(component);
      var blastingMethod = AirComponentProps.BlastingMethod(component);
      switch (blastingMethod)
      {
        case BlastingMethods.ExternalCharge:
          m *= 4.0;
          break;
        case BlastingMethods.BlastholeWithWaterTamping:
          m *= 0.5;
          break;
      }
      return m1 + m;
    }
    /// <summary>
    /// Exhaust fans at the ore discharge front share the secondary breakage formula.
    /// </summary>
    double ExhaustFanFrontOreDischarge(IAirComponent component) => ThroughAirway(component);
    /// <summary>
    /// Force or combined fans at the discharge front use the free-flow camera formula with the
    /// effective mass in place of the raw mass.
    /// </summary>
    double ForceOrCombinedFanFrontOreDischarge(IAirComponent component)
    {
      var a1 = AirComponentProps.ExplosiveFumes(component);
      var vm = AirComponentProps.RibVolume(component);
      var t = AirComponentProps.VentPeriod(component);
      var k = TurbulenceFactor(component);
      var m = EffectiveExplosiveMass(component);
      return 2.32 / k / t * Math.Pow(m * a1 * vm * vm, 1.0 / 3.0) / 60.0;
    }
    /// <summary>
    /// Coefficient b by raise height for the Ross method, keyed from 20 to 70 and rising to 1.00.
    /// </summary>
    ValueInterpolator _usualRaiseContructionMethod = new ValueInterpolator(
      Tuple.Create(20.0, 0.47),
      Tuple.Create(30.0, 0.72),
      Tuple.Create(40.0, 0.85),
      Tuple.Create(50.0, 0.94),
      Tuple.Create(60.0, 0.98),
      Tuple.Create(70.0, 1.00)
    );
    /// <summary>
    /// Coefficient b by raise height for rigid methods, keyed from 20 to 80 and topping out at
    /// 0.70. At every listed height it is lower than the Ross value, so rigid raises need less air.
    /// </summary>
    ValueInterpolator _rigContructionMethod = new ValueInterpolator(
      Tuple.Create(20.0, 0.25),
      Tuple.Create(30.0, 0.38),
      Tuple.Create(40.0, 0.50),
      Tuple.Create(50.0, 0.57),
      Tuple.Create(60.0, 0.64),
      Tuple.Create(70.0, 0.68),
      Tuple.Create(80.0, 0.70)
    );
  }
}
