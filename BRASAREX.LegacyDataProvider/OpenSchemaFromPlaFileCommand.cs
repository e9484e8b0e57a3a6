/*
 * Shell command that opens a schema through a new LegacyDataProvider and then runs the base
 * command logic; the PLA menu item creates and executes it.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
  /// <summary>
  ///     Команда открытия схемы из файла (pla)
  /// </summary>
  internal class OpenSchemaFromPlaFileCommand : ShellCommandBase
  {
    public static readonly Guid IdValue = new Guid("36D57DEB-723B-4F23-BEF0-DAAEA0D17835");

    public override Guid Id => IdValue;

    public override string DisplayName => "Открытие схемы из файла (pla)";

    public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

    public override void Execute(object args)
    {
      // Each execution builds its own provider instance rather than resolving one from the
      // container.
      IoC.Shell.OpenSchema(new LegacyDataProvider(), false);
      base.Execute(args);
    }

    public override bool CanBeAutoRepeated => false;
  }
}
