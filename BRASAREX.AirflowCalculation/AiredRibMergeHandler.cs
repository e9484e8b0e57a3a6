/*
 * Folds a deleted rib's resistance, length and pressure difference into the rib that absorbs it,
 * and can undo that on the absorbing rib. Merge first decides whether anything must change, then
 * snapshots the container rib's original settings into private fields before overwriting them.
 * Restore writes that snapshot back, so it must follow a Merge on the same instance. Each instance
 * records one merge, which is why CreateNew hands out fresh ones.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation {
  class AiredRibMergeHandler : IRibMergeHandler {
    /// <summary>
    /// Snapshot taken in Merge and read by Restore; the length and pressure fields are set only
    /// when their branch runs and otherwise stay false and 0.
    /// </summary>
    private double _containerRibInitialR;
    private AirRCalculationTypes _containerRibInitialRType;
    private bool _containerRibLengthIsUserDefined;
    private double _containerRibInitialLength;
    private bool _containerRibDeltaPIsUserDefined;
    private double _containerRibInitialDeltaP;

    public IRib ContainerRib { get; private set; }

    public bool WasApplied { get; private set; }

    public void Merge(IRib containerRib, IRib deletedRib) {
      if (containerRib == null)
        throw new ArgumentNullException("containerRib");
      if (deletedRib == null)
        throw new ArgumentNullException("deletedRib");
      // Two by-design ribs with matching area and perimeter (within 0.01) and no user-defined
      // lengths need no change, so Merge returns and WasApplied stays false.
      if (RibProperties.RType(containerRib) == AirRCalculationTypes.ByDesign
          && RibProperties.RType(deletedRib) == AirRCalculationTypes.ByDesign
          && Math.Abs(RibProperties.CrossSectionArea(containerRib) - RibProperties.CrossSectionArea(deletedRib)) < 0.01
          && Math.Abs(RibProperties.CalculatePerimeter(containerRib) - RibProperties.CalculatePerimeter(deletedRib)) < 0.01
          && !containerRib.LengthIsUserDefined
          && !deletedRib.LengthIsUserDefined)
        return;
      ContainerRib = containerRib;
      _containerRibInitialRType = RibProperties.RType(containerRib);
      // R is read before the type switch so it reflects the container's original mode; for
      // example, 0.02 plus a deleted rib's 0.03 gives a user-defined R of 0.05.
      _containerRibInitialR = RibProperties.CalculateR(containerRib);
      RibProperties.SetRType(containerRib, AirRCalculationTypes.UserDefined);
      RibProperties.SetUserDefinedR(containerRib, _containerRibInitialR + RibProperties.CalculateR(deletedRib));
      if (containerRib.LengthIsUserDefined || deletedRib.LengthIsUserDefined) {
        _containerRibLengthIsUserDefined = containerRib.LengthIsUserDefined;
        _containerRibInitialLength = containerRib.RealLength();
        containerRib.LengthIsUserDefined = true;
        containerRib.UserDefinedLength = _containerRibInitialLength + deletedRib.RealLength();
      }
      if (RibProperties.DeltaPIsUserDefined(containerRib) || RibProperties.DeltaPIsUserDefined(deletedRib)) {
        _containerRibDeltaPIsUserDefined = RibProperties.DeltaPIsUserDefined(containerRib);
        _containerRibInitialDeltaP = RibProperties.CalculateVentSurveyAirPDelta(containerRib);
        // Coef is 1 when the ribs run head to tail and -1 otherwise; with container ΔP 50 and
        // deleted ΔP 20 the result is 70 chained or 30 opposed.
        var coef = containerRib.ToNode == deletedRib.FromNode || containerRib.FromNode == deletedRib.ToNode ? 1 : -1;
        RibProperties.SetDeltaPIsUserDefined(containerRib, true);
        RibProperties.SetUserDefinedDeltaP(containerRib, _containerRibInitialDeltaP + coef * RibProperties.CalculateVentSurveyAirPDelta(deletedRib));
      }
      WasApplied = true;
    }

    public void Restore() {
      // Nothing was changed when Merge skipped, so there is nothing to undo.
      if (!WasApplied)
        return;
      RibProperties.SetRType(ContainerRib, _containerRibInitialRType);
      // Only a user-defined R is stored on the rib; the other types compute R themselves once the
      // type is back.
      if (_containerRibInitialRType == AirRCalculationTypes.UserDefined)
        RibProperties.SetUserDefinedR(ContainerRib, _containerRibInitialR);
      // Restored even when the length branch never ran: the field then holds false, which matches
      // the container, because skipping needs both flags false.
      ContainerRib.LengthIsUserDefined = _containerRibLengthIsUserDefined;
      if (_containerRibLengthIsUserDefined)
        ContainerRib.UserDefinedLength = _containerRibInitialLength;
      RibProperties.SetDeltaPIsUserDefined(ContainerRib, _containerRibDeltaPIsUserDefined);
      if (_containerRibDeltaPIsUserDefined)
        RibProperties.SetUserDefinedDeltaP(ContainerRib, _containerRibInitialDeltaP);
    }

    /// <summary>
    /// A fresh instance is needed because the snapshot fields belong to a single merge.
    /// </summary>
    public IRibMergeHandler CreateNew() {
      return new AiredRibMergeHandler();
    }
  }
}
