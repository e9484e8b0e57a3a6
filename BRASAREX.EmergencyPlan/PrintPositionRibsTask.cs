/*
 * Opens a print preview of the scene, framed around an emergency position and its related ribs.
 * PositionRibs collects the ribs linked to the position and adds either its escape-way ribs or the
 * rescue-route ribs of RescuePartyId, depending on ViewMode. PrintedArea merges their perimeters
 * with the position's own perimeter. Print temporarily sets the scene's visible area to that
 * rectangle, shows a modal preview, and then restores the area. ViewMode and RescuePartyId should
 * be set before Print is called.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.PrintEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
  /// <summary>
  /// Печать выработок позиции
  /// </summary>
  internal class PrintPositionRibsTask
  {
    #region Initialize and clean up.

    /// <summary>
    /// Создает задачу печати выработок позиции
    /// </summary>
    public PrintPositionRibsTask(INode position)
    {
      // PrintedArea and Print dereference Position, so a null position is rejected here at
      // construction.
      if (position == null)
        throw new ArgumentNullException("position");

      Position = position;
    }

    #endregion

    #region Properties.

    /// <summary>
    /// Позиция на аварию
    /// </summary>
    public INode Position
    {
      get;
      private set;
    }

    /// <summary>
    /// Режим просмотра
    /// </summary>
    public ErPlan.ViewModes ViewMode
    {
      get;
      set;
    }

    /// <summary>
    /// Идентификатор аварийно спасательной службы
    /// </summary>
    public string RescuePartyId
    {
      get;
      set;
    }

    #endregion

    #region Methods.

    /// <summary>
    /// A HashSet keeps a rib listed in several link sets only once. Links whose RibId is not found
    /// in the scene are dropped.
    /// </summary>
    IList<IRib> PositionRibs()
    {
      IScene scene = IoC.Scene;
      HashSet<IRib> res = new HashSet<IRib>();

      // Связанные выработки
      foreach (var link in PositionProperties.Ribs(Position))
      {
        IRib rib = scene.Rib(link.RibId);
        if (rib != null && !res.Contains(rib))
          res.Add(rib);
      }
      if (ViewMode == ErPlan.ViewModes.Escapeways)
      {
        foreach (var link in PositionProperties.Escapeways(Position)) // Выработки путей выхода
        {
          IRib rib = scene.Rib(link.RibId);
          if (rib != null && !res.Contains(rib))
            res.Add(rib);
        }
      }

      if (ViewMode == ErPlan.ViewModes.RescueRoutes) // Выработки маршрутов
      {
        // A link matches only when its id equals RescuePartyId exactly; a null RescuePartyId
        // matches only links whose party id is also null.
        var RescuePartyIdChecked = RescuePartyId;
        foreach (var link in PositionProperties.RescueRoutes(Position))
        {
          if (link.RescuePartyId == RescuePartyIdChecked)
          {
            IRib rib = scene.Rib(link.RibId);
            if (rib != null && !res.Contains(rib))
              res.Add(rib);
          }
        }
      }

      return res.ToList();
    }

    private Rect PrintedArea()
    {
      // The bounds start from the position's own perimeter, so the area still covers the position
      // when it has no ribs.
      Rect position = Position.Perimeter();
      double left = position.Left;
      double right = position.Right;
      double top = position.Top;
      double bottom = position.Bottom;

      IList<IRib> positionRibs = PositionRibs();
      for (int i = 0; i < positionRibs.Count; i++)
      {
        Rect ribPerimeter = positionRibs[i].Perimeter();
        double ribLeft = ribPerimeter.Left;
        double ribRight = ribPerimeter.Right;
        double ribTop = ribPerimeter.Top;
        double ribBottom = ribPerimeter.Bottom;

        // Each rib's perimeter can only widen the box. For example, position (0,0)-(10,10) and a
        // rib spanning left -5 to right 4 give left -5 and a width of 15.
        if (ribLeft < left)
          left = ribLeft;
        if (ribRight > right)
          right = ribRight;
        if (ribTop < top)
          top = ribTop;
        if (ribBottom > bottom)
          bottom = ribBottom;
      }
      return new Rect(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// Выводит форму печати выработок позиции
    /// </summary>
    public void Print()
    {
      var savedArea = IoC.Scene.VisibleArea;
      IoC.Scene.SetVisibleArea(PrintedArea());
      // ShowDialog blocks until the preview is closed, so the visible area is restored only after
      // printing is finished.
      new PrintPreviewForm(IoC.Scene.ConvertToVisual(),
        Position.DisplayName).ShowDialog();
      // When the scene had no visible area beforehand, it is left unset.
      IoC.Scene.UnsetVisibleArea();
      if (savedArea.HasValue)
        IoC.Scene.SetVisibleArea(savedArea.Value);
    }
    #endregion
  }
}
