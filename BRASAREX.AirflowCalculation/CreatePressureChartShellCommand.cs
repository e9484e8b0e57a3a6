/*
 * Shell command that installs a new PressureChartAlgorithm as the current scene algorithm and then
 * runs the base execution. Auto-repeat is disabled, so every run is started explicitly.
 */
#region

using System;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class CreatePressureChartShellCommand : ShellCommandBase
 {
  public static readonly Guid IdValue = new Guid("bd136fca-eb90-4374-8b7d-e3f810982d5d");

  public override Guid Id => IdValue;

  public override string DisplayName => IoC.LanguageIsEnglish ? "Create a pressure chart" : "Создание депрессиограммы";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  public override void Execute(object args)
  {
   IoC.Algorithm.Current = new PressureChartAlgorithm();
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => false;
 }
}
