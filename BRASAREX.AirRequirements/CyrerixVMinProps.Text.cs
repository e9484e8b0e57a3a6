/*
 * Supplies English and Russian labels for the minimum-velocity panel used under the Cyrerix
 * method. TextIds yields the four label Guids in declaration order, and Text tests the requested
 * id against each of them in turn.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Labels for the Cyrerix minimum-velocity panel; same id, TextIds and Text pattern as
    /// SealPropsText.
    /// </summary>
    internal class CyrerixVMinPropsText : IUITextModule
    {
        public static readonly Guid AirwayLongwallId = new Guid("42f95d62-76a4-49e5-a165-89abba474835");
        public static readonly Guid CrossAreaId = new Guid("48259149-5ffe-49c6-9315-978635e996ea");
        public static readonly Guid SupportId = new Guid("20d53628-6612-41fa-9557-140327069fd5");
        public static readonly Guid ConveyorId = new Guid("38d0bf90-c60a-401a-8c6d-e5833fa8b828");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirwayLongwallId;
                yield return CrossAreaId;
                yield return SupportId;
                yield return ConveyorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English. Any other language id gets the Russian
            // text, including one that is not registered.
            bool eng = languageId == EnglishUILanguage.IdValue;
            if (textId == AirwayLongwallId)
                return eng ? "Airway/longwall" : "Выработка/лава";
            if (textId == CrossAreaId)
                return eng ? "Cross-area:" : "Сечение:";
            if (textId == SupportId)
                return eng ? "Support:" : "Крепь:";
            if (textId == ConveyorId)
                return eng ? "Conveyor:" : "Конвейер:";
            // An id outside TextIds gets an empty label rather than an exception.
            return "";
        }

    }
}
