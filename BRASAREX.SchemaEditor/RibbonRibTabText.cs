/*
 * Supplies the captions and tooltips of the airway tab for the thirteen ids declared as fields.
 * TextIds lists every id this module answers for. Text resolves one id for one language through a
 * chain of equality checks, returning English for EnglishUILanguage.IdValue, Russian for any other
 * language id, and an empty string for an id it does not own.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    internal class RibbonRibTabText : IUITextModule {

        /// <summary>
        /// These are keys for the group heading, each button caption and each tooltip. Every field
        /// also appears in TextIds and in Text.
        /// </summary>
        public static readonly Guid ActionsId = new Guid("675d5deb-2d9b-4b94-ad85-ca61225a11c0");

        public static readonly Guid MergeId = new Guid("10952e6c-cd35-4af6-9f57-8c9fdb685e3d");

        public static readonly Guid MergeTooltipId = new Guid("37464101-cc21-4d4f-a405-101dcc15127f");

        public static readonly Guid ConnectToOtherRibsId = new Guid("e2cd9c11-fe5b-49da-8641-04f8c96b35a1");

        public static readonly Guid ConnectToOtherRibsTooltipId = new Guid("e4f9972b-9658-4c14-875d-df232346e9fe");

        public static readonly Guid DisconnectFromOtherRibsId = new Guid("c5c73fee-df64-4d52-9e28-057bd4eeb945");

        public static readonly Guid DisconnectFromOtherRibsTooltipId = new Guid("854579b0-29ea-4955-bb10-33a9c6db523b");

        public static readonly Guid ChangeDirectionId = new Guid("b22fc955-b006-44a6-9d5b-fd1c0663cf6f");

        public static readonly Guid ChangeDirectionTooltipId = new Guid("33668cb7-3717-4fb1-9bca-60010a07858f");

        public static readonly Guid IncreaseThicknessId = new Guid("066156c1-fb9c-422e-8c97-411b118fa0ca");

        public static readonly Guid IncreaseThicknessTooltipId = new Guid("0a499277-f9f0-44ac-9422-f142b7ac6bc3");

        public static readonly Guid DecreaseThicknessId = new Guid("ea868e19-f84b-41a6-a980-e6751c6d5e5e");

        public static readonly Guid DecreaseThicknessTooltipId = new Guid("799b5bd8-5ec3-4a3a-8c42-6ebb4d8d1386");

        /// <summary>
        /// The thickness ids are yielded as caption, caption, tooltip, tooltip, unlike the
        /// caption-tooltip pairs above. Text looks up each id on its own, so the order does not
        /// matter to it.
        /// </summary>
        public IEnumerable<Guid> TextIds {
            get {
                yield return ActionsId;
                yield return MergeId;
                yield return MergeTooltipId;
                yield return ConnectToOtherRibsId;
                yield return ConnectToOtherRibsTooltipId;
                yield return DisconnectFromOtherRibsId;
                yield return DisconnectFromOtherRibsTooltipId;
                yield return ChangeDirectionId;
                yield return ChangeDirectionTooltipId;
                yield return IncreaseThicknessId;
                yield return DecreaseThicknessId;
                yield return IncreaseThicknessTooltipId;
                yield return DecreaseThicknessTooltipId;
            }
        }

        public string Text(Guid textId, Guid languageId) {
            // A language id that is not English, including an unknown one, falls back to the
            // Russian strings.
            bool english = languageId == EnglishUILanguage.IdValue;
            if (textId == ActionsId)
                return english ? "Actions" : "Общие операции";
            if (textId == MergeId)
                return english ? "Merge" : "Объединить выработки";
            // According to the tooltip, the first airway selected keeps its properties and the
            // second is joined to it. Deleting the node that connects them gives the same result.
            if (textId == MergeTooltipId)
                return english ? "Merges the first two selected airways together. The same result can achieved by selecting and deleting the corresponding airway's end node." : "Для объединения двух выработок в одну следует сначала выделить ту выработку, чьи свойства получит объединенная выработка, а затем выделить присоединяемую к ней выработку. Кроме того, две выработки можно объединить, просто удалив на схеме узел, который их соединяет.";
            if (textId == ConnectToOtherRibsId)
                return english ? "Connect" : "Соединить с выработками";
            // According to the Russian tooltip, connecting merges the airway's end nodes with
            // nearby end nodes of airways in the same layer or in other layers.
            if (textId == ConnectToOtherRibsTooltipId)
                return english ? "Connects the selected airways to other ones that are located nearby." : "Слить конечные узлы текущей выработки с близко расположенными конечными узлами выработок как из того же слоя, так и из других слоев.";
            if (textId == DisconnectFromOtherRibsId)
                return english ? "Disconnect" : "Отсоединить от выработок";
            // The tooltip notes that dragging airways with Shift held gives the same detachment.
            if (textId == DisconnectFromOtherRibsTooltipId)
                return english ? "Disconnects the selected airways from all other airways so that they can be moved independently. The same result can  be achieved by dragging the airways with the Shift key pressed." : "Отсоединить конечные узлы текущей выработки от конечных узлов других выработок так, чтобы текущую выработку стало можно перемещать независимо от других выработок. Того же самого можно добиться, удерживая клавишу Shift, в момент перетаскивания выработок.";
            if (textId == ChangeDirectionId)
                return english ? "Reverse Direction" : "Сменить направление";
            // The tooltip explains that direction matters for signed quantities such as air flow,
            // and that the View tab can display directions.
            if (textId == ChangeDirectionTooltipId)
                return english ? "Reverses the airway direction, which can be important when dealing with quantities that can have negative values. For instance, air quantities. The display of airway directions can be turned on using the View tab." : "Изменить направление выработки на противоложное, что важно, когда необходимо учитывать знак параметров, связанных с выработкой. Например, знак расхода воздуха в выработке. Включить отображение направлений выработок можно на вкладке 'Вид'.";
            if (textId == IncreaseThicknessId)
                return english ? "Increase Thickness" : "Увеличить ширину";
            // The Russian thickness tooltips also point to the equivalent buttons on the Editing
            // tab.
            if (textId == IncreaseThicknessTooltipId)
                return english ? "Increases the thickness of the selected airways." : "Увеличить ширину выработки. Того же самого можно добиться при помощи кнопки 'Увеличить' на вкладке 'Редактирование'.";
            if (textId == DecreaseThicknessId)
                return english ? "Decrease Thickness" : "Уменьшить ширину";
            if (textId == DecreaseThicknessTooltipId)
                return english ? "Decreases the thickness of the selected airways." : "Уменьшить ширину выработки. Того же самого можно добиться при помощи кнопки 'Уменьшить' на вкладке 'Редактирование'.";
            // Ids not listed above return an empty string, so a lookup for another module's id
            // does not throw here.
            return "";
        }
    }
}
