/*
 * Supplies the English and Russian captions for the measurement type dialog. Each caption is
 * looked up by one of two fixed GUIDs, and TextIds lists both of them.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class MeasurementCreatorText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return AddId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian string.
            var english = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId)
                return english ? "Select Measurement Type" : "Выберите тип замера";
            if (textId == AddId)
                return english ? "Add" : "Добавить";
            // An unrecognised id gives an empty string rather than an exception.
            return string.Empty;
        }

        public static readonly Guid TitleId = new Guid("513f96a1-2294-4913-9b69-34ececcb542b");
        public static readonly Guid AddId = new Guid("06dfeed3-729f-4917-9973-9a4d76ddab4a");
    }
}
