/*
 * Shell command that installs a new ViewPowerInputAlgorithm as the current scene algorithm and
 * then runs the base execution. Unlike the chart commands, it allows auto-repeat.
 */
#region

using System;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class ViewPowerInputShellCommand : ShellCommandBase
 {
  public static readonly Guid IdValue = new Guid("83f492fc-0a8d-4715-afe5-80c2324b1e5c");

  public override Guid Id => IdValue;

  public override string DisplayName => IoC.LanguageIsEnglish ? "Measure power input" : "Измерение затрат на проветривание";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  public override void Execute(object args)
  {
   IoC.Algorithm.Current = new ViewPowerInputAlgorithm();
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => true;
 }
}
