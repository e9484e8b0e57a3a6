#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 /// <summary>
 /// Команда выравнивания ребер по вертикали.
 /// </summary>
 public class AlignRibsVerticallyShellCommand : ShellCommandBase
 {
  #region Fields

  public static readonly Guid IdValue = new Guid("ca61f0b5-b1e2-484c-8a91-bd398a74b445");

  /// <summary>
  /// Selected ribs not yet queued; removing a rib on enqueue keeps any rib from being queued twice.
  /// </summary>
  private readonly Dictionary<Guid, IRib> _orderedRibs = new Dictionary<Guid, IRib>();
  private readonly Queue<IRib> _ribsToView = new Queue<IRib>();
  /// <summary>
  /// End nodes already reached by processed ribs; these become leveling points.
  /// </summary>
  private readonly Dictionary<Guid, bool> _viewedEndNodes = new Dictionary<Guid, bool>();

  #endregion

  #region Properties

  /// <summary>
  /// Выделенные ребра.
  /// </summary>
  private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

  public override Guid Id => IdValue;
  public override string DisplayName => IoC.LanguageIsEnglish ? "Align ribs vertically" : "Выравнивание выработок по вертикали";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  #endregion

  #region Methods

  public override bool CanExecute(object args)
  {
   return SelectedRibs.Any();
  }

  public override void Execute(object args)
  {
   if (!CanExecute(args)) return;

   AlignVertically();
   IoC.Scene.Refresh();
   var title = IoC.LanguageIsEnglish ? "Vertical alignment" : "Выравнивание по вертикали";
   var message = IoC.LanguageIsEnglish ? "Ribs have been vertical aligned successfully." : "Выработки успешно выровнены по вертикали.";
   IoC.Notification.Notify(title, message);

   base.Execute(args);
  }

  /// <summary>
  /// Трансформировать выделенные ребра. 
  /// </summary>
  private void AlignVertically()
  {
   // The command instance is reused between runs, so the state from the last run is cleared.
   _orderedRibs.Clear();
   _ribsToView.Clear();
   _viewedEndNodes.Clear();

   // All rib moves are collected and executed and registered together after the walk.
   var session = new ContainerCommand();
   // Sorted by the lower of the two end elevations.
   foreach (var rib in SelectedRibs.OrderBy(r => Math.Min(r.FromNode.Elevation, r.ToNode.Elevation)))
    _orderedRibs.Add(rib.Id, rib);

   if (!_orderedRibs.Any()) return;

   AddRibInQueue(_orderedRibs.First().Value);

   // Breadth-first walk over the selected ribs; it ends because each rib is enqueued at most once.
   while (_ribsToView.Any())
   {
    var rib = _ribsToView.Dequeue();

    var findFrom = FindAndAddSelectedAdjacentRibs(rib.FromNode);
    var findTo = FindAndAddSelectedAdjacentRibs(rib.ToNode);

    //Если соседних с выделенными реберами нет - добавляем в очередь случайный выделенный ребер, иначе алгоритм заваит.
    if (!findFrom && !findTo && !_ribsToView.Any() && _orderedRibs.Any())
     AddRibInQueue(_orderedRibs.First().Value);

    //Определяем конечную точку ребра, к концу которого будущие ребра будут изменяться по выстоте
    var levelingNode = GetLevelingEndNode(rib);

    //Изменяем положение ребра.
    session.Add(new AlignRibVerticallyCommand(rib, levelingNode));
   }
   session.Execute().Register();
  }

  /// <summary>
  /// Вычисляем конечную точку ребра, в которой оно будет выровнено по горизонтали
  /// </summary>
  /// <param name="rib">Ребро которое будет обработано</param>
  /// <returns>Конечную точку ребра, в которой оно будет выровнено по вертикали</returns>
  private IRibEndNode GetLevelingEndNode(IRib rib)
  {
   // If both ends were already reached, ToNode wins because it is checked last; unreached ends are
   // marked as reached. Example: rib A-B first gives null and marks A and B, then rib B-C gives B
   // and marks C.
   IRibEndNode levelingNode = null;

   if (_viewedEndNodes.ContainsKey(rib.FromNode.Id))
    levelingNode = rib.FromNode;
   else
    _viewedEndNodes[rib.FromNode.Id] = true;
   

   if (_viewedEndNodes.ContainsKey(rib.ToNode.Id))
    levelingNode = rib.ToNode;
   else
    _viewedEndNodes[rib.ToNode.Id] = true;

   return levelingNode;
  }

  /// <summary>
  /// Попытка добавить выделенные ребра, примыкающие к текущим концам ребер.
  /// </summary>
  private bool FindAndAddSelectedAdjacentRibs(IRibEndNode ribEndNode)
  {
   // True when at least one adjacent selected rib was newly queued; the rib being processed is
   // already out of _orderedRibs, so it is not queued again.
   var findRib = false;
   foreach (var r in ribEndNode.AdjacentRibs)
   {
    //Независимо от того добавляется ребро в очередь, нужно проверить есть ли примыкающие выделенные ребра у другого конца анализируемого ребра.
    if (_orderedRibs.ContainsKey(r.Id))
    {
     AddRibInQueue(r);
     findRib = true;
    }
   }

   return findRib;
  }

  /// <summary>
  /// Добавляем ребро в очередь и удаляем из списка (чтобы не попало в очередь еще раз).
  /// </summary>
  /// <param name="rib">Добавляемое ребро.</param>
  private void AddRibInQueue(IRib rib)
  {
   _ribsToView.Enqueue(rib);
   _orderedRibs.Remove(rib.Id);
  }

  public override bool CanBeAutoRepeated => false;

  public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
  {
   // Two-key chord: V, then H.
   yield return new KeyboardShortcut {ShellCommandId = Id, FirstKey = Key.V, SecondKey = Key.H};
  }

  #endregion
 }
}
