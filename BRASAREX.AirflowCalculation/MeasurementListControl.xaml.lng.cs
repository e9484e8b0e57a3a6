/*
 * Supplies the English and Russian captions for the measurement list control: add, delete, and the
 * date label. Each caption is keyed by a fixed GUID, and TextIds yields all three in a fixed
 * order.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class MeasurementListText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AddMeasurementId;
                yield return DeleteMeasurementId;
                yield return DateAndTimeId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls back to Russian.
            var english = languageId == EnglishUILanguage.IdValue;
            if (textId == AddMeasurementId)
                return english ? "Add Measurement" : "Добавить замер";
            if (textId == DeleteMeasurementId)
                return english ? "Delete the measurement" : "Удалить замер";
            if (textId == DateAndTimeId)
                return english ? "Date:" : "Дата:";

            // An id not listed above gives an empty string rather than an exception.
            return string.Empty;
        }

        public static readonly Guid AddMeasurementId = new Guid("77a16cfd-6db2-441e-a5e4-094989db03df");
        public static readonly Guid DeleteMeasurementId = new Guid("05914c17-ff27-402e-b161-51b5f2c30270");
        public static readonly Guid DateAndTimeId = new Guid("fc66c523-8aff-4516-9895-522bbcada8fa");
    }
}
