/*
 * Supplies the captions and tooltips of the equipment tab, keyed by the seven ids declared here.
 * TextIds enumerates the ids this module answers for. Text resolves one id for one language
 * through a chain of equality checks: English for EnglishUILanguage.IdValue, Russian for any other
 * language, and an empty string for an unknown id.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    internal class RibbonRibItemTabText : IUITextModule {

        /// <summary>
        /// Key for the heading of the tab's action group, shown as "Actions" or "Операции".
        /// </summary>
        public static readonly Guid ActionsId = new Guid("e7eb4158-0467-4636-8114-8a39b8bf478e");

        public static readonly Guid MoveForwardId = new Guid("55bf0f4d-8122-446e-8c44-04215d7155ae");

        public static readonly Guid MoveForwardTooltipId = new Guid("88893da1-84de-44f4-8199-0d0598209cb1");

        public static readonly Guid MoveBackwardId = new Guid("7f7c3fc2-cb4a-45df-ad1b-6e47714ca8db");

        public static readonly Guid MoveBackwardTooltipId = new Guid("6c366ddc-611a-43e6-8f9b-b5f15e2128af");

        public static readonly Guid ChangeDirectionId = new Guid("38dbdbfd-42d4-4fad-afdb-ea0954821969");

        public static readonly Guid ChangeDirectionTooltipId = new Guid("d7851108-05c7-42a5-8b5c-f16a4b032cc9");

        /// <summary>
        /// Yields the same seven ids as the fields, listing backward before forward. Text tests
        /// each id on its own, so this order does not affect lookup.
        /// </summary>
        public IEnumerable<Guid> TextIds {
            get {
                yield return ActionsId;
                yield return MoveBackwardId;
                yield return MoveBackwardTooltipId;
                yield return MoveForwardId;
                yield return MoveForwardTooltipId;
                yield return ChangeDirectionId;
                yield return ChangeDirectionTooltipId;
            }
        }

        public string Text(Guid textId, Guid languageId) {
            // Any language id other than English, including an unrecognised one, gets the Russian
            // text.
            bool english = languageId == EnglishUILanguage.IdValue;
            if (textId == ActionsId)
                return english ? "Actions" : "Операции";
            if (textId == MoveBackwardId)
                return english ? "Move Backward" : "Переместить назад";
            if (textId == MoveForwardId)
                return english ? "Move Forward" : "Переместить вперед";
            // The Russian move tooltips are more specific than the English ones. They state that
            // each step is one tenth of the current segment's length, which helps place an item
            // exactly at the start or end of an airway.
            if (textId == MoveBackwardTooltipId)
                return english ? "Moves the selected equipment backward alongside the corresponding airways." : "Переместить выделенный объект на выработке на одну десятую длины текущего сегмента назад. Это бывает особенно полезно тогда, когда требуется установить объект точно в начало выработки.";
            if (textId == MoveForwardTooltipId)
                return english ? "Moves the selected equipment forward alongside the corresponding airways." : "Переместить выделенный объект на выработке на одну десятую длины текущего сегмента вперед. Это бывает особенно полезно тогда, когда требуется установить объект точно в конец выработки.";
            if (textId == ChangeDirectionId)
                return english ? "Reverse Direction" : "Сменить направление";
            // The tooltip explains that direction affects simulation as well as drawing. For
            // example, a fan's direction sets the sign of its pressure drop.
            if (textId == ChangeDirectionTooltipId)
                return english ? "Reverses the direction of the selected equipment. The direction determines not only the way of drawing but it might also change some simulation models. For instance, the direction of a fan determines the sign of the corresponding pressure drop." : "Некоторые объекты на выработках бывают ориентированы вдоль направления сегмента выработки, на котором они расположены. В этом случае данная функция позволяет менять направление таких объектов на противоположное. Особенно важно это для вентиляторов, направление которых указывает область, где создается повышенное давление.";
            // Ids outside the seven above return an empty string.
            return "";
        }
    }
}
