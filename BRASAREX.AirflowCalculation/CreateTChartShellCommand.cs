/*
 * Shell command that replaces the current scene algorithm with a new TChartAlgorithm and then runs
 * the base execution. Auto-repeat is disabled, so each temperature chart is started explicitly.
 */
#region

using System;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 internal class CreateTChartShellCommand : ShellCommandBase
 {
  public static readonly Guid IdValue = new Guid("1305fc10-3eca-4194-988d-6056c56adc5b");

  public override Guid Id => IdValue;

  public override string DisplayName => IoC.LanguageIsEnglish ? "Create a temperature chart" : "Создание термограммы";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

  public override void Execute(object args)
  {
   IoC.Algorithm.Current = new TChartAlgorithm();
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => false;
 }
}
