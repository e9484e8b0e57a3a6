/*
 * Assigns numeric names to emergency positions and carries out all the changes as a single
 * ContainerCommand. Run fills _positions through OrderedPositions and then picks the first number:
 * with ContinueNumbering it is one above the highest numeric name already in the scene, otherwise
 * StartNumber. It adds one SetPositionNumberCommand per position to be numbered. With
 * ContinueNumbering only unnamed positions get a number; otherwise every collected position is
 * renumbered. The container is executed and registered, and Run returns how many positions were
 * numbered.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
  /// <summary>
  /// Расставляет номера позиций
  /// </summary>
  public class SetPositionNumbersTask
  {
    #region Private fields.

    /// <summary>
    /// This list is filled again on each Run; OrderedPositions clears it first.
    /// </summary>
    private readonly List<INode> _positions = new List<INode>();

    #endregion


    #region Initialize and clean up.

    /// <summary>
    /// Создает расстановщик номеров позиций
    /// </summary>
    public SetPositionNumbersTask()
    {
      ObjectCategory = ObjectCategories.All;
      StartNumber = 1;
      ContinueNumbering = true;
    }

    #endregion

    #region Properties.

    /// <summary>
    /// Команда. Исполняется в методе Run
    /// </summary>
    public ContainerCommand ContainerCommand { get; private set; }
    
    /// <summary>
    /// Категория типа объектов
    /// </summary>
    public ObjectCategories ObjectCategory { get; set; }
    
    /// <summary>
    /// Начальный нормер позиции
    /// </summary>
    public int StartNumber { get; set; }
    
    /// <summary>
    /// Размещать номера с учетом уже существующих
    /// </summary>
    public bool ContinueNumbering { get; set; }

    #endregion
    #region Methods.

    private void OrderedPositions()
    {
      _positions.Clear();
      List<INode> wellPositions;
      // ObjectCategory limits which positions are renumbered; any unhandled category behaves like
      // All.
      switch (ObjectCategory)
      {
        case ObjectCategories.VisibleOnly:
          wellPositions = (from n in IoC.Scene.VisibleNodes() where n.IsEmergencyPosition() select n).ToList();
          break;
        case ObjectCategories.SelectedOnly:
          wellPositions = (from n in IoC.Scene.SelectedObjects.OfType<INode>() where n.IsEmergencyPosition() select n).ToList();
          break;
        case ObjectCategories.All:
          wellPositions = (from n in IoC.Scene.AllNodes() where n.IsEmergencyPosition() select n).ToList();
          break;
        default:
          wellPositions = (from n in IoC.Scene.AllNodes() where n.IsEmergencyPosition() select n).ToList();
          break;
      }
      // Positions that are not for all ribs go first, followed by those where IsForAllRibs is
      // true.
      var singlePositions = (from p in wellPositions where !PositionProperties.IsForAllRibs(p) select p).ToList();
      var onfieldPositions = (from p in wellPositions where PositionProperties.IsForAllRibs(p) select p).ToList();
      // Within each group the order is Fire, then Flood, then Other, each sorted by VentType
      // descending. Union drops repeats and keeps the first-seen order. A position whose
      // AccidentType is none of these three is never numbered.
      _positions.AddRange((from p in singlePositions where PositionProperties.AccidentType(p) == AccidentTypes.Fire orderby PositionProperties.VentType(p) descending select p).Union
        (from p in singlePositions where PositionProperties.AccidentType(p) == AccidentTypes.Flood orderby PositionProperties.VentType(p) descending select p).Union
        (from p in singlePositions where PositionProperties.AccidentType(p) == AccidentTypes.Other orderby PositionProperties.VentType(p) descending select p).Union
        (from p in onfieldPositions where PositionProperties.AccidentType(p) == AccidentTypes.Fire orderby PositionProperties.VentType(p) descending select p).Union
        (from p in onfieldPositions where PositionProperties.AccidentType(p) == AccidentTypes.Flood orderby PositionProperties.VentType(p) descending select p).Union
        (from p in onfieldPositions where PositionProperties.AccidentType(p) == AccidentTypes.Other orderby PositionProperties.VentType(p) descending select p));
    }

    private int MaxPositionNumber()
    {
      // Only names that parse as integers are considered, and they are sorted numerically, so "10"
      // ranks above "9". The search covers all scene nodes, whatever ObjectCategory is.
      INode lastPosition = (from n in IoC.Scene.AllNodes() where n.IsEmergencyPosition() && int.TryParse(PositionProperties.Name(n), out _) orderby int.Parse(PositionProperties.Name(n)) select n).LastOrDefault();
      int res;
      // When no numeric name exists, TryParse of null leaves res at 0, so continued numbering
      // starts at 1 and StartNumber is ignored.
      int.TryParse(lastPosition == null ? null : PositionProperties.Name(lastPosition), out res);
      return res;
    }

    /// <summary>
    /// Запускает команду
    /// </summary>
    public int Run()
    {
      // Создаем контейнерную команду, исполняем ее, и регистрируем в журнале
      ContainerCommand command = ContainerCommand = new ContainerCommand((string)null);
      int res = 0;

      OrderedPositions(); // Отсортированный по значимости список позиций

      // For example, existing names "3", "12" and "A" give a maximum of 12, so the first new
      // number is 13.
      int position_number = ContinueNumbering ? MaxPositionNumber() + 1 : StartNumber;
      foreach (var pos in _positions)
      {
        // position_number advances only when a number is actually assigned, so skipped named
        // positions leave no gaps in the sequence.
        if (!ContinueNumbering || String.IsNullOrEmpty(PositionProperties.Name(pos)))
        {
          SetPositionNumberCommand cmd = new SetPositionNumberCommand(pos, position_number.ToString());
          command.Add(cmd);
          position_number++;
          res++;
        }
      }

      // The commands change nothing until this call; Execute runs them all together, and only then
      // is the container registered.
      command.Execute();
      command.Register();
      return res;
    }
    #endregion
  }
}
