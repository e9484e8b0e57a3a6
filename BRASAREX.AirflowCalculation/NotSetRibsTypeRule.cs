/*
 * Manual local scheme check that collects the visible ribs whose RibProperties.RibType is null and
 * puts their count into the error text. It returns one verification item per such rib. Each item's
 * action enables the rib type colour display mode if needed, selects the rib, runs
 * SetSelectedObjectCommand, refreshes the scene and moves the view to the rib's FromNode. With no
 * untyped ribs it returns null, meaning the check passed.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

#endregion

namespace BRASAREX.AirflowCalculation
{
 /// <summary>
 /// Правило проверки схемы Выработки без типов
 /// </summary>
 public class NotSetRibsTypeRule : ModelBuildingRule
 {
  #region Constructors

  public NotSetRibsTypeRule()
  {
   CheckupType = CheckupType.Local;
   IsAutoRule = false;
   TooltipText = IoC.LanguageIsEnglish ? "If the type is not specified in the calculations, the default working parameters will be used."
    : "Если не задан тип при расчетах будут использованы параметры выработок, установленные по умолчанию.";
   ParentRuleType = "DictionaryRibsTypeRule";
  }

  #endregion

  #region Properties

  private int _countOfRibsWithoutType;

  private int CountOfRibsWithoutType
  {
   get => _countOfRibsWithoutType;
   set
   {
    // ErrorText is rebuilt on every assignment, whatever SetProperty does with an unchanged value.
    SetProperty(ref _countOfRibsWithoutType, value);
    ErrorText = IoC.LanguageIsEnglish ? $"{_countOfRibsWithoutType} ribs are not specified type" : $"У {_countOfRibsWithoutType} выработок не задан тип";
   }
  }

  #endregion

  #region Methods

  public override void SetupPendingErrorName()
  {
   ErrorText = IoC.LanguageIsEnglish ? "Ribs are not specified type" : "У выработок не задан тип";
  }

  /// <summary>
  /// Проверить модель на наличие выносимых данных
  /// </summary>
  protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
  {
   // ToArray takes a snapshot of the visible ribs before the type lookup filters them.
   var ribsWithoutType = IoC.Scene.VisibleRibs().ToArray().Where(w => RibProperties.RibType(w) == null).ToList();
   if (ribsWithoutType.Count > 0)
   {
    CountOfRibsWithoutType = ribsWithoutType.Count;
    var items = new List<VerificationItem>();
    foreach (var rib in ribsWithoutType)
    {
     // The item label keeps its Russian prefix whatever the UI language. The lambda captures the
     // foreach variable, which is a fresh variable for each rib, so every item acts on its own
     // rib.
     var row = new VerificationItem($"Выработка {rib.DisplayName}", null, rib.Id, () =>
                                                                                   {
                                                                                    // The check means the display mode is only enabled
                                                                                    // when it is not already on.
                                                                                    if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibTypeColorMode.ModeId))
                                                                                     IoC.Scene.EnableDisplayMode(DisplayRibTypeColorMode.ModeId);
                                                                                    IoC.Scene.ClearSelection();
                                                                                    IoC.Scene.AddSelectedObject(rib);
                                                                                    var command = new SetSelectedObjectCommand(rib);
                                                                                    command.Execute();
                                                                                    IoC.Scene.Refresh();
                                                                                    // The view moves after the refresh and goes to the
                                                                                    // location of the rib's FromNode.
                                                                                    IoC.Scene.MoveToLocation(rib.FromNode.Location);
                                                                                   });
     items.Add(row);
    }
    return Task.FromResult(new Verifications(items.ToArray()));
   }

   return Task.FromResult<Verifications>(null);
  }
  #endregion
 }
}
