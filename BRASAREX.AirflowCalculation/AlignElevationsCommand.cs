/*
 * Undoable scene command that straightens the elevations of a rib's inner nodes. ExecuteInternal
 * saves each inner node's elevation in list order, calls AlignElevations, re-renders the rib and
 * both end nodes and raises a change event. UndoInternal puts the saved elevations back by index
 * and refreshes the same way.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation {
  class AlignElevationsCommand : SceneCommandBase {
    private readonly IRib _rib;
    /// <summary>
    /// Elevations saved by Execute, matched to InnerNodes by index during Undo.
    /// </summary>
    private readonly List<double> _elevations = new System.Collections.Generic.List<double>();

    public AlignElevationsCommand(IRib rib) {
      if (rib == null)
        throw new ArgumentNullException("rib");
      _rib = rib;
    }

    public override string DisplayName {
      get {
        if (IoC.LanguageIsEnglish)
          return "Aligning elevations of inner nodes";
        return "Выравнивание высоты внутренних вершин";
      }
    }

    public IRib Rib {
      get { return _rib; }
    }

    protected override bool ExecuteInternal() {
      var innerNodes = _rib.InnerNodes;
      for (var i = 0; i < innerNodes.Count; i++) {
        _elevations.Add(innerNodes[i].Elevation);
      }
      _rib.AlignElevations();
      _rib.Render(false);
      _rib.FromNode.Render(false);
      _rib.ToNode.Render(false);
      IoC.Scene.RaiseVisualObjectChanged(_rib);
      return true;
    }

    protected override void UndoInternal() {
      var geolocation = IoC.Geolocation;
      var innerNodes = _rib.InnerNodes;
      // Bounded by both counts so neither list is read past its end if the node count changed.
      for (var i = 0; i < innerNodes.Count && i < _elevations.Count; i++) {
        var temp = innerNodes[i];
        // North-east coordinates come from the current location and elevation; the screen point is
        // then rebuilt with the old elevation, so the node keeps its horizontal position.
        Point xy = geolocation.NorthEast(temp.Location, temp.Elevation);
        temp.Elevation = _elevations[i];
        temp.Location = geolocation.ScreenXY(xy, _elevations[i]);
      }
      // Geometry is rebuilt after every node has moved and before rendering.
      _rib.UpdateGeometry();
      _rib.Render(false);
      _rib.FromNode.Render(false);
      _rib.ToNode.Render(false);
      IoC.Scene.RaiseVisualObjectChanged(_rib);
    }
  }
}
