/*
 * Supplies English and Russian labels for the conveyor drive section under three Guid ids. The
 * strings match ConveyorBeltPropsText, but the ids differ, so each section has its own entries.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
  internal class ConveyorDrivePropsText : IUITextModule
  {
    public static readonly Guid EnginePowerId = new Guid("baa2ff36-aaf5-43a5-bd26-e0fa64e929f4");
    public static readonly Guid ShareOfTotalHeatEmssision1Id = new Guid("720bed4b-ff40-4dd6-a7ca-2a7957ac9028");
    public static readonly Guid ShareOfTotalHeatEmssision2Id = new Guid("b57d88c3-5f03-441c-91c7-e78da615e9fd");

    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return EnginePowerId;
        yield return ShareOfTotalHeatEmssision1Id;
        yield return ShareOfTotalHeatEmssision2Id;
      }
    }

    public string Text(Guid textId, Guid languageId)
    {
      // Every non-English language id falls through to Russian.
      bool isRus = languageId != EnglishUILanguage.IdValue;

      if (textId == EnginePowerId)
        return isRus ? "W привода:" : "Engine power:";
      if (textId == ShareOfTotalHeatEmssision1Id)
        return isRus ? "% в тепловыделе-" : "% in conveyor's";
      if (textId == ShareOfTotalHeatEmssision2Id)
        return isRus ? "нии конвейера:" : "heat emission:";

      // Unknown ids give an empty string.
      return "";
    }
  }
}
