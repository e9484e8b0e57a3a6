/*
 * Shell command that installs a new ViewDeltaPAlgorithm as the current scene algorithm and then
 * runs the base execution. Unlike the chart commands, it allows auto-repeat.
 */
#region

using System;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class ViewPressureDeltaShellCommand : ShellCommandBase
 {
  public static readonly Guid IdValue = new Guid("b7a43483-ed03-48f6-842f-24c9ac5127f0");

  public override Guid Id => IdValue;

  public override string DisplayName => IoC.LanguageIsEnglish ? "Measure pressure drop" : "Измерение перепада давления";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  public override void Execute(object args)
  {
   IoC.Algorithm.Current = new ViewDeltaPAlgorithm();
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => true;
 }
}
