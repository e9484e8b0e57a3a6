/*
 * Plain data holder pairing a plan node, a rib id and a colour flag.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
  public class RibPositionLink
  {
    public INode PlanPosition { get; set; }
    public Guid RibId { get; set; }
    public bool RibHasPositionColor { get; set; }
  }
}
