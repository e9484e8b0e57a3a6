/*
 * Supplies the English and Russian captions for the DXF layer import options, each keyed by a
 * fixed GUID. TextIds lists the keys, and Text resolves one key for a given language.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    internal class DxfSchemaProviderText : IUITextModule
    {
        public static readonly Guid ImportedLayersId = new Guid("01b77818-d4b0-4904-a1a8-481a1a2168b8");
        public static readonly Guid LayerNameId = new Guid("0502da81-685c-4371-a1e6-fc4138152167");
        public static readonly Guid MergeNodesCloserThanId = new Guid("6cc5a121-ed9e-4b8b-b7df-71d6cb3bd821");

        /// <summary>
        /// Yields the three ids in a fixed order. An id without a matching branch in Text would
        /// resolve to an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ImportedLayersId;
                yield return LayerNameId;
                yield return MergeNodesCloserThanId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English id selects English text; any other language id, known or not, gets
            // the Russian caption.
            bool isRus = languageId != EnglishUILanguage.IdValue;

            if (textId == ImportedLayersId)
            {
                return isRus ? "Импортируемые слои DXF:" : "Imported DXF layers:";
            }

            if (textId == LayerNameId)
            {
                return isRus ? "Название слоя" : "Layer Name";
            }

            if (textId == MergeNodesCloserThanId)
            {
                return isRus ? "Дистанция объединения узлов:" : "Merge nodes closer than:";
            }

            // An id not listed above yields an empty string, not null and not an exception.
            return "";
        }
    }
}
