/*
 * Supplies the captions and tooltips of the end-node tab. TextIds lists the five ids this module
 * answers for. Text maps an id plus a language id to a string, returning English for
 * EnglishUILanguage.IdValue and Russian for every other language.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    internal class RibbonRibEndNodeTabText : IUITextModule {

        public static readonly Guid TitleId = new Guid("31b73d59-bb8d-4205-8f31-b507d20c962f");

        public static readonly Guid ConnectId = new Guid("02921b04-1920-46de-8c4e-219c8e1a2e24");

        public static readonly Guid ConnectTooltipId = new Guid("60add232-2399-42fc-a943-2a38658250ac");

        public static readonly Guid DisconnectId = new Guid("0a8c0016-9b5e-4d4b-9f28-a8ba40e48535");

        public static readonly Guid DisconnectTooltipId = new Guid("b10a32e5-afad-483d-a5bc-b4e3a33cf4ec");

        /// <summary>
        /// Yields the ids lazily in a fixed order, and each one has a matching branch in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds {
            get {
                yield return TitleId;
                yield return ConnectId;
                yield return ConnectTooltipId;
                yield return DisconnectId;
                yield return DisconnectTooltipId;
            }
        }

        public string Text(Guid textId, Guid languageId) {
            // Any language id other than the English one falls through to the Russian strings, so
            // a third language would see Russian text.
            bool english = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId)
                return english ? "Actions" : "Операции";
            if (textId == ConnectId)
                return english ? "Connect" : "Объединить";
            if (textId == ConnectTooltipId)
                return english ? "Connects the selected end nodes to other ones that are located nearby." : "Слить текущий конечный узел с близко расположенными конечными узлами выработок как из того же слоя, так и из других слоев.";
            if (textId == DisconnectId)
                return english ? "Disconnect" : "Разъединить";
            if (textId == DisconnectTooltipId)
                return english ? "Disconnects all airways that are adjacent to the selected end nodes." : "Разъединить выработки, соединенные в текущей конечной вершине.";
            // An id that this module does not own gets an empty string rather than an exception.
            return "";
        }
    }
}
