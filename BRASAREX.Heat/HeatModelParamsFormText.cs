/*
 * Supplies the English and Russian captions, headers, labels and tooltips of a heat model settings
 * form. Each text has a static readonly Guid key. TextIds lists all 57 keys, and Text resolves a
 * key plus a language key to a string through a chain of equality tests. Text returns an empty
 * string when no key matches. Nothing is cached or changed after type initialisation, so both
 * members can be called in any order and any number of times. A new text needs three things kept
 * in step: a field, a yield in TextIds and a branch in Text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interface texts for the heat model settings form, keyed by fixed identifiers. Text returns
    /// the English string only when the language is English and the Russian string otherwise.
    /// </summary>
    internal class HeatModelParamsFormText : IUITextModule
    {
        /// <summary>
        /// These identifiers are the keys callers pass to Text. Changing a value here breaks any
        /// lookup that stores or compares the old value, so new texts need new identifiers.
        /// </summary>
        public static readonly Guid ModelNameId = new Guid("c01da075-3fbb-4559-a885-6da3b61bfd32");

        /// <summary>
        /// Key for the "Time Parameters" group header. Each Guid literal is parsed when the type is
        /// initialised. A malformed string throws FormatException at that point, and callers then
        /// see it as a TypeInitializationException on first use of any member of the class.
        /// </summary>
        public static readonly Guid TimeParametersId = new Guid("c6416334-16f7-47a2-bc48-6ad865bad572");

        /// <summary>
        /// Key for the "End time:" label. EndTime2Id returns the same English text but a different
        /// Russian wording.
        /// </summary>
        public static readonly Guid EndTimeId = new Guid("f221d8f8-03be-415d-a3b6-6f7858620316");

        public static readonly Guid TimeIncrementId = new Guid("1c8bd62b-2ae0-439a-9a9d-aa17efc5c85c");

        /// <summary>
        /// Key for the short checkbox label of step coercion. The long explanation is a separate
        /// key, CoerceIncrementTooltipId, so the label and the tooltip can be fetched
        /// independently.
        /// </summary>
        public static readonly Guid CoerceIncrementId = new Guid("b449164a-6074-4601-b1fe-e389dbe63540");

        public static readonly Guid CoerceIncrementTooltipId = new Guid("6ea36aa9-d822-4f06-8e2a-fe08455110b4");

        /// <summary>
        /// Key for the "Initialization" group header. The keys declared after it return "From end
        /// nodes", "From model" and "Start from:".
        /// </summary>
        public static readonly Guid InitializationId = new Guid("60a297fb-761d-4ada-8e68-6716d296adc8");

        public static readonly Guid AirTemperatureId = new Guid("6fec0542-317d-4a90-9cc3-396e6beb5dfe");

        /// <summary>
        /// The Russian texts for this key and FromModelId use the abbreviation "T" for temperature,
        /// while the English ones spell out only the source.
        /// </summary>
        public static readonly Guid FromEndNodesId = new Guid("0665f9b1-9dc7-42b7-8bd9-455adaa5d056");

        public static readonly Guid FromModelId = new Guid("9a96f969-3a36-447b-a802-07833a938908");

        /// <summary>
        /// Text maps this key to "Start from:" in English and "Продолжить от:" in Russian.
        /// </summary>
        public static readonly Guid PreviousModelId = new Guid("1fc29034-55e9-40f7-9618-f5cbe88588ef");

        /// <summary>
        /// Key for the "Saving Results" header. SaveEveryId, DuringLastId and SaveToFileId are the
        /// colon-terminated labels returned next to it.
        /// </summary>
        public static readonly Guid SavingParametersId = new Guid("7a456078-7d45-4376-8ef0-471045d04a9a");

        public static readonly Guid SaveEveryId = new Guid("0e58e39d-775b-4926-8edb-21ec0080a563");

        public static readonly Guid DuringLastId = new Guid("6e9de6bf-d379-4ace-8c05-b77fea23bf90");

        public static readonly Guid SaveToFileId = new Guid("fb13c3bb-da0a-43fd-b7b3-cd904bd20dbb");

        /// <summary>
        /// Key for the "Factors" header. The airflow, temperature, humidity and gas keys that
        /// follow carry the option texts.
        /// </summary>
        public static readonly Guid FactorsId = new Guid("80de3bdb-de93-4e3f-95a8-13bd150d0574");

        public static readonly Guid AirflowId = new Guid("2b0f96f5-08c4-4fa5-a67b-d3d9ffd3897f");

        /// <summary>
        /// This key and CalculateAirflowQuantitiesId return two alternative phrasings of the
        /// airflow source: measured or calculated air quantities.
        /// </summary>
        public static readonly Guid UseMeasuredAirflowQuantitiesId = new Guid("eaee7897-7b1f-4230-8dde-4eedbb44b4c3");

        public static readonly Guid CalculateAirflowQuantitiesId = new Guid("8d17d379-196d-4ed7-b708-c76865c22380");

        public static readonly Guid UseNaturalVentilationPressuresId = new Guid("cf27e2d9-3e53-4050-a3f8-bf16132d15f0");

        public static readonly Guid AirPersistenceId = new Guid("105bc506-cfcd-4c3a-b75d-ab93f989c7b9");

        public static readonly Guid UseDataInterpolationId = new Guid("ebec4fd4-d612-402e-99f4-1440d94f1783");

        /// <summary>
        /// The header form, without a colon, of the air temperature text. AirTemperatureId is the
        /// colon-terminated field label with the same words.
        /// </summary>
        public static readonly Guid AirTemperatureHeaderId = new Guid("1d28cdc0-f635-427f-aea8-2c17bd6abb45");

        public static readonly Guid SaveAirTemperatureId = new Guid("10152f6b-3a3d-4d0a-8fc4-82a5a6bd5e58");

        public static readonly Guid UseHeatSourcesId = new Guid("7e7d64f5-4081-495c-95a0-d2b3987357ac");

        public static readonly Guid UseAirAutocompressionId = new Guid("03ec5c2a-3c47-4ff9-a8f8-df1d628be997");

        public static readonly Guid UseHeatFromRockStrataId = new Guid("1110cf1f-f2ae-4d9f-877d-329163a0d783");

        /// <summary>
        /// Key for the "Air Humidity" header. AirHumidity2Id is the matching field label, and its
        /// text reads "Relative humidity:".
        /// </summary>
        public static readonly Guid AirHumidityId = new Guid("c55e6f14-c17d-4b78-90e6-a5d88a6003c0");

        public static readonly Guid SaveAirHumidityId = new Guid("ce150bd2-62fb-4389-9721-651f90ca4214");

        public static readonly Guid UseLocalHumiditySourcesId = new Guid("77d3aa5d-1b92-43a8-8b67-8dd5ddd2c412");

        public static readonly Guid GasConcentrationId = new Guid("dd6dfe4b-984d-47f9-8ef4-cf9307b8fba0");

        public static readonly Guid UseGasSourcesId = new Guid("37eca0f7-9973-4831-9584-5e52e20fb906");

        /// <summary>
        /// Text maps this key to "Use visible airways only".
        /// </summary>
        public static readonly Guid UseVisibleRibsOnlyId = new Guid("a9a9ce6a-282f-4ffa-9579-2c89f372f600");

        public static readonly Guid AtmosphereId = new Guid("20adb129-cfa2-44b5-913d-e57525165805");

        /// <summary>
        /// Key for the "Parameters:" label. The three keys after it return the choices "Do not
        /// change", "Change during a year" and "Change during a day".
        /// </summary>
        public static readonly Guid ParametersId = new Guid("bfa43ba6-89a1-46c5-b4a2-091f27fec9d8");

        public static readonly Guid DoNotChangeId = new Guid("fa80f9ea-abec-4f36-8f61-b8e82eb88bac");

        public static readonly Guid ChangeDuringYearId = new Guid("64c4fbd3-1a60-4470-813a-c4b0752f4874");

        public static readonly Guid ChangeDuringDayId = new Guid("0cae0789-c325-4061-96c9-52c4609e97b0");

        public static readonly Guid AirHumidity2Id = new Guid("ae438839-edd7-4359-bdf6-0538fb91afc9");

        public static readonly Guid GasConcentration2Id = new Guid("57819bea-aa7c-423a-835b-1c7acd63c616");

        /// <summary>
        /// This key and the next two are short table column headers: "Time", "Air T" and "RH".
        /// </summary>
        public static readonly Guid TimeHeaderId = new Guid("7a225fc6-deab-446a-aa9e-3350a9f2dc42");

        public static readonly Guid AirTHeaderId = new Guid("4904c6bc-66a4-430e-92ea-1c1a7a6ed77b");

        public static readonly Guid AirRHHeaderId = new Guid("fdc30234-26ac-4a03-9071-1b66b0de84d8");

        public static readonly Guid StartFromId = new Guid("7a95118a-4db8-44ed-bd11-10ad36fb4144");

        /// <summary>
        /// Key for the "Sources" header. NoSourcesWarningId holds the long notice returned for the
        /// case when no schedule is set.
        /// </summary>
        public static readonly Guid SourcesId = new Guid("80e77c1d-b0cf-4840-9f95-ecf276e48cd1");

        public static readonly Guid NoSourcesWarningId = new Guid("9c811f4d-c5ec-42aa-8b88-73fbe6dfb966");

        public static readonly Guid SourceId = new Guid("fb4984cc-7788-490a-ba76-63a60b986626");

        public static readonly Guid DeleteSourceScheduleId = new Guid("9cc5185e-09d4-4b45-a03b-1a674ceacfd6");

        public static readonly Guid StartTimeId = new Guid("83577e11-1ec0-4230-b800-3db9cce94f03");

        public static readonly Guid EndTime2Id = new Guid("46587cb7-a05c-452f-8947-aa20e60b75e5");

        public static readonly Guid StartTimeHeaderId = new Guid("ad4fe4a9-fb71-436b-a06f-8ec08fcee12f");

        /// <summary>
        /// Key for the "Fan Pressure" column header. The next two keys return the fan selection and
        /// fan-mode deletion texts.
        /// </summary>
        public static readonly Guid FanPressureHeaderId = new Guid("5f3ca1f4-e66d-4fd0-882f-858a26d46118");
        
        public static readonly Guid SelectFanId = new Guid("25e17c4b-11bf-451c-b287-1a80e7fa0961");

        public static readonly Guid DeleteFanModeId = new Guid("c8326971-af48-479a-900e-ca1f247ebc30");

        /// <summary>
        /// Key for the "Min non-zero Q:" label.
        /// </summary>
        public static readonly Guid MinQId = new Guid("cf766f96-fc67-473a-9576-0e31644d8501");

        /// <summary>
        /// This key and MaxSavedPartCountId return the checkbox "Limit saved part count" and its
        /// numeric label "Max part count:".
        /// </summary>
        public static readonly Guid LimitSavedPartCountId = new Guid("2cb9148f-6deb-4177-aa50-a3cdd71e2dd5");

        public static readonly Guid MaxSavedPartCountId = new Guid("af12744f-b924-49e8-81e6-bdb90bba8b57");

        #region IUITextModule Members

        /// <summary>
        /// Lists every identifier this module can answer. Each call starts a new enumeration, and a
        /// text whose identifier is left out of this list may never be requested even though Text
        /// handles it.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // As an iterator, this getter produces keys lazily. A consumer that stops once it
            // finds a key never reaches the later yields, and no list is built.
            get
            {
                // MinQId is yielded first although its text branch is near the end of Text; the
                // order of this sequence does not follow the order of the fields or of the
                // branches.
                yield return MinQId;
                // After MinQId, the other 56 keys follow their field declaration order exactly.
                // Comparing this list against the fields is therefore the quickest way to spot a
                // missing or doubled key.
                yield return ModelNameId;
                yield return TimeParametersId;
                yield return EndTimeId;
                yield return TimeIncrementId;
                yield return CoerceIncrementId;
                yield return CoerceIncrementTooltipId;
                yield return InitializationId;
                yield return AirTemperatureId;
                yield return FromEndNodesId;
                yield return FromModelId;
                yield return PreviousModelId;
                yield return SavingParametersId;
                yield return SaveEveryId;
                yield return DuringLastId;
                yield return SaveToFileId;
                yield return FactorsId;
                yield return AirflowId;
                yield return UseMeasuredAirflowQuantitiesId;
                yield return CalculateAirflowQuantitiesId;
                yield return UseNaturalVentilationPressuresId;
                yield return AirPersistenceId;
                yield return UseDataInterpolationId;
                yield return AirTemperatureHeaderId;
                yield return SaveAirTemperatureId;
                yield return UseHeatSourcesId;
                yield return UseAirAutocompressionId;
                yield return UseHeatFromRockStrataId;
                yield return AirHumidityId;
                yield return SaveAirHumidityId;
                yield return UseLocalHumiditySourcesId;
                yield return GasConcentrationId;
                yield return UseGasSourcesId;
                yield return UseVisibleRibsOnlyId;
                yield return AtmosphereId;
                yield return ParametersId;
                yield return DoNotChangeId;
                yield return ChangeDuringYearId;
                yield return ChangeDuringDayId;
                yield return AirHumidity2Id;
                yield return GasConcentration2Id;
                yield return TimeHeaderId;
                yield return AirTHeaderId;
                yield return AirRHHeaderId;
                yield return StartFromId;
                yield return SourcesId;
                yield return NoSourcesWarningId;
                yield return SourceId;
                yield return DeleteSourceScheduleId;
                yield return StartTimeId;
                yield return EndTime2Id;
                yield return StartTimeHeaderId;
                yield return FanPressureHeaderId;
                yield return SelectFanId;
                yield return DeleteFanModeId;
                // The last two yields skip MinQId because it was already returned first. All 57
                // declared keys therefore appear exactly once.
                yield return LimitSavedPartCountId;
                yield return MaxSavedPartCountId;
            }
        }

        /// <summary>
        /// Looks the text up by comparing the identifier against each field in turn. The first
        /// matching branch wins, so two fields sharing one identifier would make the later branch
        /// unreachable.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text, so a third language would
            // silently show Russian until this test and every branch below are extended.
            bool english = (languageId == EnglishUILanguage.IdValue);
            
            // The comparison uses Guid value equality, so a key matches whether the caller holds
            // the static field or a separately constructed Guid with the same value. For example,
            // Text(ModelNameId, EnglishUILanguage.IdValue) sets english to true and returns "Model
            // Name". Any other language key returns "Название модели".
            if (textId == ModelNameId)
            {
                return english ? "Model Name" : "Название модели";
            }
            if (textId == TimeParametersId)
            {
                return english ? "Time Parameters" : "Временные параметры";
            }
            if (textId == EndTimeId)
            {
                return english ? "End time:" : "Конечное время:";
            }
            if (textId == TimeIncrementId)
            {
                return english ? "Time increment:" : "Шаг по времени:";
            }
            if (textId == CoerceIncrementId)
            {
                return english ? "Coerce increment:" : "Корректировка шага:";
            }
            // Long tooltip for the coercion option. The two languages are not word-for-word
            // translations: the Russian text also says that without coercion the step always
            // equals the entered value and the computation takes less time.
            if (textId == CoerceIncrementTooltipId)
            {
                // The whole tooltip is one string literal with no newline characters. Any line
                // breaking is therefore left to the control that displays it.
                return english ? 
                    "If the coercion of the time increment is turned on, then the really used increment might be reduced so that during that time period the air could not travel the whole length of any airway. However, the selected time increment can be very small if there are short airways with great airflow quantities. Thus, if the schema is large then it is better to leave this option off and to check the correctness of the results manually." :
                    "В случае включения данной опции независимо от введенного значения шаг модельного времени выбирается так, чтобы в каждой выработке воздух за один шаг не мог пройти расстояние большее, чем длина выработки. Однако это бывает неудобно на сетях, где есть большие расходы на коротких выработках. В этом случае допустимый шаг модельного времени получается слишком малым, однако при отключении данной проверки шаг по времени всегда станет равным введенному значению, что может не сильно исказить результаты моделирования и серьезно уменьшить время расчета.";
            }
            if (textId == InitializationId)
            {
                return english ? "Initialization" : "Инициализация";
            }
            if (textId == AirTemperatureId)
            {
                return english ? "Air temperature:" : "Температура воздуха:";
            }
            // The English and Russian texts differ in form: the Russian one says "By T in nodes"
            // rather than "From end nodes".
            if (textId == FromEndNodesId)
            {
                return english ? "From end nodes" : "По T в узлах";
            }
            if (textId == FromModelId)
            {
                return english ? "From model" : "По T в модели";
            }
            // PreviousModelId and StartFromId both produce "Start from:" in English but differ in
            // Russian, so they cannot be merged into one identifier without changing the Russian
            // form.
            if (textId == PreviousModelId)
            {
                return english ? "Start from:" : "Продолжить от:";
            }
            // The key name says parameters, but the returned texts are "Saving Results" and
            // "Сохранение результатов".
            if (textId == SavingParametersId)
            {
                return english ? "Saving Results" : "Сохранение результатов";
            }
            if (textId == SaveEveryId)
            {
                return english ? "Save every:" : "Сохранять каждые:";
            }
            if (textId == DuringLastId)
            {
                return english ? "During last:" : "В течение последних:";
            }
            if (textId == SaveToFileId)
            {
                return english ? "Save to the file:" : "Сохранять в файл:";
            }
            if (textId == FactorsId)
            {
                return english ? "Factors" : "Факторы";
            }
            // The English header is the single word "Airflow", while the Russian one reads "air
            // flow rates".
            if (textId == AirflowId)
            {
                return english ? "Airflow" : "Расходы воздуха";
            }
            if (textId == UseMeasuredAirflowQuantitiesId)
            {
                return english ? "Use measured air quantities" : "Использовать фактические расходы";
            }
            if (textId == CalculateAirflowQuantitiesId)
            {
                return english ? "Calculate air quantities" : "Вычислять расходы воздуха";
            }
            if (textId == UseNaturalVentilationPressuresId)
            {
                return english ? "Use natural ventilation pressures" : "Учитывать естественную тягу";
            }
            // The English text is a sentence, "The air is persistent", while the Russian one is
            // the noun for air inertia.
            if (textId == AirPersistenceId)
            {
                return english ? "The air is persistent" : "Инерционность воздуха";
            }
            if (textId == UseDataInterpolationId)
            {
                return english ? "Smooth results by interpolation" : "Интерполяция данных на участках";
            }
            if (textId == AirTemperatureHeaderId)
            {
                return english ? "Air Temperature" : "Температура воздуха";
            }
            if (textId == SaveAirTemperatureId)
            {
                return english ? "Save air temperature" : "Сохранять температуру воздуха";
            }
            // For this key and the other "Use ..." options, the English text starts with "Use",
            // but the Russian text names only the factor, such as the heat sources.
            if (textId == UseHeatSourcesId)
            {
                return english ? "Use local heat sources" : "Источники тепловыделения";
            }
            if (textId == UseAirAutocompressionId)
            {
                return english ? "Use air autocompression" : "Гидростатическое сжатие воздуха";
            }
            if (textId == UseHeatFromRockStrataId)
            {
                return english ? "Use heat from rock strata" : "Теплообмен со стенками выработок";
            }
            if (textId == AirHumidityId)
            {
                return english ? "Air Humidity" : "Влажность воздуха";
            }
            if (textId == SaveAirHumidityId)
            {
                return english ? "Save air humidity" : "Сохранять влажность воздуха";
            }
            if (textId == UseLocalHumiditySourcesId)
            {
                return english ? "Use local humidity sources" : "Источники влаговыделения";
            }
            // Header form, without a colon. GasConcentration2Id returns the same Russian words
            // followed by a colon.
            if (textId == GasConcentrationId)
            {
                return english ? "Gas Cocentration" : "Концентрация газа";
            }
            if (textId == UseGasSourcesId)
            {
                return english ? "Use local gas sources" : "Источники газовыделения";
            }
            if (textId == UseVisibleRibsOnlyId)
            {
                return english ? "Use visible airways only" : "Только видимые выработки";
            }
            if (textId == AtmosphereId)
            {
                return english ? "Atmosphere" : "Атмосфера";
            }
            if (textId == ParametersId)
            {
                return english ? "Parameters:" : "Параметры:";
            }
            if (textId == DoNotChangeId)
            {
                return english ? "Do not change" : "Не меняются";
            }
            if (textId == ChangeDuringYearId)
            {
                return english ? "Change during a year" : "Меняются в течение года";
            }
            if (textId == ChangeDuringDayId)
            {
                return english ? "Change during a day" : "Меняются в течение суток";
            }
            // AirHumidity2Id and GasConcentration2Id are the field labels with a trailing colon,
            // while AirHumidityId and GasConcentrationId are the section headers without one.
            if (textId == AirHumidity2Id)
            {
                return english ? "Relative humidity:" : "Относительная влажность:";
            }
            if (textId == GasConcentration2Id)
            {
                return english ? "Gas concentration:" : "Концентрация газа:";
            }
            // The Russian column header means "Period", not "Time".
            if (textId == TimeHeaderId)
            {
                return english ? "Time" : "Период";
            }
            if (textId == AirTHeaderId)
            {
                return english ? "Air T" : "T воздуха";
            }
            // The English header is the bare abbreviation, while the Russian one adds the word for
            // "air".
            if (textId == AirRHHeaderId)
            {
                return english ? "RH" : "RH воздуха";
            }
            if (textId == StartFromId)
            {
                return english ? "Start from:" : "Начать с:";
            }
            // Key for the "Sources" header, which is a different key from SourceId, whose text is
            // the colon-terminated "Source:" label.
            if (textId == SourcesId)
            {
                return english ? "Sources" : "Источники";
            }
            if (textId == NoSourcesWarningId)
            {
                // The Russian text adds that the sources are used for the whole modelling time.
                // The English one states only that all heat and gas sources on the schema are used
                // when there are no schedules.
                return english ? 
                    "All the schema sources of heat and gas will be used if no schedules are specified." :
                    "Будут использованы все источники тепло- и газовыделения на схеме на протяжении всего времени моделирования, т.к. в модели не задано ни одного расписания источника.";
            }
            if (textId == SourceId)
            {
                return english ? "Source:" : "Источник:";
            }
            // The English text ends with a period and says "this schedule". The Russian text has
            // no period.
            if (textId == DeleteSourceScheduleId)
            {
                return english ? "Delete this schedule." : "Удалить расписание";
            }
            if (textId == StartTimeId)
            {
                return english ? "Start time:" : "Время начала:";
            }
            // A second "End time:" label kept separate from EndTimeId because the Russian wording
            // differs, "Время окончания" instead of "Конечное время".
            if (textId == EndTime2Id)
            {
                return english ? "End time:" : "Время окончания:";
            }
            // Header form of the start time, without a colon. StartTimeId returns the
            // colon-terminated label.
            if (textId == StartTimeHeaderId)
            {
                return english ? "Start Time" : "Время начала";
            }
            if (textId == FanPressureHeaderId)
            {
                return english ? "Fan Pressure" : "Напор вентилятора";
            }
            // The Russian text adds "on the schema" to the fan selection text.
            if (textId == SelectFanId)
            {
                return english ? "Select Fan" : "Выбрать вентилятор на схеме";
            }
            // As with the schedule deletion text, the English ends with a period and the Russian
            // one names the fan work mode in full.
            if (textId == DeleteFanModeId)
            {
                return english ? "Delete this workmode." : "Удалить режим работы вентилятора";
            }
            // MinQId is tested after 54 other comparisons because the branches follow declaration
            // order. A lookup for this key therefore does 55 equality tests, while its key comes
            // first in TextIds.
            if (textId == MinQId)
            {
                return english ? "Min non-zero Q:" : "Мин. ненулевой Q:";
            }
            // The Russian texts for this key and the next use "участков", sections, where the
            // English uses "part".
            if (textId == LimitSavedPartCountId)
            {
                return english ? "Limit saved part count" : "Ограничить число участков";
            }
            // An unknown key reaches this point only after failing all 57 comparisons before
            // falling through to the empty-string return. Lookup cost grows linearly with the
            // number of texts.
            if (textId == MaxSavedPartCountId)
            {
                return english ? "Max part count:" : "Макс. число участков:";
            }
            // An identifier with no branch above yields an empty string rather than null or an
            // exception, so a missing text shows up as a blank label instead of a failure. Every
            // identifier yielded by TextIds has a branch here, and a new one must be added to both
            // places.
            return "";
        }

        #endregion
    }
}
