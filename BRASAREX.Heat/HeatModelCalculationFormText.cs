/*
 * Provides English and Russian captions for the progress dialog's remaining-time, time-increment,
 * memory-usage and Stop & Save labels. TextIds lists the four IDs and Text resolves an ID plus a
 * language ID to a string. HeatModule.Load registers it as an IUITextModule.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatModelCalculationFormText : IUITextModule
    {
        public static readonly Guid RemainingTimeId 
            = new Guid("8abe661a-e8c2-45f8-a1dd-dc864803f053");

        public static readonly Guid TimeIncrementId 
            = new Guid("74dec872-ce5c-4d9c-900f-1836f7bdcff4");

        public static readonly Guid MemoryUsageId 
            = new Guid("1ed3acbe-16ab-42d9-8aab-930060da2d40");
        
        public static readonly Guid StopAndSaveId 
            = new Guid("6527f01d-0f3e-4ef6-a8de-879bf8f47eaa");
        
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RemainingTimeId;
                yield return TimeIncrementId;
                yield return MemoryUsageId;
                yield return StopAndSaveId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language ID that is not English gets the Russian text.
            var isEnglish = languageId 
                == EnglishUILanguage.IdValue;

            if (textId == RemainingTimeId)
            {
                return isEnglish
                    ? "Remaining time:"
                    : "Осталось:";
            }
            
            if (textId == TimeIncrementId)
            {
                return isEnglish
                    ? "Time increment:"
                    : "Шаг по времени:";
            }

            if (textId == MemoryUsageId)
            {
                return isEnglish
                    ? "Memory usage:"
                    : "Оперативная память:";
            }
            
            if (textId == StopAndSaveId)
            {
                return isEnglish
                    ? "Stop & Save"
                    : "Остановить и сохранить";
            }

            // An unknown ID gives an empty string.
            return "";
        }
    }
}
