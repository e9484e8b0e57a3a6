/*
 * Supplies the label for the minimum angle field of the fire resistance dialog. It returns English
 * text for the English UI language id and Russian text for any other language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class FireResistanceAnalysisParamsFormText : IUITextModule
    {
        public static readonly Guid MinAngleId = new Guid("78d16307-d47a-46d4-86ff-93ed253b42ea");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return MinAngleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool en = languageId == EnglishUILanguage.IdValue;

            if (textId == MinAngleId)
            {
                return en ? "Min dip angle:" : "Минимальный угол уклона:";
            }

            // Any id other than MinAngleId gets an empty string.
            return "";
        }
    }
}
