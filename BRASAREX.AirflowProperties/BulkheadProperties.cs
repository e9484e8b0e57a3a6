/*
 * Extension methods on IRibItem read and write bulkhead airflow settings as invariant-culture
 * strings and derive bulkhead air resistance from them. Each getter first takes the shared
 * CustomFields value, or a fallback when it is absent. If VentModeUtils.GetVentModeId yields a
 * mode, the getter prefers the per-mode value and keeps the shared one when the per-mode value is
 * null. Each setter writes to the per-mode store when a mode id resolves, otherwise to the shared
 * field. CalculateBulkheadR picks user-defined, survey or design resistance by the stored
 * calculation type, and TgdBulkheadAirPDelta scales that resistance by the squared rib flow.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
  public static class BulkheadProperties
  {
    /// <summary>
    /// Fallback returned when an input is degenerate, such as a non-positive permeability-area
    /// product, a window under 0.0001, or a near-zero target resistance; it is smaller than the
    /// local cap that clamps computed resistances.
    /// </summary>
    public const double MaxBulkheadR = 1000;
    /// <summary>
    /// Compared with ItemCode in VentWindowAreaDefaultValue, where such items default to a quarter
    /// of the cross-section as window area.
    /// </summary>
    public const int DestroyedRibItemCode = 15; //Разрушенные выработки aex_ribitem_library 

    /// <summary>
    /// These keys are shared by the CustomFields store and the per-mode store, so renaming one
    /// leaves values already stored under the old key unread.
    /// </summary>
    public const string AirResistanceCalculationTypeField = "Airflow.AirResistanceCalculationType";
    public const string BulkheadUserDefinedResistanceField = "Airflow.BulkheadUserDefinedResistance";
    public const string BulkheadDepressionDeltaField = "Airflow.BulkheadDepressionDelta";
    public const string BulkheadDepressionSurveyDischargeField = "Airflow.BulkheadDepressionSurveyDischarge";
    public const string BlindBulkheadPermeabilityIsUserDefinedField = "Airflow.BlindBulkheadPermeabilityIsUserDefined";
    public const string BlindBulkheadUserDefinedPermeabilityField = "Airflow.BlindBulkheadUserDefinedPermeability";
    public const string VentWindowAreaField = "Airflow.VentWindowArea";

    /// <summary>
    /// An integer code other than BySurvey or UserDefined maps to ByDesign, so an unknown number
    /// does not throw; a non-integer string makes int.Parse throw FormatException.
    /// </summary>
    private static AirRCalculationTypes GetType(string value)
    {
      switch (int.Parse(value, CultureInfo.InvariantCulture))
      {
        case (int)AirRCalculationTypes.BySurvey:
          return AirRCalculationTypes.BySurvey;
        case (int)AirRCalculationTypes.UserDefined:
          return AirRCalculationTypes.UserDefined;
        default:
          return AirRCalculationTypes.ByDesign;
      }
    }

    public static AirRCalculationTypes RCalculationType(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      // An absent shared field casts 0 to the enum rather than going through GetType, so it yields
      // whichever member has value 0.
      var fieldValue = (AirRCalculationTypes)(bulkhead.CustomFields[AirResistanceCalculationTypeField] != null ? (int)GetType(bulkhead.CustomFields[AirResistanceCalculationTypeField]) : 0);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(bulkhead, modeId.Value, AirResistanceCalculationTypeField);
        return value == null ? fieldValue : GetType(value);
      }
      return fieldValue;
    }

    public static void SetRCalculationType(this IRibItem bulkhead, AirRCalculationTypes type, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      // Stored as the enum's integer in invariant culture, which is the form GetType parses back.
      var value = ((int)type).ToString(CultureInfo.InvariantCulture);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, AirResistanceCalculationTypeField, value);
      else
        bulkhead.CustomFields[AirResistanceCalculationTypeField] = value;
    }

    public static void SetBulkheadUserDefinedR(this IRibItem bulkhead, double airR, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      string strValue = airR.ToString(CultureInfo.InvariantCulture);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, BulkheadUserDefinedResistanceField, strValue);
      else
        bulkhead.CustomFields[BulkheadUserDefinedResistanceField] = strValue;
    }

    public static double BulkheadUserDefinedR(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      // A missing shared field reads as 0, so an unset user-defined resistance contributes
      // nothing.
      var fieldValue = bulkhead.CustomFields[BulkheadUserDefinedResistanceField] != null ? double.Parse(bulkhead.CustomFields[BulkheadUserDefinedResistanceField], CultureInfo.InvariantCulture) : 0d;
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(bulkhead, modeId.Value, BulkheadUserDefinedResistanceField);
        return value == null ? fieldValue : double.Parse(value, CultureInfo.InvariantCulture);
      }
      return fieldValue;
    }

    public static void SetBulkheadAirPDelta(this IRibItem bulkhead, double deltaP, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      string strValue = deltaP.ToString(CultureInfo.InvariantCulture);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, BulkheadDepressionDeltaField, strValue);
      else
        bulkhead.CustomFields[BulkheadDepressionDeltaField] = strValue;
    }

    public static double BulkheadAirPDelta(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      // A missing shared depression delta reads as 0, which makes the survey resistance 0 as well.
      var fieldValue = bulkhead.CustomFields[BulkheadDepressionDeltaField] != null ? double.Parse(bulkhead.CustomFields[BulkheadDepressionDeltaField], CultureInfo.InvariantCulture) : 0d;
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(bulkhead, modeId.Value, BulkheadDepressionDeltaField);
        return value == null ? fieldValue : double.Parse(value, CultureInfo.InvariantCulture);
      }
      return fieldValue;
    }

    public static void SetBulkheadVentSurveyQ(this IRibItem bulkhead, double q, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
     
      string strValue = q.ToString(CultureInfo.InvariantCulture);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, BulkheadDepressionSurveyDischargeField, strValue);
      else
        bulkhead.CustomFields[BulkheadDepressionSurveyDischargeField] = strValue;
    }

    public static double BulkheadVentSurveyQ(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      // Falls back from the shared field to the rib's own VentSurveyQ, and to 0 when the item has
      // no rib.
      var fieldValue = bulkhead.CustomFields[BulkheadDepressionSurveyDischargeField] != null
        ? double.Parse(bulkhead.CustomFields[BulkheadDepressionSurveyDischargeField], CultureInfo.InvariantCulture)
        : bulkhead.Rib == null ? 0 : bulkhead.Rib.VentSurveyQ();
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(bulkhead, modeId.Value, BulkheadDepressionSurveyDischargeField);
        return value == null
          ? fieldValue
          : double.Parse(value, CultureInfo.InvariantCulture);
      }
      return fieldValue;
    }

    public static bool SealPermeabilityIsUserDefined(this IRibItem ribItem, Guid? ventModeId = null)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));
      // A missing field reads as false; bool.Parse accepts the "True"/"False" text written by
      // bool.ToString in the setter.
      var fieldValue = ribItem.CustomFields.HasField(BlindBulkheadPermeabilityIsUserDefinedField) && bool.Parse(ribItem.CustomFields[BlindBulkheadPermeabilityIsUserDefinedField]);
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(ribItem, modeId.Value, BlindBulkheadPermeabilityIsUserDefinedField);
        return value == null ? fieldValue : bool.Parse(value);
      }
      return fieldValue;
    }

    public static void SetSealPermeabilityIsUserDefined(this IRibItem bulkhead, bool value, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, BlindBulkheadPermeabilityIsUserDefinedField, value.ToString());
      else
        bulkhead.CustomFields[BlindBulkheadPermeabilityIsUserDefinedField] = value.ToString();
    }

    public static double SealUserDefinedPermeability(this IRibItem ribItem, Guid? ventModeId = null)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));

      // Without a stored value, the default permeability comes from BulkheadPermeabilityService by
      // ItemCode, the same source CalculateSealDesignR uses when the user-defined flag is off.
      var fieldValue = ribItem.CustomFields.HasField(BlindBulkheadUserDefinedPermeabilityField) ? double.Parse(ribItem.CustomFields[BlindBulkheadUserDefinedPermeabilityField], CultureInfo.InvariantCulture) : BulkheadPermeabilityService.Default.AirPermeability(ribItem.ItemCode).AirPermeability;
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(ribItem, modeId.Value, BlindBulkheadUserDefinedPermeabilityField);
        return value == null ? fieldValue : double.Parse(value, CultureInfo.InvariantCulture);
      }
      return fieldValue;
    }

    public static void SetSealUserDefinedPermeability(this IRibItem bulkhead, double value, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(bulkhead, modeId.Value, BlindBulkheadUserDefinedPermeabilityField, value.ToString(CultureInfo.InvariantCulture));
      else
        bulkhead.CustomFields[BlindBulkheadUserDefinedPermeabilityField] = value.ToString(CultureInfo.InvariantCulture);
    }
    
    /// <summary>
    /// Written only to the shared field under a literal key, with no ventilation-mode variant.
    /// </summary>
    public static void SetSealCalculatedResistance(this IRibItem ribItem, double value)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));
      ribItem.CustomFields["Airflow.BulkheadCalculatedResistance"] = value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Seal resistance is R = 1 / (k * S^2) for permeability k and cross-section S: k = 0.0001 and
    /// S = 4 give 0.0016 and R = 625. The result is clamped to the local cap, and a product at or
    /// below double.Epsilon returns MaxBulkheadR.
    /// </summary>
    public static double CalculateSealDesignR(this IRibItem ribItem, Guid? ventModeId = null)
    {
      const double maxBulkheadResistance = 5098.581064889641;

      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));
      if (ribItem.Rib == null)
        return 0;
      var area = ribItem.Rib.CrossSectionArea();

      // The user-defined flag and value are both resolved for the same mode, so a per-mode flag
      // can select a per-mode or shared permeability.
      var permeability = ribItem.SealPermeabilityIsUserDefined(ventModeId)
        ? ribItem.SealUserDefinedPermeability(ventModeId)
        : BulkheadPermeabilityService.Default.AirPermeability(ribItem.ItemCode).AirPermeability;

      var area23 = permeability * area * area;
      if (area23 > double.Epsilon)
      {
        var resistance = 1.0 / area23;
        return resistance > maxBulkheadResistance ? maxBulkheadResistance : resistance;
      }

      return MaxBulkheadR;
    }

    /// <summary>
    /// Default window area is the full cross-section, or a quarter of it for DestroyedRibItemCode:
    /// area 12 gives 3. With no rib it is 0.
    /// </summary>
    private static double VentWindowAreaDefaultValue(this IRibItem ribItem)
    {
      if (ribItem.Rib == null)
        return 0;
      var area = ribItem.Rib.CrossSectionArea();

      if (ribItem.ItemCode == DestroyedRibItemCode)
        return 0.25 * area;
      return area;
    }

    public static double VentWindowArea(this IRibItem ribItem, Guid? ventModeId = null)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));

      // Without a stored shared VentWindowArea value, the computed default is used.
      var fieldValue = ribItem.CustomFields[VentWindowAreaField] != null ? double.Parse(ribItem.CustomFields[VentWindowAreaField], CultureInfo.InvariantCulture) : VentWindowAreaDefaultValue(ribItem);
      // The mode-specific window area overrides both the stored shared value and the computed
      // default.
      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
      {
        var value = VentModeFieldValue(ribItem, modeId.Value, VentWindowAreaField);
        return value == null ? fieldValue : double.Parse(value, CultureInfo.InvariantCulture);
      }
      return fieldValue;
    }

    public static void SetVentWindowArea(this IRibItem ribItem, double value, Guid? ventModeId = null)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));

      var modeId = VentModeUtils.GetVentModeId(ventModeId);
      if (modeId.HasValue)
        SetVentModeFieldValue(ribItem, modeId.Value, VentWindowAreaField, value.ToString(CultureInfo.InvariantCulture));
      else
        ribItem.CustomFields[VentWindowAreaField] = value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Inverts the seal formula to k = 1 / (R * S^2): R = 625 and S = 4 give 1 / 10000 = 0.0001. A
    /// near-zero target or area returns MaxBulkheadR.
    /// </summary>
    public static double CalculateBulkheadPermeability(this IRibItem ribItem, double targetBulkheadR)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));
      if (targetBulkheadR < double.Epsilon)
        return MaxBulkheadR;
      var area = ribItem.Rib.CrossSectionArea();
      if (area < double.Epsilon)
        return MaxBulkheadR;
      return 1.0 / (targetBulkheadR * area * area);
    }

    /// <summary>
    /// Searches window areas from 1e-6 up to the full cross-section for one whose
    /// CalculateVentWindowBulkheadR equals the target. It returns 0 when the solver reports no
    /// root, and the full cross-section when the target is zero or negative.
    /// </summary>
    public static double CalculateBulkheadVentWindowCrossArea(this IRibItem ribItem, double targetBulkheadR)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));
      if (targetBulkheadR < double.Epsilon)
        return ribItem.Rib.CrossSectionArea();

      var area = ribItem.Rib.CrossSectionArea();
      var solver = new DichotomySolver();
      var f = solver.Solve(
        ventWindowArea =>
        {
          return
            CalculateVentWindowBulkheadR(ribItem, ventWindowArea) -
            targetBulkheadR;
        }, 1e-6, area);
      return !f ? 0 : solver.Root;
    }

    /// <summary>
    /// Solves for an angle in (1e-5, pi/2 - 1e-5) matching the window-to-section ratio and turns it
    /// into a flow shape ratio phi. Then R = (S / (s * phi) - 1)^2 * air density / (19.6133 * S^2),
    /// clamped to the local cap. A window below 0.0001 gives MaxBulkheadR and a solver failure
    /// gives 0.
    /// </summary>
    internal static double CalculateVentWindowBulkheadR(this IRibItem ribItem, double ventWindowArea)
    {
      const double maxBulkheadResistance = 5098.581064889641;

      if (ribItem.Rib == null)
        return 0;
      var area = ribItem.Rib.CrossSectionArea();

      if (ventWindowArea < 0.0001)
        return MaxBulkheadR;
      var solver = new DichotomySolver();
      var solve = solver.Solve(
        angle =>
        {
          // The root is found only if ventWindowArea / area falls within the range this expression
          // takes over the interval; callers keep the window no larger than the cross-section.
          return Math.Tan(angle) * (1 + (4 * angle) / (Math.PI * Math.Tan(2 * angle))) -
            ventWindowArea / area;
        }, 1e-5, Math.PI / 2 - 1e-5);
      if (!solve)
        return 0;
      
      // The same solved angle feeds phi; if s * phi equals S, the squared term and the resistance
      // are 0.
      var flowShapeRatio = Math.PI / (Math.PI + 4 * solver.Root / Math.Tan(2 * solver.Root));
      var bulkheadR = Math.Pow(area / (ventWindowArea * flowShapeRatio) - 1, 2) * (AirOptions.Default.AirDensity) /
                      (19.6133 * Math.Pow(area, 2));
      return bulkheadR > maxBulkheadResistance ? maxBulkheadResistance : bulkheadR;
    }

    public static double CalculateVentWindowDesignR(this IRibItem ribItem, Guid? ventModeId = null)
    {
      if (ribItem == null)
        throw new ArgumentNullException(nameof(ribItem));

      if (ribItem.Rib == null)
        return 0;
      var area = ribItem.Rib.CrossSectionArea();
      // Clamps the window to the cross-section so the ratio passed to the angle solver does not
      // exceed 1; VentWindowArea is read twice for the same mode.
      var ventWindowArea = ribItem.VentWindowArea(ventModeId) < area ? ribItem.VentWindowArea(ventModeId) : area;

      return ribItem.CalculateVentWindowBulkheadR(ventWindowArea);
    }

    /// <summary>
    /// Every branch is clamped to the same local cap, so a user-defined 6000 returns the cap. An
    /// item without a template returns 0 before the calculation type is read.
    /// </summary>
    public static double CalculateBulkheadR(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      const double maxBulkheadResistance = 5098.581064889641;

      if (bulkhead.Template == null)
        return 0;
      // The type comes from RCalculationType, so the per-mode type overrides the shared one for
      // the given mode.
      var engMethod = bulkhead.RCalculationType(ventModeId);
      switch (engMethod)
      {
        case AirRCalculationTypes.UserDefined:
          var r = bulkhead.BulkheadUserDefinedR(ventModeId);
          return r > maxBulkheadResistance ? maxBulkheadResistance : r;
        case AirRCalculationTypes.BySurvey:
          double r2 = bulkhead.CalculateBulkheadVentSurveyR(ventModeId);
          return r2 > maxBulkheadResistance ? maxBulkheadResistance : r2;
        case AirRCalculationTypes.ByDesign:
          double r1 = bulkhead.CalculateBulkheadDesignR(ventModeId);
          return r1 > maxBulkheadResistance ? maxBulkheadResistance : r1;
      }

      return 0;
    }

    /// <summary>
    /// Расчет сопротивления перемычки по срезанной струе
    /// </summary>
    public static double CalculateBulkheadVentSurveyR(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      // Survey resistance is R = dP / Q^2: dP = 50 and Q = 5 give 2. A Q within double.Epsilon of
      // zero returns 0 instead of dividing.
      double expenseCutOffJet = bulkhead.BulkheadVentSurveyQ(ventModeId); // Qо расход срезанной струи
      double totalPressureDrop = bulkhead.BulkheadAirPDelta(ventModeId); // полная депрессия срезанной струи, Па
      if (Math.Abs(expenseCutOffJet) > double.Epsilon)
        return  totalPressureDrop
               / (expenseCutOffJet * expenseCutOffJet);
      return 0;
    }

    public static double CalculateBulkheadDesignR(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));

      // The seal check must come first: a template with both properties would also pass the
      // bulkhead-only test and be sent to the vent-window model. A template with neither property
      // returns 0.
      if (bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty) &&
          bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty))
        return bulkhead.CalculateSealDesignR(ventModeId);
      if (bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
        return bulkhead.CalculateVentWindowDesignR(ventModeId);
      return 0;
    }

    /// <summary>
    /// Расчет потерь давления на вентиляционной перемычке по сопротивлению перемычки
    /// и потоку в выработке, в котором установлена перемычка.
    /// </summary>
    public static double TgdBulkheadAirPDelta(this IRibItem bulkhead, Guid? ventModeId = null)
    {
      if (bulkhead == null)
        throw new ArgumentNullException(nameof(bulkhead));
      // Resistance is resolved before the rib check, so it follows the same mode rules as
      // CalculateBulkheadR.
      var r = CalculateBulkheadR(bulkhead, ventModeId);
      if (bulkhead.Rib == null)
        return 0;
      // Pressure loss is Q^2 * R with the rib's flow: Q = 10 and R = 0.5 give 50.
      var q = bulkhead.Rib.TgdQ();
      return q * q * r;
    }

    /// <summary>
    /// Every mode-aware getter and setter here goes through these two helpers under
    /// VentModeObjectTypes.Bulkheads, so all per-mode bulkhead values share one object type.
    /// </summary>
    private static string VentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName)
    {
      return VentModeUtils.VentModeFieldValue(ribItem, VentModeObjectTypes.Bulkheads, modeId, fieldName);
    }

    private static void SetVentModeFieldValue(IRibItem ribItem, Guid modeId, string fieldName, string value)
    {
      VentModeUtils.SetVentModeFieldValue(ribItem, VentModeObjectTypes.Bulkheads, modeId, fieldName, value);
    }
  }
}
