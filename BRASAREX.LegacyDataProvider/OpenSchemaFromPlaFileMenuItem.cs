/*
 * Menu entry under the "OpenSchema" parent menu. Choosing it creates an
 * OpenSchemaFromPlaFileCommand, executes it with null arguments, then runs the base menu logic.
 */
using System;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
  /// <summary>
  ///     Пункт меню "Открыть схему из файла (pla)"
  /// </summary>
  internal class OpenSchemaFromPlaFileMenuItem : MenuItemBase
  {
    public override string Name => "OpenSchemaFromPlaFile";

    public override string ParentMenuName => "OpenSchema";

    public override string DisplayName
    {
      get
      {
        // The caption depends only on IoC.LanguageIsEnglish, and Russian is used whenever English
        // is not selected.
        if (IoC.LanguageIsEnglish) return "Open Schema From File (PLA)";

        return "Открыть схему из файла (pla)";
      }
    }

    public override double OrderIndex => 1;

    public override ImageSource Icon => UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/open_from_file_16.png", UriKind.RelativeOrAbsolute);

    public override void Execute()
    {
      var cmd = new OpenSchemaFromPlaFileCommand();
      cmd.Execute(null);
      base.Execute();
    }
  }
}
