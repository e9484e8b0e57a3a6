/*
 * Shell command that replaces the current scene algorithm with a new
 * GasConcentrationChartAlgorithm and then runs the base execution. It disallows auto-repeat, so
 * each chart has to be started explicitly.
 */
#region

using System;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class CreateGasConcentrationChartShellCommand : ShellCommandBase
 {
  public static readonly Guid IdValue = new Guid("436ad98e-e92c-4b8e-b436-18f7529c415e");

  public override Guid Id => IdValue;

  public override string DisplayName => IoC.LanguageIsEnglish ? "Create a gas concentration chart" : "Создание диаграммы концентраций газов";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  public override void Execute(object args)
  {
   IoC.Algorithm.Current = new GasConcentrationChartAlgorithm();
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => false;
 }
}
