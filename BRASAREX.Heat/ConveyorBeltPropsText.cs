/*
 * Supplies English and Russian label strings for the conveyor belt properties section, keyed by
 * the four Guid ids that TextIds lists. The heat-share label is split across two ids, so it can be
 * shown on two lines.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
  internal class ConveyorBeltPropsText : IUITextModule
  {
    public static readonly Guid EnginePowerId = new Guid("6213736e-b633-409b-b4e2-5530e85b842a");
    public static readonly Guid ShareOfTotalHeatEmssision1Id = new Guid("cc7002f9-51cb-4d6e-b5bc-5f521561dfa2");
    public static readonly Guid ShareOfTotalHeatEmssision2Id = new Guid("7b0d5203-0846-4ab2-a446-8e52aa3ed175");
    public static readonly Guid BeltLengthId = new Guid("3eb54537-9d07-49bb-b910-ce54c1b2d526");

    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return EnginePowerId;
        yield return ShareOfTotalHeatEmssision1Id;
        yield return ShareOfTotalHeatEmssision2Id;
        yield return BeltLengthId;
      }
    }

    public string Text(Guid textId, Guid languageId)
    {
      // Any language id other than English gets the Russian text, not only Russian itself.
      bool isRus = languageId != EnglishUILanguage.IdValue;

      if (textId == EnginePowerId)
        return isRus ? "W привода:" : "Engine power:";
      if (textId == ShareOfTotalHeatEmssision1Id)
        return isRus ? "% в тепловыделе-" : "% in conveyor's";
      if (textId == ShareOfTotalHeatEmssision2Id)
        return isRus ? "нии конвейера:" : "heat emission:";
      if (textId == BeltLengthId)
        return isRus ? "Длина ленты:" : "Belt length:";
      // Ids not listed in TextIds yield an empty string.
      return "";
    }
  }
}
