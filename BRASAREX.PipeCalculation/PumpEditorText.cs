/*
 * Supplies the English and Russian captions of the pump type editor. TextIds lists the nine ids it
 * answers for, and Text returns the caption for an id in the requested language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PumpEditorText : IUITextModule
    {
        /// <summary>
        /// The order here differs from the branches in Text (max speed comes before min speed),
        /// which does not matter because each id is matched on its own.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return PumpDisplayNameId;
                yield return PumpMaxSpeedId;
                yield return PumpMinSpeedId;
                yield return PumpNameWatermarkId;
                yield return DeleteTypeId;
                yield return WaterFlowId;
                yield return PumpPressureId;
                yield return ImportId;
            }
        }

        public String Text(Guid textId, Guid languageId)
        {
            // Only the English language id yields English; every other id falls through to the
            // Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId) return isEnglish ? "Pump Types" : "Типы насосов";
            if (textId == PumpDisplayNameId) return isEnglish ? "Display Name" : "Название насоса";
            if (textId == PumpMinSpeedId) return isEnglish ? "Min Speed" : "Мин. скорость";
            if (textId == PumpMaxSpeedId) return isEnglish ? "Max Speed" : "Макс. скорость";
            if (textId == PumpNameWatermarkId) return isEnglish ? "Type the name of a new pump type" : "Укажите название нового типа";
            if (textId == DeleteTypeId) return isEnglish ? "Delete the pump type" : "Удалить тип насоса";
            if (textId == WaterFlowId) return isEnglish ? "Water Flow" : "Расход";
            if (textId == PumpPressureId) return isEnglish ? "Pressure" : "Напор";
            if (textId == ImportId) return isEnglish ? "Import" : "Импорт";

            // An id this module does not own returns an empty string.
            return "";
        }

        
        /// <summary>
        /// Each id appears once in TextIds and once in Text, so adding a caption means adding it in
        /// both places and declaring its Guid here.
        /// </summary>
        public static readonly Guid TitleId = new Guid("f19ce0e8-67c8-493f-98f0-aa8c15ad52bc");
        public static readonly Guid PumpDisplayNameId = new Guid("d9e4b8d4-37d2-4200-842b-e9b4d808ce63");
        public static readonly Guid PumpMinSpeedId = new Guid("c2c91818-ba52-4dd3-a302-c3199400ccab");
        public static readonly Guid PumpMaxSpeedId = new Guid("c19faac1-67af-4e37-a037-58e5dc8df082");
        public static readonly Guid PumpNameWatermarkId = new Guid("7ca5e934-9aec-49bd-a7fa-fcba2cb248c0");
        public static readonly Guid DeleteTypeId = new Guid("93e4f35d-cbdc-450d-9843-e216bf3cdd18");
        public static readonly Guid WaterFlowId = new Guid("d2814c41-e091-41a3-ba89-7369fc5872bc");
        public static readonly Guid PumpPressureId = new Guid("e9519798-9351-4498-8a30-9a11c2309121");
        public static readonly Guid ImportId = new Guid("c36936f3-db7c-4ede-91fb-f6d43ae724b4");
    }
}
