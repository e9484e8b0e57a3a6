/*
 * Supplies the English and Russian captions and tooltips for the hazard-position ribbon tab
 * through the IUITextModule contract. Each text is keyed by a fixed Guid constant. TextIds
 * publishes every key so the text system can discover them, and Text turns a key plus a language
 * id into a string. Only the English UI language id is checked: any other language id gets the
 * Russian text, and a key not among the constants gets an empty string. Adding a text therefore
 * needs three matching edits: a new Guid field, a yield in TextIds and a branch in Text.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
    internal class RibbonPositionTabText : IUITextModule
    {
        /// <summary>
        /// Each Guid is the stable key under which its text is requested, so changing a value stops
        /// any caller holding the old id from finding the text. Mixing upper and lower case in the
        /// literals makes no difference, because Guid parsing ignores the case of hex digits.
        /// </summary>
        public static readonly Guid ActionsId = new Guid("5265B637-A2B7-48EE-8CB9-C8E40D573BC3");
        public static readonly Guid HazardId = new Guid("149162FA-C73A-48B6-90D2-7102CCD7B786");
        public static readonly Guid CreateCopyId = new Guid("9029311E-B60C-4841-992D-034E466B4C3D");
        /// <summary>
        /// Most buttons come as pairs: a caption id and a separate TooltipId for the longer hover
        /// text. ActionsId, HazardId and the three Remove ids have no tooltip id.
        /// </summary>
        public static readonly Guid CreateCopyTooltipId = new Guid("51302CEA-F870-4682-AA7C-8A6445F302D1");
        public static readonly Guid CopyOperatingPartId = new Guid("522ba3c0-09c4-4767-9edf-f1b9b9f1af31");
        public static readonly Guid CopyOperatingPartIdTooltipId = new Guid("ea40ee1d-110c-4ee7-8889-607041e27c3e");
        public static readonly Guid SelectLocationId = new Guid("92331277-EA34-4C26-BAA8-090B5A9561DE");
        public static readonly Guid SelectLocationTooltipId = new Guid("D88C7638-24C4-41A3-9E91-4B9CB39A156D");
        public static readonly Guid RemoveLocationId = new Guid("E8E27342-84CC-42DF-B20D-D7E8CA59EF1B");
        public static readonly Guid SelectEscapewaysId = new Guid("9B42ABF5-654F-4309-9405-C4453502BFC4");
        public static readonly Guid SelectReserveEscapewaysId = new Guid("fbd4bcee-e1ee-4b0d-8a3c-28dd6392406c");
        public static readonly Guid SelectEscapewaysTooltipId = new Guid("CCA98EE0-76A3-4246-A24D-FD2E2B1245C2");
        public static readonly Guid SelectReserveEscapewaysTooltipId = new Guid("48DD733D-100E-486D-9215-E104D4347D60");
        public static readonly Guid AutoSelectEscapewayId = new Guid("9371E9F0-6232-4630-B005-36D84161C9D4");
        public static readonly Guid AutoSelectEscapewayTooltipId = new Guid("D8A6D44B-EB95-4DB0-9E61-D32F0F5A79CA");
        public static readonly Guid RemoveEscapewaysId = new Guid("2F38B445-CF61-4C68-A633-3A380D012C20");
        public static readonly Guid SelectRescueRoutesId = new Guid("9B9CBD1E-3213-4CD5-A971-17F8CA109209");
        public static readonly Guid SelectRescueRoutesTooltipId = new Guid("5EB77D21-FEAC-4057-BDC9-F55F882B5530");
        public static readonly Guid RemoveRescueRoutesId = new Guid("AD1A60B7-4090-4764-90EA-99631C335D72");

        /// <summary>
        /// Lists all 19 ids above in declaration order. As an iterator it builds no collection up
        /// front, and each enumeration walks the yields again. An id left out here is still
        /// answered by Text, but it will not be reported to whoever enumerates this list.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ActionsId;
                yield return HazardId;
                yield return CreateCopyId;
                yield return CreateCopyTooltipId;
                yield return CopyOperatingPartId;
                yield return CopyOperatingPartIdTooltipId;
                yield return SelectLocationId;
                yield return SelectLocationTooltipId;
                yield return RemoveLocationId;
                yield return SelectEscapewaysId;
                yield return SelectReserveEscapewaysId;
                yield return SelectEscapewaysTooltipId;
                yield return SelectReserveEscapewaysTooltipId;
                yield return AutoSelectEscapewayId;
                yield return AutoSelectEscapewayTooltipId;
                yield return RemoveEscapewaysId;
                yield return SelectRescueRoutesId;
                yield return SelectRescueRoutesTooltipId;
                yield return RemoveRescueRoutesId;
            }
        }

        /// <summary>
        /// Resolves an id by testing textId against each constant in turn and returning at the
        /// first match, so at most 19 comparisons run. For example, CreateCopyId with the English
        /// language id returns "Create Copy", and with any other language id it returns the Russian
        /// caption.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Computed once so that every branch chooses between the same two strings. There is no
            // per-language table, so supporting a third language would mean changing every branch.
            bool isEnglishUILangSelected = (languageId == EnglishUILanguage.IdValue);
            if (textId == ActionsId)
            {
                return isEnglishUILangSelected ? "Actions" : "Операции";
            }
            if (textId == HazardId)
            {
                return isEnglishUILangSelected ? "Hazard" : "Позиция";
            }
            if (textId == CreateCopyId)
            {
                return isEnglishUILangSelected ? "Create Copy" : "Создать копию";
            }
            if (textId == CreateCopyTooltipId)
            {
                // The two tooltip texts are worded differently, but both say that copies share
                // their attached documents.
                return isEnglishUILangSelected ? "Creates a copy of the selected hazard. A copy of a hazard has the same properties as the original one. Moreover, the copy has the same attached document, which is convenient when a hazard should be represented as many symbols on the schema but share one document." : "Копии позиций помогают упростить процедуру прикрепления документов к позициям, которые обозначаются на плане в виде нескольких графических значков в разных местах, т.к. все такие копии будут иметь общие прикрепленные документы.";
            }
            if (textId == CopyOperatingPartId)
            {
                return isEnglishUILangSelected ? "Copy the operational part" : "Копировать оперативную часть";
            }
            if (textId == CopyOperatingPartIdTooltipId)
            {
                return isEnglishUILangSelected ? "This command copies the operational part of the PLA that were previously created in one of the positions." : "Данная команда совершает копирование оперативной части ПЛА, которые были ранее созданы в одной из позиций.";
            }
            if (textId == SelectLocationId)
            {
                return isEnglishUILangSelected ? "Select Location" : "Задать место действия";
            }
            if (textId == SelectLocationTooltipId)
            {
                return isEnglishUILangSelected ? "Select airways that are part of the hazard's location. When applying the plan such airways are highlighted after selecting a hazard." : "Указать, к каким выработкам относится выделенная позиция. В результате при включении режима задействования и щелчке по позиции все привязанные выработки будут подсвечиваться.";
            }
            if (textId == RemoveLocationId)
            {
                return isEnglishUILangSelected ? "Remove Location" : "Удалить место действия";
            }
            if (textId == SelectEscapewaysId)
            {
                return isEnglishUILangSelected ? "Select Escapeways" : "Задать выходы";
            }
            if (textId == SelectReserveEscapewaysId)
            {
                return isEnglishUILangSelected ? "Select Reserve Escapeways" : "Задать запасные выходы";
            }
            if (textId == SelectEscapewaysTooltipId)
            {
                return isEnglishUILangSelected ? "Select airways that are part of the hazard's escapeways. When applying the plan such escapeways are highlighted after selecting a hazard." : "Указать, по каким выработкам должна происходить эвакуация при задействовании текущей позиции. В результате при включении режима задействования и щелчке по позиции эвакуационные выходы будут подсвечиваться.";
            }
            if (textId == SelectReserveEscapewaysTooltipId)
            {
                return isEnglishUILangSelected ? "Select airways that are part of the hazard's reserve escapeways. When applying the plan such escapeways are highlighted after selecting a hazard." : "Указать, по каким выработкам проходит запасной путь эвакуации при задействовании текущей позиции. При включении режима задействования и щелчке по позиции эвакуационные выходы будут подсвечиваться.";
            }
            if (textId == AutoSelectEscapewayId)
            {
                return isEnglishUILangSelected ? "Autoselect Escapeway" : "Проложить выход автоматически";
            }
            if (textId == AutoSelectEscapewayTooltipId)
            {
                return isEnglishUILangSelected ? "Autoselect airways that should form an escapeway for the selected hazard." : "Автоматически проложить путь, по которому должен идти эвакуационный выход у позиции.";
            }
            if (textId == RemoveEscapewaysId)
            {
                return isEnglishUILangSelected ? "Delete escapeways" : "Удалить эвакуационные выходы";
            }
            if (textId == SelectRescueRoutesId)
            {
                return isEnglishUILangSelected ? "Select Rescue Routes" : "Задать пути подхода";
            }
            if (textId == SelectRescueRoutesTooltipId)
            {
                return isEnglishUILangSelected ? "Select airways that are part of the rescue parties' routes. When applying the plan such routes are highlighted after selecting a hazard." : "Указать, по каким выработкам должны двигаться отряды горноспасателей при задействовании текущей позиции. В результате при включении режима задействования и щелчке по позиции пути подхода спасателей будут подсвечиваться.";
            }
            if (textId == RemoveRescueRoutesId)
            {
                return isEnglishUILangSelected ? "Remove Rescue Routes" : "Удалить пути подхода";
            }
            // Unknown ids fall through to an empty string rather than null or an exception, so a
            // caller always receives a string it can display.
            return "";
        }
    }
}
