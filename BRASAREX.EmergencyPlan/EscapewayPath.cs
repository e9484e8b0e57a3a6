using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
  /// <summary>
  /// Путь эвакуации
  /// </summary>
  internal class EscapewayPath : ErPath
  {
    #region Constructors.

    /// <summary>
    /// Создает путь эвакуации
    /// </summary>
    /// <param name="ribs">Список ответвлений пути</param>
    public EscapewayPath(params IRib[] ribs)
      : base(ribs)
    {
    }

    #endregion

    #region Properties.

    /// <summary>
    /// Для резервного схоронения
    /// </summary>
    public bool IsReserve { get; set; }

    #endregion


    #region Methods

    /// <summary>
    /// Выработки маршрутов позиции по каждому подразделению
    /// </summary>
    /// <param name="position">Позиция на аварию</param>
    /// <returns>Список: имя подразделения, его идентификатор и выработки его маршрута</returns>
    public override List<Tuple<string, string, HashSet<IRib>>> TargetRescueRibs(INode position)
    {
      if (position == null)
        throw new ArgumentNullException("position");

      // Each rescue party is taken once, in the order it first appears among the position's
      // routes.
      var rescuePartyIds = PositionProperties.RescueRoutes(position).Select(s => s.RescuePartyId).Distinct().ToList();
      var parties = new List<Tuple<string, string, HashSet<IRib>>>();
      for (int i = 0; i < rescuePartyIds?.Count(); i++)
      {
        var party = rescuePartyIds[i];
        // A party the service cannot find is still listed, with an empty display name and its
        // identifier kept.
        var partyName = RescuePartyService.Default.RescueParty(party)?.DisplayName ?? "";
        var lstRside = new HashSet<IRib>();
        // The routes are read again for each party; workings missing from the scene are dropped,
        // and the set removes duplicates.
        PositionProperties.RescueRoutes(position).Where(w => w.RescuePartyId == party)
          .Select(r => IoC.Scene.Rib(r.RibId))
          .Where(r => r != null).ToList().ForEach(r => lstRside.Add(r));

        parties.Add(new Tuple<string, string, HashSet<IRib>>(partyName, party, lstRside));
      }
      return parties;
    }

    /// <summary>
    /// Выработки пути для позиции
    /// </summary>
    /// <returns>Выработки маршрутов, основного или резервного пути выхода</returns>
    public override IEnumerable<IRib> TargetRibs(INode position)
    {
      if (position == null)
        throw new ArgumentNullException("position");

      // The rescue-route flag is checked before IsReserve, so while it is set the reserve flag has
      // no effect.
      if (IsRescueRoutes)
        return PositionProperties.RescueRoutes(position).Select(r => IoC.Scene.Rib(r.RibId)).Where(r => r != null);

      if (!IsReserve)
        return PositionProperties.Escapeways(position).Where(l => l.IsMain).Select(r => IoC.Scene.Rib(r.RibId)).Where(r => r != null);
      return PositionProperties.Escapeways(position).Where(l => l.IsReserve).Select(r => IoC.Scene.Rib(r.RibId)).Where(r => r != null);
    }

    /// <summary>
    /// Направление пути
    /// </summary>
    public override ErPathDirections Direction => ErPathDirections.FromPosition;

    /// <summary>
    /// Копия пути
    /// </summary>
    public override ErPath Clone()
    {
      // The returned copy takes no workings and none of the reserve or route settings.
      return new EscapewayPath();
    }

    #endregion
  }
}
