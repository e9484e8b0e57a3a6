/*
 * Asks for an .xlsx path with a save dialog and passes it to a RibTypeExportTask. Cancelling the
 * dialog skips both the export and the base execution.
 */
#region

using System;

using Microsoft.Win32;

using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.AirflowCalculation
{
 /// <summary>
 /// Команда экспортирует типы выработок в формате exel
 /// </summary>
 internal class ExportRibTypesCommand : ShellCommandBase
 {
  #region Fields

  public static readonly Guid IdValue = new Guid("b216c0d3-cfbe-4fda-92c7-a72598a0c5f4");

  #endregion

  #region Properties

  public override Guid Id => IdValue;
  public override string DisplayName => IoC.LanguageIsEnglish ? "Export airway types to Excel" : "Экспорт типов выработок в Excel";
  public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);
  #endregion

  #region Methods

  public override void Execute(object args)
  {
   var sfd = new SaveFileDialog {Filter = "Excel|*.xlsx", FilterIndex = 0};

   if (!sfd.ShowDialog().GetValueOrDefault()) return;

   var exportTask = new RibTypeExportTask();
   exportTask.Export(sfd.FileName);

   // Base execution is reached only after a confirmed dialog, once the Export call has returned.
   base.Execute(args);
  }

  public override bool CanBeAutoRepeated => false;

  #endregion
 }
}
