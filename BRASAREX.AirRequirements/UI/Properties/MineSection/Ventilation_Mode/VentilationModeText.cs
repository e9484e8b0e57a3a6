/*
 * Supplies the English or Russian labels for the ventilation mode field and for its option to use
 * the parent section's mode, keyed by the two ids below.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.UI.Properties.MineSection.Ventilation_Mode
{

  /// <summary>
  /// Texts of the mine section's ventilation mode field (VentilationMode.xaml).
  /// </summary>
  internal class VentilationModeText : IUITextModule
  {

    public static readonly Guid VentModeId = new Guid( "0b6f3c52-9d41-4e8a-b1c7-5a2e64f0d913" );
    public static readonly Guid IsInheritedId = new Guid( "7d2a915e-46c8-4f0b-8e3a-c1b95f07a6d2" );

    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return VentModeId;
        yield return IsInheritedId;
      }
    }

    public string Text( Guid textId, Guid languageId )
    {
      // Any language other than English gets the Russian text.
      bool isEnglish = languageId == EnglishUILanguage.IdValue;

      if ( textId == VentModeId )
        return isEnglish ? "Ventilation mode:" : "Режим проветривания:";

      if ( textId == IsInheritedId )
        return isEnglish ? "As in the parent section" : "Как у родительского участка";

      // Any other id falls through to an empty string.
      return "";
    }

  }

}
