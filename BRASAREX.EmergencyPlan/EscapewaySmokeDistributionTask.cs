/*
 * Spreads a smoke flag through the mine network, starting from burning ribs and following airflow
 * directions taken from a ventilation mode. Initialize must come before Run, because the helpers
 * call _ventMode.RibQ and the field is null until then. Run clears HasSmoke on every scene rib. It
 * then walks outward in waves: each wave marks its ribs smoky and gathers neighbouring ribs whose
 * air leaves the shared node, stopping at ribs that discharge into atmosphere. usedRibs keeps a
 * rib from being expanded twice, so the walk ends once a wave finds nothing new.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;

namespace BRASAREX.EmergencyPlan
{
  internal class EscapewaySmokeDistributionTask
  {
    #region Private members

    private List<IRib> _fireRibs;
    /// <summary>
    /// Source of the signed rib flow; a positive value means air moves from FromNode to ToNode.
    /// </summary>
    private VentMode _ventMode;

    #endregion



    #region Initialise site

    /// <summary>
    /// Falls back to CurrentQsVentMode when no mode is given, and returns this so a call such as
    /// Initialize().Run(...) can be chained.
    /// </summary>
    public EscapewaySmokeDistributionTask Initialize(VentMode ventMode = null)
    {
      _ventMode = ventMode ?? new CurrentQsVentMode();
      return this;
    }

    #endregion



    #region Run
    /// <summary>
    /// Распространяет дым от горящих выработок
    /// </summary>
    /// <param name="fireRibs"> set of fire ribs</param>
    public void Run(params IRib[] fireRibs)
    {
      IoC.IsSmokeActive = true;
      _fireRibs = new List<IRib>(fireRibs);

      // Clear HasSmoke flags
      List<IRib> allRibs = IoC.Scene.Ribs().ToList();
      // Resets every rib so that ribs marked smoky by an earlier run do not stay marked.
      for (int i = 0; i < allRibs.Count; i++)
        allRibs[i].SetHasSmoke(false);

      // Process all fire Ribs
      List<IRib> usedRibs = new List<IRib>();
      List<IRib> rest = new List<IRib>();
      List<IRib> next = new List<IRib>();
      rest.AddRange(_fireRibs);
      while (rest.Count > 0)
      {
        next.Clear();
        for (int i = 0; i < rest.Count; i++)
        {
          IRib r = rest[i];
          // Unless the option allows it, a rib for which IsNotUsed is true is neither marked nor
          // expanded, so smoke cannot pass through it.
          if ((PositionOptions.Default.DistributeSmokeViaUnusedRibs) || (!r.IsNotUsed()))
          {
            if (!usedRibs.Contains(r))
              usedRibs.Add(r);
            r.SetHasSmoke(true);

            // Прохождение через линию исходящего воздуха прекращается
            if (!RibEliminatesSmoke(r))
            {

              // Определение следующих выработок в цепи
              foreach (IRib nextRib in NextSmokeRibs(r))
              {
                // A neighbour goes into the next wave only once and only if it has not been
                // processed yet, which stops cycles in the network from looping forever.
                if (!usedRibs.Contains(nextRib) && !next.Contains(nextRib))
                  next.Add(nextRib);
              }
            }
          }
        }
        // The gathered neighbours become the next wave; when a wave gathers none, rest becomes
        // empty and the loop ends.
        rest.Clear();
        rest.AddRange(next);
      }
    }
    #endregion



    #region Utils

    /// <summary>
    /// True when air leaves the rib into an atmosphere node: a negative q flows toward FromNode and
    /// a positive q toward ToNode. Such a rib is still marked smoky, but nothing beyond it is
    /// reached. Zero flow never counts as an exit here.
    /// </summary>
    private bool RibEliminatesSmoke(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      double q = _ventMode.RibQ(rib);
      if (rib.FromNode.HasAtmosphere && q < 0)
        return true;
      else if (rib.ToNode.HasAtmosphere && q > 0)
        return true;
      return false;
    }

    private AirDirections AirDirection(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      double q = _ventMode.RibQ(rib);
      // double.Epsilon is the smallest positive double, so in practice only a flow of exactly zero
      // yields None. For example, q = 2.5 gives FromNodeToNode and q = -0.1 gives ToNodeFromNode.
      if (q > double.Epsilon)
        return AirDirections.FromNodeToNode; // Воздух движется от Начала к Окончанию
      else if (q < -double.Epsilon)
        return AirDirections.ToNodeFromNode; // Воздух движется от Окончания к Началу
      return AirDirections.None; // Расход в выработке отсутствует или не рассчитан
    }

    private IEnumerable<IRib> NextSmokeRibs(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");


      // At the FromNode end, a neighbour is accepted when its air moves away from the shared node
      // or it has no flow. For example, a neighbour whose ToNode is the shared node qualifies with
      // q = -3.
      foreach (IRib nextRib in rib.FromNode.AdjacentRibs.Where(r => r != rib))
      {
        if (nextRib.ToNode == rib.FromNode)
        {
          if (AirDirection(nextRib) == AirDirections.ToNodeFromNode || AirDirection(nextRib) == AirDirections.None)
            yield return nextRib;
        }
        else if (AirDirection(nextRib) == AirDirections.FromNodeToNode || AirDirection(nextRib) == AirDirections.None)
        {
          yield return nextRib;
        }
      }

      // The same test is applied at the ToNode end, so smoke can spread from both ends of the rib
      // whatever the rib's own flow direction is.
      foreach (IRib nextRib in rib.ToNode.AdjacentRibs.Where(r => r != rib))
      {
        if (nextRib.ToNode == rib.ToNode)
        {
          if (AirDirection(nextRib) == AirDirections.ToNodeFromNode || AirDirection(nextRib) == AirDirections.None)
            yield return nextRib;
        }
        else if (AirDirection(nextRib) == AirDirections.FromNodeToNode || AirDirection(nextRib) == AirDirections.None)
        {
          yield return nextRib;
        }
      }
    }
    #endregion

    #region Air direction enum

    enum AirDirections
    {
      FromNodeToNode,
      ToNodeFromNode,
      None
    }
    #endregion
  }
}
