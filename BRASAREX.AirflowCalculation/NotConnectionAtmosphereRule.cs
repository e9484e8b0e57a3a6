/*
 * Automatic local scheme check that passes when at least two distinct end nodes of the visible
 * ribs have atmosphere. Otherwise it sets an error text that depends on the count found. Its fix
 * clears the selection, calls Rule.EnableDisplayPendentNodesMode, then moves to and selects the
 * highest visible end node that has at most one adjacent rib and no atmosphere.
 */
#region

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

#endregion

namespace BRASAREX.AirflowCalculation
{
 /// <summary>
 /// Правило проверки схемы
 /// </summary>
 public sealed class NotConnectionAtmosphereRule : ModelBuildingRule
 {
  public NotConnectionAtmosphereRule()
  {
   CheckupType = CheckupType.Local;
   IsAutoRule = true;
   TooltipText = IoC.LanguageIsEnglish ? "To simulate air movement, the network must not contain at least two outputs into the atmosphere. You must specify the atmospheric nodes."
    : "Для моделирования движения воздуха требуется, чтобы сеть не содержала не менее двух выходов в атмосферу. Необходимо задать атмосферные узлы.";

   ParentRuleType = "SchemeAvailabilityRule";
  }

  private int CountOfRibsWithLinkAtmosphere
  {
   // The property is write-only and only sets ErrorText. It is assigned only with counts below 2,
   // so 1 gives the one-link message and 0 gives the not-connected message.
   set =>
    ErrorText = IoC.LanguageIsEnglish ? value == 1 ? $"The model contains {1} links to the atmosphere" : @"The model is not connected with the atmosphere"
     : value == 1 ? $@"Модель содержит {1} связь с атмосферой" : @"Модель не связана с атмосферой";
  }

  public override void SetupPendingErrorName()
  {
   ErrorText = IoC.LanguageIsEnglish ? "The model is not connected with the atmosphere" : "Модель не связана с атмосферой";
  }

  /// <summary>
  /// Проверить модель на наличие выносимых данных
  /// </summary>
  protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
  {
   var ribs = IoC.Scene.VisibleRibs();
   // Nodes are deduplicated before counting, so a node shared by two ribs counts once. For
   // example, ribs A-B and B-C with only B atmospheric give 1.
   var countRibsWithLinkAtmosphere = ribs.Select(r => r.FromNode).Concat(ribs.Select(r => r.ToNode)).Distinct().ToArray().Count(r => r.HasAtmosphere);
   if (countRibsWithLinkAtmosphere >= 2)
    return Task.FromResult<Verifications>(null);

   CountOfRibsWithLinkAtmosphere = countRibsWithLinkAtmosphere;
   // A failure is signalled by a non-null Verifications with no items. Success is signalled by
   // null.
   return Task.FromResult(new Verifications(new VerificationItem[0]));
  }

  /// <summary>
  /// Команда для исправления приложением или помощь с исправлением
  /// В данном случае "подсветка" всех висящих ребер, так как соответствующая команда была создана  намеренно для исправления данной ошибки
  /// </summary>
  protected override void FixRule(object b)
  {
   IoC.Scene.ClearSelection();
   var nodes = IoC.Scene.VisibleRibEndNodes().Where(node => node.AdjacentRibs.Count <= 1 && !node.HasAtmosphere);
   // Picks the candidate with the greatest elevation. With no candidate the fix stops after
   // clearing the selection, without changing the display mode.
   var firstNode = nodes.OrderBy(n => n.Elevation).LastOrDefault();
   if (firstNode == null) return;

   Rule.EnableDisplayPendentNodesMode();
   IoC.Scene.MoveToLocation(firstNode.Location);
   var command = new SetSelectedObjectCommand(firstNode);
   command.Execute();
   IoC.Scene.Refresh();

  }
 }
}
