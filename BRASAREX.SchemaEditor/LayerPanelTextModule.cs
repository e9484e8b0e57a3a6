/*
 * Looks up layer UI strings by key and language. The interface exposes TextIds to list the keys
 * this module serves, and Text maps one of those keys plus a language id to a string. Text checks
 * the key against each static Guid in turn and returns the English or Russian text of the first
 * match. No state is kept between calls, so the result depends only on the two arguments.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Supplies the layer panel texts in English and Russian, keyed by fixed Guids.
    /// </summary>
    internal class LayerPanelTextModule : IUITextModule
    {
        #region Text ids

        /// <summary>
        /// These Guids are lookup keys for the texts; changing one breaks every lookup that uses
        /// the old value.
        /// </summary>
        public static readonly Guid EditLayerId = new Guid("dfbc5039-83c4-435a-9429-54123e437c2f");
        /// <summary>
        /// Each tooltip id carries a longer sentence that adds to the short caption of its matching
        /// command id.
        /// </summary>
        public static readonly Guid EditLayerTooltipId = new Guid("02dbcae3-7edd-42c0-b8c9-25733eacabf0");
        public static readonly Guid SelectLayerObjectsId = new Guid("cc289f2d-a3b4-4dee-b4d4-1076b5cf37bf");
        public static readonly Guid BindSelectedObjectsId = new Guid("56fccb61-740c-48a9-b5b7-6a75e7651369");
        public static readonly Guid MoveUpId = new Guid("4334c248-cf61-4c9d-8eac-8f926c78d360");
        public static readonly Guid MoveDownId = new Guid("a2ab51d0-a477-4d56-a4a2-b5c44c0cea0f");
        public static readonly Guid MoveLayerTooltipId = new Guid("7726533f-247a-4104-a8d9-d7dd24569d38");
        public static readonly Guid DeleteLayerId = new Guid("3b51f7c6-ba9d-4b8e-a599-7cb1bcfe926a");
        public static readonly Guid AddLayerId = new Guid("2cb8d53e-8507-4c63-a5f1-ba71e3c76ee1");
        public static readonly Guid LayerPropertiesId = new Guid("adedda88-1000-4831-934e-72330b1671d9");
        public static readonly Guid LayerNameId = new Guid("be97b374-acf6-472b-bba1-8b29c1876a9d");
        public static readonly Guid LayerColorId = new Guid("004acbbf-1636-46b3-abef-b872a2e7553b");
        public static readonly Guid LayerElevationId = new Guid("c0187fb1-4ec7-4222-ac7a-be55874e4abc");

        #endregion

        /// <summary>
        /// Must list every id that Text handles; a new text needs both an entry here and a branch
        /// in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The getter is an iterator, so each enumeration yields the same thirteen ids again,
            // in field order.
            get {
                yield return EditLayerId;
                yield return EditLayerTooltipId;
                yield return SelectLayerObjectsId;
                yield return BindSelectedObjectsId;
                yield return MoveUpId;
                yield return MoveDownId;
                yield return MoveLayerTooltipId;
                yield return DeleteLayerId;
                yield return AddLayerId;
                yield return LayerPropertiesId;
                yield return LayerNameId;
                yield return LayerColorId;
                yield return LayerElevationId;
            }
        }

        /// <summary>
        /// A missing branch here for an id listed in TextIds would not fail; that id would just get
        /// the empty string.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls back to the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // Example: Text(MoveUpId, EnglishUILanguage.IdValue) fails the first four checks,
            // matches the fifth and returns "Move Up"; the same key with any other language id
            // returns the Russian text.
            if (textId == EditLayerId)
                return isEnglish ? "Edit Layer" : "Редактировать свойства слоя";
            // The English and Russian tooltips name different double-click targets, a colour band
            // and the layer name, so each one has to be edited on its own.
            if (textId == EditLayerTooltipId)
                return isEnglish ? "The editing of the layer can also be done by double-clicking on the corresponding color band." : "Форму со свойствами слоя можно также вызвать путем двойного щелчка мышью по названию слоя на панели.";
            if (textId == SelectLayerObjectsId)
                return isEnglish ? "Select Layer Objects" : "Выделить объекты, принадлежащие слою";
            if (textId == BindSelectedObjectsId)
                return isEnglish ? "Bind Selected Objects" : "Привязать выделенные объекты к слою";
            if (textId == MoveUpId)
                return isEnglish ? "Move Up" : "Переместить слой вверх";
            if (textId == MoveDownId)
                return isEnglish ? "Move Down" : "Переместить слой вниз";
            // This text and MoveUpId and MoveDownId all belong to reordering layers; the tooltip
            // names drag-and-drop as a second way to do it.
            if (textId == MoveLayerTooltipId)
                return isEnglish ? "The order of the layers can also be changed by the drag-and-drop feature." : "Изменять порядок слоев можно также путем перетаскивания их мышью.";
            if (textId == DeleteLayerId)
                return isEnglish ? "Delete" : "Удалить слой";
            if (textId == AddLayerId)
                return isEnglish ? "Add Layer" : "Добавить слой";
            if (textId == LayerPropertiesId)
                return isEnglish ? "Layer Properties" : "Свойства слоя";
            // The trailing colon marks these three texts as field captions next to an input, not
            // as command names.
            if (textId == LayerNameId)
                return isEnglish ? "Name:" : "Название:";
            if (textId == LayerColorId)
                return isEnglish ? "Color:" : "Цвет слоя:";
            if (textId == LayerElevationId)
                return isEnglish ? "Elevation:" : "Высотная отметка:";

            // Unknown ids give an empty string rather than an exception.
            return string.Empty;
        }
    }
}
