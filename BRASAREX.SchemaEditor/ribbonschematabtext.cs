/*
 * Each of the 32 text ids gets a Russian and an English string for the schema ribbon tab. A text
 * host first walks TextIds to learn which ids this module answers, then calls Text with an id and
 * a language id to get the string to show. The class keeps no state of its own beyond the static
 * readonly ids, so the two members can be called in any order and any number of times. Adding a
 * text means touching three places in step: a new field, a new yield in TextIds and a new branch
 * in Text.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Supplies Russian and English texts for the schema ribbon tab, keyed by fixed GUIDs so that
    /// other modules can look a text up without knowing its wording.
    /// </summary>
    class RibbonSchemaTabText : IUITextModule
    {
        #region Static and state properties
        /// <summary>
        /// These GUIDs are the lookup keys. Changing one orphans every reference to it, so new
        /// texts need new GUIDs and existing ones stay as they are.
        /// </summary>
        public static readonly Guid SettingNorthId = new Guid("a5715386-eac8-4051-b034-284b75c5a28a");
        /// <summary>
        /// Entries come in pairs of a label id and a tooltip id, with the tooltip declared straight
        /// after its label; the settings group here has three such pairs.
        /// </summary>
        public static readonly Guid SettingNorthTooltipId = new Guid("77fd4c07-ae0b-4ee2-988b-bec5d41e8e26");
        public static readonly Guid SettingActualScaleId = new Guid("b9c53f52-b4e6-49bd-8fc9-3fd396b356a1");
        public static readonly Guid SettingActualScaleTooltipId = new Guid("deed0924-ba8f-4f2b-bf63-284a20dc9a73");
        public static readonly Guid SetUnitsId = new Guid("6627fb2c-702b-4f08-9201-bc9db68ee988");
        public static readonly Guid SetUnitsTooltipId = new Guid("d9c3ac49-63ab-4203-8ec4-b6e60fbd0d66");

        /// <summary>
        /// TransformationsId is the caption of a group with no tooltip of its own. The move, scale
        /// and rotate label and tooltip pairs that follow belong to it.
        /// </summary>
        public static readonly Guid TransformationsId = new Guid("67d6900c-1233-4d5d-ae29-2cbb87148939");
        public static readonly Guid MoveSchemaId = new Guid("dab320fd-3e2b-41d9-b953-666ac0285e33");
        public static readonly Guid MoveSchemaTooltipId = new Guid("6eff7d7f-cfa7-4f87-9d6b-9184ff6653d6"); 
        public static readonly Guid ScaleSchemaId = new Guid("35385b96-962d-4eac-9d97-758fbd3df402");
        public static readonly Guid ScaleSchemaTooltipId = new Guid("5b9e0e97-b6b5-43a3-a2a8-626881d43d36");
        public static readonly Guid RotateSchemaId = new Guid("a9e5536a-6a66-4a04-aabc-a80857032b43");
        public static readonly Guid RotateSchemaTooltipId = new Guid("292f5217-a647-420f-a1f5-b4911ca9d9bd");

        /// <summary>
        /// AutomationId is another group caption without a tooltip, like TransformationsId and
        /// AnalysisId.
        /// </summary>
        public static readonly Guid AutomationId = new Guid("8e454d7f-20ea-46d3-bf66-a58d4563848b");
        public static readonly Guid RemoveUnnecessaryRibsId = new Guid("11166d73-d6d0-4561-befc-d130e9e966e0");
        /// <summary>
        /// The word order in this name differs from the other tooltip ids, but it is still the
        /// tooltip paired with RemoveUnnecessaryRibsId, as its place in TextIds and in Text shows.
        /// </summary>
        public static readonly Guid RemoveUnnecessaryTooltipRibsId = new Guid("76f10a84-26e6-4533-9dcc-23a1a444f2d3");
        public static readonly Guid NumberRibsId = new Guid("bfd6b8e9-e009-40a6-89fb-fca0fdf10ca1");
        /// <summary>
        /// NumberObjectsTooltipId is the tooltip that goes with NumberRibsId even though the names
        /// differ. The pairing shows only in the order of the declarations and the yields.
        /// </summary>
        public static readonly Guid NumberObjectsTooltipId = new Guid("b157809e-9a60-43d5-8430-496b73858e31");
        public static readonly Guid ReplaceEquipmentId = new Guid("78ff003b-e7aa-42be-b7f3-f9e12c0e46a5");
        public static readonly Guid ReplaceEquipmentTooltipId = new Guid("71dc7056-5e1c-473a-af6a-ee8ed21d8243");
        public static readonly Guid SetProjectionTypeId = new Guid("3405a44d-e858-4a60-9100-58f90d6e1ad3");
        public static readonly Guid SetProjectionTypeTooltipId = new Guid("e3cbfae4-4db0-4e2e-9ede-49132837608d");
        /// <summary>
        /// EditSchemaScaleId stands alone and has no tooltip id. It is the only command label here
        /// without a tooltip partner.
        /// </summary>
        public static readonly Guid EditSchemaScaleId = new Guid("f7ae43c1-774f-4afc-a5f1-c6b52b476125");

        /// <summary>
        /// AnalysisId is the caption for the last group, which holds three label and tooltip pairs.
        /// </summary>
        public static readonly Guid AnalysisId = new Guid("4c30b5d5-e06a-47fe-9236-77bde4f15b38");
        public static readonly Guid MeasureDistanceId = new Guid("dd706c57-221e-4c49-91e3-1c4f25d42fe4");
        public static readonly Guid MeasureDistanceTooltipId = new Guid("69f445e6-ef75-49d7-b2ec-ec3832aa75e6");
        public static readonly Guid IntegrateNodeOnRibsId = new Guid("126b26cb-9bb7-49aa-aa0f-12bbc7580fa8");
        public static readonly Guid IntegrateNodeOnRibsTooltipId = new Guid("18cbdb72-9a8d-4e3d-95a2-de7386ca8663");
        public static readonly Guid CompareSchemesId = new Guid("f028ea48-b944-46f4-b076-499eb49f37fa");
        public static readonly Guid CompareSchemesTooltipId = new Guid("224e911e-dc5d-49a3-a122-9b9e6cb2cfe5");
        public static readonly Guid RenumberingPositionsId = new Guid("2627848e-3bf9-46d6-8e09-6fdb745dedd4");
        public static readonly Guid RenumberingPositionsTooltipId = new Guid("4c06b5c6-9554-4811-a237-17fec3a33942");
        #endregion Static and state properties


        /// <summary>
        /// Every id declared above has to be yielded here, or the text host will not learn of it.
        /// The order matches the declarations, and each id appears once.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The getter is an iterator, so nothing is built up front. Each enumeration starts
            // again at the first yield and produces the same 32 ids in the same order.
            get
            {
                // The first six yields are the three settings pairs, each label immediately
                // followed by its tooltip.
                yield return SettingNorthId;
                yield return SettingNorthTooltipId;
                yield return SettingActualScaleId;
                yield return SettingActualScaleTooltipId;
                yield return SetUnitsId;
                yield return SetUnitsTooltipId;
                // Group captions are yielded in the same stream as command texts, so the host sees
                // no difference between a caption id and a label id.
                yield return TransformationsId;
                yield return MoveSchemaId;
                yield return MoveSchemaTooltipId;
                yield return ScaleSchemaId;
                yield return ScaleSchemaTooltipId;
                yield return RotateSchemaId;
                yield return RotateSchemaTooltipId;
                yield return AutomationId;
                yield return RemoveUnnecessaryRibsId;
                yield return RemoveUnnecessaryTooltipRibsId;
                yield return NumberRibsId;
                yield return NumberObjectsTooltipId;
                yield return ReplaceEquipmentId;
                yield return ReplaceEquipmentTooltipId;
                yield return SetProjectionTypeId;
                yield return SetProjectionTypeTooltipId;
                // EditSchemaScaleId is yielded on its own between the automation pairs and the
                // analysis caption, matching its lone declaration.
                yield return EditSchemaScaleId;
                yield return AnalysisId;
                yield return MeasureDistanceId;
                yield return MeasureDistanceTooltipId;
                yield return IntegrateNodeOnRibsId;
                yield return IntegrateNodeOnRibsTooltipId;
                yield return CompareSchemesId;
                yield return CompareSchemesTooltipId;
                yield return RenumberingPositionsId;
                // This is the last of the 32 yields, and there is one for each declared field.
                yield return RenumberingPositionsTooltipId;
            }
        }

        /// <summary>
        /// Any language other than English gets the Russian text. An id this module does not know
        /// returns an empty string rather than throwing.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // This is the only language check, so adding a third language means rewriting each
            // branch below rather than adding to it.
            bool isEnglishLanguage = languageId == EnglishUILanguage.IdValue;
            // The condition is negated, so the Russian text comes first in each ternary. For
            // example, Text(SettingNorthId, EnglishUILanguage.IdValue) returns "Set North", while
            // the same id with any other language id returns the Russian label.
            if (textId == SettingNorthId) return !isEnglishLanguage ? "Направление на север" : "Set North";
            // Tooltips are full sentences, while labels are short button captions. Changing the
            // wording here is harmless as long as the id stays the same.
            if (textId == SettingNorthTooltipId) return !isEnglishLanguage ? "Задать направление на север на схеме, после чего при добавлении сегментов выработок будет отображаться соответствующее направление по азимуту." : "Sets the north direction on the shema, so new airways can be added taking into account the azimuth angle.";
            if (textId == SettingActualScaleId) return !isEnglishLanguage ? "Реальный масштаб" : "Set Actual Scale";
            if (textId == SettingActualScaleTooltipId) return !isEnglishLanguage ? "Задать соответствие между физическим масштабом и масштабом на схеме. После установления подобного соответствия длины выработок можно станет вычислять по их геометрическим размерам на схеме." : "Binds the schema scale to the actual scale, so the real length of the airways can be auto-calculated.";
            // A lookup costs up to one Guid comparison per branch. For example, Text(SetUnitsId,
            // English) fails the first four checks and returns "Set Units" at the fifth.
            if (textId == SetUnitsId) return !isEnglishLanguage ? "Единицы измерения" : "Set Units";
            if (textId == SetUnitsTooltipId) return !isEnglishLanguage ? "Задать единицы измерения у физических величин, а также указывать их форматирование." : "Sets the currently used units of measurement as well as their formatting.";
            // This is the caption text for the transformations group, whose three commands are
            // handled in the branches just below.
            if (textId == TransformationsId) return !isEnglishLanguage ? "Преобразования координат" : "Transformations";
            if (textId == MoveSchemaId) return !isEnglishLanguage ? "Перемещение" : "Move Schema";
            // The Russian and English tooltips are written separately rather than as word-for-word
            // translations, so an edit to one language does not carry over to the other.
            if (textId == MoveSchemaTooltipId) return !isEnglishLanguage ? "Переместить объекты по схеме. Параметры перемещения указываются в экранных координатах." : "Moves the whole schema by the specified distance in pixels.";
            if (textId == ScaleSchemaId) return !isEnglishLanguage ? "Масштабирование" : "Scale Schema";
            if (textId == ScaleSchemaTooltipId) return !isEnglishLanguage ? "Масштабировать координаты объектов схемы. Масштабирование идет относительно центра области, в которой находятся масштабируемые объекты." : "Scales the whole schema by the specified factor.";
            // The rotate label is matched here, but its tooltip branch comes after the two
            // node-on-ribs branches rather than straight after this one.
            if (textId == RotateSchemaId) return !isEnglishLanguage ? "Поворот" : "Rotate Schema";
            // The ids are checked one by one and the first match returns, so the order of the
            // branches does not matter as long as each id is tested once.
            if (textId == IntegrateNodeOnRibsId) return !isEnglishLanguage ? "Соединить узлы и выработки" : "Merge nodes and ribs";
            // This tooltip goes with IntegrateNodeOnRibsId, which is matched in the branch just
            // above.
            if (textId == IntegrateNodeOnRibsTooltipId) return !isEnglishLanguage ? "Данная функция находит конечные необъединенные узлы, лежащие на линии выработкок в одном слое, и соединяет их. Имеется возможность соединить пересекающиеся выработки. Команда является отменяемой." : "This function finds the final unconnected nodes lying on the line of ribs in one layer, and connects them. It is possible to connect intersecting ribs. The command is canceled.";
            if (textId == RotateSchemaTooltipId) return !isEnglishLanguage ? "Повернуть указанные объекты на заданный угол. Вращение происходит относительно центра области, в которой находятся поворачиваемые объекты." : "Rotates the whole schema around its center by the specified angle";
            // Every group caption resolves here or in the two caption branches above, like any
            // other text.
            if (textId == AutomationId) return !isEnglishLanguage ? "Автоматизация" : "Automation";
            if (textId == RemoveUnnecessaryRibsId) return !isEnglishLanguage ? "Удаление избыточных узлов" : "Optimize Airways";
            if (textId == RemoveUnnecessaryTooltipRibsId) return !isEnglishLanguage ? "Уменьшить общее число выработок, сохраняя общую геометрию сети, что может существенно ускорить работу вычислительных алгоритмов. Оптимизация сети является отменяемой командой." : "Removes redundant airways from the schema so that the schema geometry is preserved.  Reducing the total number of airways can help to speed the calculation algorithms.";
            // The branch for NumberObjectsTooltipId comes right after this one, keeping the label
            // and tooltip adjacent even though their names differ.
            if (textId == NumberRibsId) return !isEnglishLanguage ? "Задать номера" : "Set Numbers";
            if (textId == NumberObjectsTooltipId) return !isEnglishLanguage ? "Автоматически задать уникальные номера у объектов схемы. Позже это позволяет легко ссылаться на объект, просто указывая его номер и используя его в качестве критерия поиска." : "Gives each object a unique number that can be lately used for reference.";
            if (textId == ReplaceEquipmentId) return !isEnglishLanguage ? "Заменить объекты на выработках" : "Replace Equipment";
            if (textId == ReplaceEquipmentTooltipId) return !isEnglishLanguage ? "Изменить тип у определенных объектов на выработках. К примеру, это бывает полезно, если требуется массово заменить один тип вентиляционной перемычки другим." : "Changes all the installed equipment of the selected type to another type not changing the locations. This can be helpful, for instance, if there is a need for a simple way to replace one type of regulators with another.";
            if (textId == SetProjectionTypeId) return !isEnglishLanguage ? "Тип проекции" : "Set Projection";
            if (textId == SetProjectionTypeTooltipId) return !isEnglishLanguage ? "Задать тип текущей проекции путем указания угла наклона горизонтальной плоскости по отношению к наблюдателю." : "Selects the type of the current projection by specifying the overhead angle.";
            // EditSchemaScaleId returns only this short caption, and no tooltip text exists for
            // it.
            if (textId == EditSchemaScaleId) return !isEnglishLanguage ? "Задать вручную" : "Set Manually";
            // The analysis caption is followed by its three pairs: measure distance, compare
            // schemes and renumbering positions.
            if (textId == AnalysisId) return !isEnglishLanguage ? "Анализ" : "Analysis";
            if (textId == MeasureDistanceId) return !isEnglishLanguage ? "Измерить расстояние" : "Measure Distance";
            if (textId == MeasureDistanceTooltipId) return !isEnglishLanguage ? "Измерить расстояние на схеме, выделив последовательность выработок." : "Measure a distance on the schema by selecting a sequance of airways.";
            // Both the label and the tooltip for scheme comparison are resolved by this pair of
            // branches.
            if (textId == CompareSchemesId) return !isEnglishLanguage ? "Сравнение схем" : "Compare of schemes";
            if (textId == CompareSchemesTooltipId) return !isEnglishLanguage ? "Сравнение схем ведется по свойствам выработок и вентобъектам." : "Comparison of schemes is conducted out by the properties of ribs and ventilation objects.";
            if (textId == RenumberingPositionsId) return !isEnglishLanguage ? "Перенумерация позиций" : "Renumbering positions";
            // This is the final branch. An id from another module, or one that is declared but has
            // no branch, falls through to the empty-string return below.
            if (textId == RenumberingPositionsTooltipId) return !isEnglishLanguage ? "При наличии позиций с двумя одинаковыми значениями будет происходить перенумерация, которая изменяет номер второй одинаковой и всех последующих позиций." : "If there are positions with two identical numbers, renumbering will occur, which changes the number of the second identical and all subsequent positions.";
            // Unknown ids end up here, which keeps the caller from ever receiving null.
            return "";
        }
    }
}
