/*
 * Supplies the English and Russian captions of the shared user interface, each looked up by a
 * fixed Guid. CommonUITextModule declares the Guids, lists them through TextIds and maps a text id
 * plus a language id to a string in Text. RussianUILanguage supplies the language id that Text
 * compares against to pick Russian, along with display names and a list of culture names.
 * TextExtension lets XAML name a text by its Guid string: it parses the string when the markup
 * loads and asks IoC.Language for the text when the value is provided. Nothing here holds mutable
 * shared state, since every field is a static readonly constant or is set once in a constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>Класс определяет набор ключей и значений, описывающий GUI модуля ShellDataMine</summary>
    public class CommonUITextModule : IUITextModule
    {
        /// <summary>
        /// Every Guid here is a lookup key for Text and can also be quoted as a string in XAML
        /// through TextExtension. Changing a value cuts off every reference that still uses the old
        /// one.
        /// </summary>
        public static readonly Guid CancelId = new Guid("687d4e36-8439-42d5-8060-cdb88f4bc5b4");
        /// <summary>
        /// Adding an id takes three edits that the compiler does not link: the field, a yield in
        /// TextIds and a branch in Text. If the branch is missing, Text returns an empty string for
        /// that id. If the yield is missing, the id is not listed as a dependency.
        /// </summary>
        public static readonly Guid CloseId = new Guid("bb9bae36-4c90-4659-b9b5-d07775876de8");
        public static readonly Guid SaveId = new Guid("a39d0f57-0bf9-4ca5-b1cb-abd8dee3ce10");
        public static readonly Guid SaveAndRestartId = new Guid("bc331040-06f6-47ca-85dd-bc589e0523df");

        /// <summary>
        /// The order of declaration carries no meaning. TextIds and Text each use their own order,
        /// and lookups compare Guid values only, so fields can be moved without changing any
        /// result.
        /// </summary>
        public static readonly Guid CommonId = new Guid("6b9b4811-341e-4646-b1c5-5a17d355866c");
        public static readonly Guid VerticalAirwaysId = new Guid("24c7d22b-b9d6-4ff8-83ed-2c3c51a67f40");
        public static readonly Guid WaterPipesId = new Guid("3c383147-da04-4025-9472-500e9442c764");
        public static readonly Guid OpenId = new Guid("32929c80-7891-4c3b-b974-16bbf49a4ceb");
        public static readonly Guid ExportId = new Guid("6b3dd7f0-4492-4422-b9b2-a304e71a2c62");
        public static readonly Guid ImportId = new Guid("05c837ef-d0c6-48b3-bf11-f1e26431fe8d");
        public static readonly Guid PrintId = new Guid("acb2b772-9c93-4afc-87fc-5dad15f942c3");
        public static readonly Guid SelectId = new Guid("69ff9d17-0cc6-4bb8-b40e-076269875121");
        public static readonly Guid ParametersId = new Guid("bf7cb6c0-6cd4-4382-8014-d73bee15991d");
        public static readonly Guid OptionsId = new Guid("e39e6bd2-f1e8-461a-a202-4932fd7bc0c7");
        public static readonly Guid DefaultParametersId = new Guid("40010a66-5ae1-40a4-a399-aabde6a1a8dd");
        public static readonly Guid CalculatedParamsId = new Guid("8843c9d2-6981-47d0-83a6-03fa332280be");
        public static readonly Guid SearchId = new Guid("58c58cd7-0d1e-4016-9052-22bed3a48063");
        public static readonly Guid ComponentsId = new Guid("5f42e5be-7e61-4401-9c4e-d2662abb3c61");
        public static readonly Guid RibItemId = new Guid("8f2be2cb-7732-4620-a956-cfd9abae551f");
        public static readonly Guid RibItemsId = new Guid("48b81160-a268-4d6e-a297-0e47e0559e6a");
        /// <summary>
        /// ProjectionTextId, ObliqueTextId and ParallelTextId, together with ViewFromAboveTextId
        /// and the four compass projections below, are the first comparisons in Text. These ids
        /// therefore return after the fewest checks; ViewFromAboveTextId matches on the very first
        /// test.
        /// </summary>
        public static readonly Guid ProjectionTextId = new Guid("b9724a97-53ae-4dd7-a799-b8473527a0e7");
        public static readonly Guid ObliqueTextId = new Guid("a2463515-2d66-4b9c-ba33-5a1582788c94");
        public static readonly Guid ParallelTextId = new Guid("62b8d8e5-46fc-47b4-b9f7-cd3ffaa1a56a");
        public static readonly Guid ViewFromAboveTextId = new Guid("2060bbe0-fc30-4b78-acd4-083b82386fe1");
        public static readonly Guid NortheastProjectionTextId = new Guid("70e7df5c-b77a-42d2-95af-00bd56436971");
        public static readonly Guid NorthwestProjectionTextId = new Guid("e4f02c3b-5432-405f-bbe8-002664805497");
        public static readonly Guid SouthwestProjectionTextId = new Guid("f5b92a14-6583-4591-a52a-41fcdcfba43a");
        public static readonly Guid SoutheastProjectionTextId = new Guid("fea3fafb-9ada-42c0-86b6-5b20c339542b");

        public static readonly Guid RibItemIndicatorsId = new Guid("c66457ee-7306-42ea-ba8f-b4873399ec6d");
        public static readonly Guid RibId = new Guid("def818f7-d88f-48c9-a52f-6531225e0d2e");
        public static readonly Guid RibsId = new Guid("1f4d596e-bf55-4eb8-a191-79bb879199fb");
        public static readonly Guid RibIndicatorsId = new Guid("9c018f45-7c5f-4a03-83fd-f863c856d7fa");
        public static readonly Guid RibEndNodesId = new Guid("d1bb4306-419c-4a93-87a3-ed23c0da2568");
        public static readonly Guid RibEndNodeIndicatorsId = new Guid("a945cf94-0af8-4744-bd72-acb697444c5d");
        public static readonly Guid NodesId = new Guid("8c7e740f-5535-42cc-9d86-436a9b1b54a4");
        public static readonly Guid DataProviderId = new Guid("8e52d4e5-c264-442a-9e60-e368e620b207");
        public static readonly Guid IndicatorsId = new Guid("e2f48d3d-3110-445f-b019-09a145142526");
        public static readonly Guid VentilationId = new Guid("3c29ce94-d268-46b8-8da6-4b830a808b27");
        public static readonly Guid PipesId = new Guid("162cf04f-00a8-4aa7-abfe-9e94f2dab614");
        public static readonly Guid HeatId = new Guid("7cf66803-4973-4386-b471-c1bb7916a84d");
        /// <summary>
        /// The unit ids map to abbreviations rather than words, suited to following a number. For
        /// example, SecondUnitId gives "s" in English or "с" in Russian, and MillisecondUnitId
        /// gives "ms" or "мс".
        /// </summary>
        public static readonly Guid SecondUnitId = new Guid("7980f4af-d301-4b26-894c-8203e179de64");
        public static readonly Guid MillisecondUnitId = new Guid("3bb7984c-3fa4-4a0d-b87e-3766e750a6c2");
        public static readonly Guid MinuteUnitId = new Guid("f660d4b5-8793-463c-b39c-cf102c289e39");
        public static readonly Guid MillimeterUnitId = new Guid("ef116f02-c6ee-47ce-a2cc-4714156cdcac");
        public static readonly Guid EmergencyPlanId = new Guid("28ce139d-529e-48d9-8eb1-020a11ea70ef");
        public static readonly Guid VentilationInputDataId = new Guid("e5d85a75-1b7b-4ed8-8197-be94279a6627");
        public static readonly Guid VentilationOutputDataId = new Guid("5517f9fb-1ea8-43b6-a4fa-8fef1db1760c");
        public static readonly Guid AccidentOutputDataId = new Guid("92ce23b6-37fa-4866-ae24-bdd45d460036");
        public static readonly Guid SchemaId = new Guid("1834a3f7-2601-4d6e-b5ae-acd28c1225f2");
        public static readonly Guid InputDataId = new Guid("1a17eb13-4a2f-4701-8302-fb7bd10d593b");
        public static readonly Guid OutputDataId = new Guid("fd881bc5-4239-4844-a9cf-03a4b2f11ff8");
        public static readonly Guid DisplayedIndicatorsId = new Guid("6efd3859-aa4e-4127-9ced-9455c5d0a466");
        public static readonly Guid FansId = new Guid("fcf56189-8426-4231-9931-26145dd3a37e");
        /// <summary>
        /// ResponsiblePersonsId is yielded right after FansId but tested near the end of Text. As
        /// long as no other field holds the same Guid, its position in either list does not change
        /// the text it gets.
        /// </summary>
        public static readonly Guid ResponsiblePersonsId = new Guid("4d0a6e2b-9c31-4f7e-8b52-e1a7c3d94f68");
        public static readonly Guid RegulatorsId = new Guid("a2e9bdf2-8ad4-40ba-b1e9-4a1cb528f69d");
        public static readonly Guid SealsId = new Guid("294797ba-9bd3-442a-910e-56ad5b285b19");
        public static readonly Guid AirflowId = new Guid("a6ba1eb1-7080-4774-84a6-3709a36e1cdd");
        public static readonly Guid HeatAndGasSourcesId = new Guid("5d1dd574-9ec7-4708-9ccd-7ced3f3cdc05");
        public static readonly Guid HomeId = new Guid("257acce9-2bdb-442d-8b1c-7f2cfbeab3d5");
        public static readonly Guid ViewId = new Guid("c5bd3288-c3ed-495b-85f2-3131278a97b5");
        public static readonly Guid DisplayId = new Guid("957ef345-ad91-4c22-9806-33aa3b59354b");
        public static readonly Guid TablesId = new Guid("717844ee-2880-43e4-85fd-5886295d97e9");
        /// <summary>
        /// EverythingId, VisibleObjectsOnlyId and SelectedObjectsOnlyId form one set of scope
        /// choices. AllRibsId, VisibleRibsOnlyId and SelectedRibsOnlyId below form a matching set
        /// that Text words in terms of airways, and ScopeId gives the caption for either set.
        /// </summary>
        public static readonly Guid EverythingId = new Guid("cc10aa0c-953e-4d18-96fa-d4cd43fe0e8a");
        public static readonly Guid VisibleObjectsOnlyId = new Guid("ee577725-f903-4fd4-a451-4a6410725a9c");
        public static readonly Guid SelectedObjectsOnlyId = new Guid("b735665d-7757-4bd8-8d20-b968b5091886");
        public static readonly Guid ScopeId = new Guid("98e0214f-5910-42c8-8d91-61a2a18fd5a8");
        public static readonly Guid AllRibsId = new Guid("7924c362-6226-4a39-843d-b575ba7b875e");
        public static readonly Guid VisibleRibsOnlyId = new Guid("c6326eaa-2c95-444e-9b68-6e98a73bcffc");
        public static readonly Guid SelectedRibsOnlyId = new Guid("2e87275e-98e3-4393-b46a-026958561632");
        public static readonly Guid JouleUnitId = new Guid("c5d76e6b-38d2-4a88-94c3-7c50f180d390");
        public static readonly Guid MeterUnitId = new Guid("d8fe08d9-13f3-4f7d-8fe1-97ba7ed10925");
        public static readonly Guid CoalFireProtectionId = new Guid("3bf3a667-d105-4bcb-9cd2-dd892f48e34f");
        public static readonly Guid SensorsId = new Guid("e6725eba-dfaa-484c-8143-7c069d8bbc71");
        public static readonly Guid EmergenciesId = new Guid("bb9bf8d3-dbae-4347-8572-190ba781b997");

        /// <summary>Возвращает идентификаторы текстовых ресурсов, являющихся зависимостями для данного типа</summary>
        public IEnumerable<Guid> TextIds
        {
            // Lists the text ids this module supplies. An id answered by Text but missing here is
            // not reported as a dependency.
            get
            {
                // The getter is an iterator, so nothing runs until the sequence is enumerated, and
                // each enumeration starts again here with nothing cached. Every declared id is
                // yielded exactly once. The order differs from both the declarations and the
                // checks in Text, which does not matter for a set of ids.
                yield return MeterUnitId;

                yield return CancelId;
                yield return CloseId;
                yield return SaveId;
                yield return SaveAndRestartId;
                yield return CommonId;
                yield return OpenId;
                yield return ExportId;
                yield return ImportId;
                yield return PrintId;
                yield return SelectId;
                yield return ParametersId;
                yield return DefaultParametersId;
                yield return CalculatedParamsId;
                yield return SearchId;
                yield return ComponentsId;
                yield return RibItemId;
                yield return RibItemsId;
                yield return RibId;
                yield return RibsId;
                yield return RibEndNodesId;
                yield return RibIndicatorsId;
                yield return RibEndNodeIndicatorsId;
                yield return RibItemIndicatorsId;
                yield return NodesId;
                yield return DataProviderId;
                yield return IndicatorsId;
                yield return HeatId;
                yield return VentilationId;
                yield return SecondUnitId;
                yield return MinuteUnitId;
                yield return OptionsId;
                yield return MillisecondUnitId;
                yield return EmergencyPlanId;
                yield return VentilationInputDataId;
                yield return VentilationOutputDataId;
                yield return AccidentOutputDataId;
                yield return SchemaId;
                yield return InputDataId;
                yield return OutputDataId;
                yield return MillimeterUnitId;
                yield return DisplayedIndicatorsId;
                yield return FansId;
                yield return ResponsiblePersonsId;
                yield return RegulatorsId;
                yield return SealsId;
                yield return AirflowId;
                yield return HeatAndGasSourcesId;
                yield return HomeId;
                yield return ViewId;
                yield return DisplayId;
                yield return TablesId;
                yield return EverythingId;
                yield return VisibleObjectsOnlyId;
                yield return SelectedObjectsOnlyId;
                yield return ScopeId;
                yield return AllRibsId;
                yield return VisibleRibsOnlyId;
                yield return SelectedRibsOnlyId;
                yield return PipesId;
                yield return WaterPipesId;
                yield return JouleUnitId;
                yield return VerticalAirwaysId;
                yield return ProjectionTextId;
                yield return ObliqueTextId;
                yield return ParallelTextId;
                yield return NortheastProjectionTextId;
                yield return NorthwestProjectionTextId;
                yield return SouthwestProjectionTextId;
                yield return SoutheastProjectionTextId;
                yield return ViewFromAboveTextId;
                yield return CoalFireProtectionId;
                yield return SensorsId;
                yield return EmergenciesId;

            }
        }

        /// <summary>Возвращает текст по заранее заданному языку и идентификятору текста <paramref name="textId"/>.</summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the two known languages are handled. Anything else is neither English nor
            // Russian.
            bool eng = languageId == EnglishUILanguage.IdValue; // English language
            // Only eng picks the string in each branch below; rus is used just in the guard. So
            // once the guard passes, a false eng means Russian by elimination. For example, with
            // RussianUILanguage.IdValue, eng is false and rus is true, so SaveId yields
            // "Сохранить".
            bool rus = languageId == RussianUILanguage.IdValue; // Russian language
            // An unknown language gets an empty string for every id, not a fallback to Russian or
            // English.
            if (!eng && !rus) return "";
            // The checks run top to bottom and the first matching id wins, so if two constants
            // share a value, the earlier line decides the text.
            if (textId == ViewFromAboveTextId) return eng ? "View from above" : "Вид сверху";
            // Worked example: Text(CancelId, RussianUILanguage.IdValue) passes the guard, fails
            // the comparisons for ViewFromAboveTextId, the four compass projections,
            // ProjectionTextId, ObliqueTextId, ParallelTextId and MeterUnitId, then returns
            // "Отмена".
            if (textId == SoutheastProjectionTextId) return eng ? "Southeast projection" : "Юго-Восточная проекция";
            if (textId == SouthwestProjectionTextId) return eng ? "Southwest projection" : "Юго-Западная проекция";
            if (textId == NorthwestProjectionTextId) return eng ? "Northwest projection" : "Северо-Западная проекция";
            if (textId == NortheastProjectionTextId) return eng ? "Northeast projection" : "Северо-Восточная проекция";
            if (textId == ProjectionTextId) return eng ? "Projection" : "Проекция";
            if (textId == ObliqueTextId) return eng ? "Oblique" : "Косоугольная";
            if (textId == ParallelTextId) return eng ? "Parallel" : "Прямоугольная";
            if (textId == MeterUnitId) return eng ? "m" : "м";
            if (textId == CancelId) return eng ? "Cancel" : "Отмена";
            if (textId == CloseId) return eng ? "Close" : "Закрыть";
            if (textId == SaveId) return eng ? "Save" : "Сохранить";
            if (textId == SaveAndRestartId) return eng ? "Save and Restart" : "Сохранить и перезапустить";
            if (textId == CommonId) return eng ? "Common" : "Общее";
            if (textId == OpenId) return eng ? "Open" : "Открыть";
            if (textId == ExportId) return eng ? "Export" : "Экспорт";
            if (textId == ImportId) return eng ? "Import" : "Импорт";
            if (textId == PrintId) return eng ? "Print" : "Печать";
            if (textId == SelectId) return eng ? "Select" : "Выбрать";
            if (textId == ParametersId) return eng ? "Parameters" : "Параметры";
            if (textId == DefaultParametersId) return eng ? "Default Parameters" : "Параметры по умолчанию";
            if (textId == CalculatedParamsId) return eng ? "Calculated Parameters" : "Вычисленные параметры";
            if (textId == SearchId) return eng ? "Search" : "Поиск";
            if (textId == ComponentsId) return eng ? "Components" : "Компоненты";
            if (textId == RibItemId) return eng ? "Airway item" : "Объект на выработке";
            if (textId == RibItemsId) return eng ? "Equipment" : "Объекты на выработках";
            // The indicator variants keep their base caption and add a suffix: ": Indicators" in
            // English and " (индикаторы)" in Russian. For example, RibIndicatorsId gives "Airways:
            // Indicators" or "Выработки (индикаторы)".
            if (textId == RibItemIndicatorsId) return eng ? "Equipment: Indicators" : "Объекты на выработках (индикаторы)";
            if (textId == RibId) return eng ? "Airway" : "Выработка";
            if (textId == RibsId) return eng ? "Airways" : "Выработки";
            if (textId == RibIndicatorsId) return eng ? "Airways: Indicators" : "Выработки (индикаторы)";
            if (textId == RibEndNodesId) return eng ? "Airways' End Nodes" : "Конечные вершины";
            if (textId == RibEndNodeIndicatorsId) return eng ? "Airways' End Nodes: Indicators" : "Конечные вершины (индикаторы)";
            if (textId == NodesId) return eng ? "Schema Objects" : "Объекты";
            if (textId == DataProviderId) return eng ? "Data Providers" : "Провайдеры данных";
            if (textId == IndicatorsId) return eng ? "Indicators" : "Индикаторы";
            if (textId == HeatId) return eng ? "Heat" : "Теплофизика";
            if (textId == VentilationId) return eng ? "Ventilation" : "Вентиляция";
            if (textId == SecondUnitId) return eng ? "s" : "с";
            if (textId == OptionsId) return eng ? "Options" : "Настройки";
            if (textId == MinuteUnitId) return eng ? "min" : "мин";
            if (textId == MillisecondUnitId) return eng ? "ms" : "мс";
            if (textId == EmergencyPlanId) return eng ? "Emergency Plan" : "План ликвидации аварий";
            if (textId == VentilationInputDataId) return eng ? "Ventilation Input Data" : "Вентиляция - исходные данные";
            if (textId == VentilationOutputDataId) return eng ? "Ventilation Output Data" : "Вентиляция - модельные данные";
            if (textId == AccidentOutputDataId) return eng ? "Accident Output Data" : "Аварии - модельные данные";
            if (textId == SchemaId) return eng ? "Schema" : "Схема";
            if (textId == InputDataId) return eng ? "Input Data" : "Исходные данные";
            if (textId == OutputDataId) return eng ? "Output Data" : "Модельные данные";
            if (textId == MillimeterUnitId) return eng ? "mm" : "мм";
            if (textId == DisplayedIndicatorsId) return eng ? "Displayed Indicators" : "Отображаемые индикаторы";
            if (textId == FansId) return eng ? "Fans" : "Вентиляторы";
            if (textId == RegulatorsId) return eng ? "Regulators" : "Перемычки с вент. окном";
            if (textId == SealsId) return eng ? "Seals" : "Глухие перемычки";
            if (textId == AirflowId) return eng ? "Airflow" : "Вентиляционные струи";
            if (textId == HeatAndGasSourcesId) return eng ? "Sources of Heat and Gas" : "Тепло- и газовыделение";
            if (textId == HomeId) return eng ? "Home" : "Главная";
            if (textId == ViewId) return eng ? "View" : "Просмотр";
            if (textId == DisplayId) return eng ? "Display" : "Вид";
            if (textId == TablesId) return eng ? "Tables" : "Таблицы";
            if (textId == EverythingId) return eng ? "Everything" : "Вся схема";
            if (textId == VisibleObjectsOnlyId) return eng ? "Visible objects only" : "Видимые объекты";
            if (textId == SelectedObjectsOnlyId) return eng ? "Selected objects only" : "Выделенные объекты";
            // Both texts carry their own trailing colon, so the string can stand as a label before
            // the scope choices without the caller adding punctuation.
            if (textId == ScopeId) return eng ? "Scope:" : "Область:";
            if (textId == AllRibsId) return eng ? "All airways" : "Все выработки";
            if (textId == VisibleRibsOnlyId) return eng ? "Visible airways only" : "Только видимые выработки";
            if (textId == SelectedRibsOnlyId) return eng ? "Selected airways only" : "Только выделенные выработки";
            if (textId == PipesId) return eng ? "Pipes" : "Трубы";
            if (textId == WaterPipesId) return eng ? "Water Pipes" : "Водопровод";
            if (textId == JouleUnitId) return eng ? "КJ" : "КДж";
            if (textId == VerticalAirwaysId) return eng ? "Vertical Airways" : "Вертикальные выработки";
            if (textId == CoalFireProtectionId) return eng ? "Fire protection" : "Противопожарная защита";
            if (textId == SensorsId) return eng ? "Sensors" : "Датчики";
            if (textId == ResponsiblePersonsId) return eng ? "Responsible Persons" : "Ответственные лица";
            // EmergenciesId is tested last, so its lookup fails 73 comparisons before matching. An
            // id that matches nothing fails all 74 before reaching the empty string below.
            if (textId == EmergenciesId) return eng ? "Emergencies" : "Аварии";
            // An id not matched above also yields an empty string, so callers cannot tell an
            // unknown id from an unknown language.
            return "";
        }
    }

    /// <summary>Класс определяет русский язык пользовательского интерфейса</summary>
    public class RussianUILanguage : IUILanguage
    {
        /// <summary>
        /// This constant is the value Text compares against to select the Russian strings, so it
        /// must stay stable.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ebbb866f-691d-4c71-b63c-3a846715d555");

        /// <summary>
        /// Returns the shared static value, so every instance reports the same Id. Text's
        /// comparison therefore selects Russian for the Id of any RussianUILanguage instance.
        /// </summary>
        public Guid Id { get { return IdValue; } }

        /// <summary>
        /// The display names are fixed strings that do not depend on the current UI language. The
        /// native name stays in Cyrillic and the English name stays in Latin letters.
        /// </summary>
        public string NativeDisplayName { get { return "Русский"; } }

        public string EnglishDisplayName { get { return "Russian"; } }

        /// <summary>
        /// These UI culture names are offered as cultures for which Russian may be preferred. The
        /// list includes Latin-script and non-Russian-language cultures of the listed countries,
        /// not only ru-RU.
        /// </summary>
        public IEnumerable<string> PreferredUICUltures
        {
            // Like TextIds, this getter is an iterator. It yields the same 15 culture names in the
            // same order each time it is enumerated, and nothing is cached between enumerations.
            get
            {
                yield return "hy-AM"; // Армения
                yield return "tg-Cyrl-TJ"; // Таджикистан
                yield return "uz-Cyrl-UZ"; // Узбекистан
                // Uzbekistan appears twice because the Cyrillic and Latin script variants are
                // distinct culture names. Each variant has to be listed separately to be covered.
                yield return "uz-Latn-UZ"; // Узбекистан
                yield return "et-EE"; // Эстония
                yield return "kk-KZ"; // Казахстан
                yield return "ky-KG"; // Киргистан
                yield return "lv-LV"; // Латвия
                yield return "lt-LT"; // Литва
                // Russia is listed under four culture names with the same RU region tag, one each
                // for the ru, tt, ba and sah languages.
                yield return "ru-RU"; // Россия
                yield return "tt-RU"; // Россия
                yield return "ba-RU"; // Россия
                yield return "sah-RU"; // Россия
                yield return "tk-TM"; // Туркмения
                yield return "uk-UA"; // Украина
            }
        }

        /// <summary>
        /// Russian is never declared the default language by this class.
        /// </summary>
        public bool IsDefault { get { return false; } }
    }

    /// <summary>
    /// Markup extension used in XAML to place a localized text by its Guid string.
    /// </summary>
    public class TextExtension : MarkupExtension
    {
        /// <summary>
        /// Set once by the constructor and read only by ProvideValue; nothing else in the class
        /// changes it.
        /// </summary>
        private Guid _textId;

        /// <summary>
        /// Takes a string because XAML passes the positional argument as text. Any format
        /// Guid.Parse accepts will work, such as the hyphenated form used by the constants in
        /// CommonUITextModule. A null argument throws ArgumentNullException instead of
        /// FormatException.
        /// </summary>
        public TextExtension(string textId)
        {
            // The string is parsed when the XAML is loaded. A malformed Guid throws
            // FormatException there and fails the whole markup load.
            _textId = Guid.Parse(textId);
        }

        /// <summary>
        /// The serviceProvider argument is not used, so the target object and property play no part
        /// in the result. No language is passed here either: IoC.Language.Text takes only the id,
        /// so which language applies is up to that object.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no language registered yet, the markup gets an empty string rather than an
            // exception.
            if (IoC.Language == null)
                return "";
            // The text is resolved once, when the markup is loaded. The result is a plain string,
            // so it does not change if the language is switched afterwards.
            return IoC.Language.Text(_textId);
        }
    }
}
