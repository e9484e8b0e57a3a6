/*
 * Supplies the two-language captions and column headings for the CSV and TXT import and export
 * screens through the IUITextModule contract. Each caption is addressed by one of the static
 * readonly Guids declared below. TextIds hands out the keys the module offers, and Text maps a key
 * plus a language id to a string. The class holds no instance fields, so both members give the
 * same answers from any instance and can be called in any order.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.CadIntegration
{
    #region Страница "Интеграция с cad"

    /// <summary>
    /// Text provider for the CSV and TXT import and export screens. Each text is keyed by a fixed
    /// Guid, and each Guid must appear in both TextIds and Text to be shown.
    /// </summary>
    internal sealed class ExportCsvFormText : IUITextModule
    {
        #region Данные

        /// <summary>
        /// These Guids are the stable keys that callers use to fetch texts, so changing a value
        /// breaks every lookup that uses it.
        /// </summary>
        public static readonly Guid TitleId = new Guid("98169e46-63dd-4ac9-917e-b2b2ec6c3977");
        /// <summary>
        /// TitleId and this id give the two import window headings: "Import From CSV" and "Import
        /// From TXT".
        /// </summary>
        public static readonly Guid VentsimTitleId = new Guid("5fc54929-c442-417f-b84e-c8b74ba5f965");
        public static readonly Guid ImportId = new Guid("47ef7889-fe77-41b4-9733-a9091925439e");
        /// <summary>
        /// EndNodesTitleId and AirwaysTitleId head the node and airway property lists. Their
        /// English texts end with "(layout order):", and the Russian texts end with a matching
        /// phrase.
        /// </summary>
        public static readonly Guid EndNodesTitleId = new Guid("7628f403-a3e4-4e43-b24e-b78434dc3dad");
        public static readonly Guid AirwaysTitleId = new Guid("7ceee88c-1eaf-48a7-804a-8d2a11160859");
        /// <summary>
        /// FilePathId and StagesId give field labels that end with a colon in both languages, while
        /// SelectId gives the bare button word "Select".
        /// </summary>
        public static readonly Guid FilePathId = new Guid("e3ef7c0c-cfa6-4960-a547-8e614e902a4b");
        public static readonly Guid StagesId = new Guid("570a6b88-f683-40e4-af17-604b0e16800b");
        public static readonly Guid SelectId = new Guid("591c71ac-e402-4688-b93f-cb6055cbab07");
        /// <summary>
        /// Heading for the list of columns read from the chosen file: "Columns inside the file".
        /// </summary>
        public static readonly Guid ColumnsInsideFileId = new Guid("60b81e4f-409c-4bc7-803c-854390eae9f2");
        /// <summary>
        /// The NodeIdId text ends with a colon, so it reads as a field label. RibIdId below has no
        /// colon and reads as a column heading.
        /// </summary>
        public static readonly Guid NodeIdId = new Guid("e26e8eeb-5483-41c8-a244-97a62968223e");
        /// <summary>
        /// The three LabelId variants end with a colon. CoordinateXId, CoordinateYId and
        /// CoordinateZId below give the same words without it: "Coordinate X:" against "Coordinate
        /// X".
        /// </summary>
        public static readonly Guid CoordinateXLabelId = new Guid("42942cf9-f8dc-438f-9557-771a850404dd");
        public static readonly Guid CoordinateYLabelId = new Guid("519f91cb-a674-4510-8cbb-d5e85dde42f6");
        public static readonly Guid CoordinateZLabelId = new Guid("f8fb8450-05c5-48f8-a814-abbd2880fe52");
        public static readonly Guid CoordinateXId = new Guid("a742ae26-df2d-4177-ad69-a79b9f7d2bd8");
        public static readonly Guid CoordinateYId = new Guid("e4df2950-de0a-492c-8331-b8795e80f285");
        public static readonly Guid CoordinateZId = new Guid("d9be7ab2-091a-4494-82eb-5aab1e76cd87");
        /// <summary>
        /// AtmosphereConnectionId returns the heading with a hint, "Atmosphere (Yes/No)".
        /// AtmosphereLinkId returns the bare word "Atmosphere". Both are listed in TextIds, so both
        /// keys stay in use.
        /// </summary>
        public static readonly Guid AtmosphereConnectionId = new Guid("4c0b1675-8193-4b17-9f2b-626fa548cb97");
        public static readonly Guid AtmosphereLinkId = new Guid("6fbaabe9-6808-4435-957f-de1a22c25ad9");
        /// <summary>
        /// ValueId returns "Value:", with a trailing colon in both languages.
        /// </summary>
        public static readonly Guid ValueId = new Guid("3aa20a60-85ed-42f7-b01b-f78d62b54741");
        /// <summary>
        /// Guid.Parse with braces and new Guid with a bare string give equal values for the same
        /// digits. The mix of forms does not affect equality checks in Text.
        /// </summary>
        public static readonly Guid FormatId = Guid.Parse("{3CCCC9FC-9D97-4BA5-A2AD-5A88D1093234}");

        //airways
        public static readonly Guid RibIdId = new Guid("22bb7977-baad-449f-959f-496f00b97eb0");
        /// <summary>
        /// RibFromNodeIdId and RibToNodeIdId head the two node columns of an airway, "From node id"
        /// and "To node id".
        /// </summary>
        public static readonly Guid RibFromNodeIdId = new Guid("b4d02065-49dd-4845-85af-0eccd6ee2088");
        public static readonly Guid RibToNodeIdId = new Guid("53c7d925-1141-45d1-be27-d4fa32e958d8");
        public static readonly Guid RibNameId = new Guid("33e9ba29-5bf1-4839-b5bc-4abe5529a70d");
        /// <summary>
        /// DescriptionId and DegreeUnitId are declared in the airway group but are answered near
        /// the end of Text, next to AzimuthId. Where a field is declared has no bearing on how it
        /// is looked up.
        /// </summary>
        public static readonly Guid DescriptionId = new Guid("31ccd52b-cebe-4cb4-9b17-47889d37d469");
        public static readonly Guid DegreeUnitId = new Guid("8f47229e-2ee5-4147-9248-513be9410039");
        public static readonly Guid RibCrossAreaId = new Guid("66263442-2344-4af3-899d-056e3277ea58");
        public static readonly Guid RibLengthId = new Guid("f17f1ec1-c6b5-40d6-8624-591de688cdd2");
        public static readonly Guid RibPerimeterId = new Guid("671d9378-6fbc-45c8-b782-132b56e4d4bf");
        /// <summary>
        /// RibQId returns "Air quantity". AirConsumptionId further down is a separate key with its
        /// own text, "Rib air consumption". The two are not interchangeable.
        /// </summary>
        public static readonly Guid RibQId = new Guid("491baee9-7b15-4ceb-91ff-36e655d44f82");
        /// <summary>
        /// RibResistanceId and ConsiderJumpersResistanceId return identical texts in both
        /// languages, yet each is matched by its own check in Text.
        /// </summary>
        public static readonly Guid RibResistanceId = new Guid("0ab95e9d-130d-464b-97b7-9c2e4770527a");
        public static readonly Guid RibLayerId = new Guid("f8329612-131f-4076-9b58-570edb144a25");
        public static readonly Guid RibTypeId = new Guid("e51a0d43-ae95-4869-9363-d2edf12380d0");
        /// <summary>
        /// UnitsId returns "Units of measurement".
        /// </summary>
        public static readonly Guid UnitsId = new Guid("65a2b4db-440b-435f-a34a-430fbd365107");
        /// <summary>
        /// Like FormatId, this is parsed from a braced upper-case string. The resulting value
        /// compares equal to one built from the same digits in any other string form.
        /// </summary>
        public static readonly Guid JoinId = Guid.Parse("{6775F66E-781C-464A-9BB5-08D96EADF822}");

        //ribs
        public static readonly Guid AzimuthId = new Guid("b8c34ba2-f19a-48b6-b22a-0b004bc4da3b");
        public static readonly Guid ElevationId = new Guid("43402404-735c-4f04-a541-7cc0079e2b08");
        /// <summary>
        /// ObjectGUIDId keeps the word GUID in English, while its Russian text is the ordinary
        /// phrase for an object id.
        /// </summary>
        public static readonly Guid ObjectGUIDId = new Guid("8a4fe335-802f-4c45-a4f7-eb3ba322e138");
        /// <summary>
        /// AirflowFreshId and AirflowUsedId return the incoming and outgoing ventilation airflow
        /// headings.
        /// </summary>
        public static readonly Guid AirflowFreshId = new Guid("c8595a80-a8ec-4ec4-a87e-2b9f6366f886");
        public static readonly Guid AirflowUsedId = new Guid("0a2e6531-3fa7-474e-bb84-1cf78100b92a");
        /// <summary>
        /// CrossAreaId and RibCrossAreaId are distinct keys. The first returns "Rib cross-section"
        /// and the second only "Cross-section".
        /// </summary>
        public static readonly Guid CrossAreaId = new Guid("7ca8319e-53a3-4ce1-a396-a81ed2982404");
        public static readonly Guid AirConsumptionId = new Guid("03520335-482e-47ab-ace8-b133138f5285");
        /// <summary>
        /// DiffLengthId returns "Length difference". In Text it is checked right after RibLengthId.
        /// </summary>
        public static readonly Guid DiffLengthId = new Guid("a7671a8b-e8e7-4082-a4c3-7c89cf08d8b6");

        //идентификаторы позиции
        public static readonly Guid PositionLabelId = new Guid("1e4cd516-4345-4288-9bda-8806ec26a4d6");
        /// <summary>
        /// In English, PositionLabelId and PositionId both return "Position id", but their Russian
        /// texts differ. Merging the two keys would change what the Russian screen shows.
        /// </summary>
        public static readonly Guid PositionId = new Guid("9eb8b085-5cb0-4249-ac24-e11e2e8ea612");

        //идентификатор страницы Свойства позиций
        public static readonly Guid PositionPropertiesId = new Guid("f4f6ea03-86da-4df6-9048-73c72c12ac71");

        //идентификаторы неизменяемых названий заголовков экспортируемых свойств 
        public static readonly Guid PositionNumberId = new Guid("69a4e7c2-6208-441d-8939-7db821880243");
        /// <summary>
        /// The four position heading ids are answered together near the end of Text. For example,
        /// PositionBorderColorId gives "Border color".
        /// </summary>
        public static readonly Guid PositionTypeId = new Guid("070cc724-2daf-40c2-925c-59ef28902035");
        public static readonly Guid PositionNameId = new Guid("caf8bcf0-083c-4148-b9e2-64caf4cef167");
        public static readonly Guid PositionBorderColorId = new Guid("77a30538-e1ff-46fa-8e18-2010602b7214");

        /// <summary>
        /// Regular and Reversed give the display texts for the two variants of a traction source,
        /// non-reversible and reversible.
        /// </summary>
        public static readonly Guid RegularId = new Guid("0c66043c-df89-4182-ad62-10c197b8f5e2");

        /// <summary>
        /// RegularId and ReversedId are the last two checks in Text before the empty-string
        /// fallback.
        /// </summary>
        public static readonly Guid ReversedId = new Guid("bebbc118-9983-4aa1-a2e9-9284766433a2");

        //идентификаторы для координат начала и конца выработок
        public static readonly Guid StartXCoordinateId = new Guid("ba7a8752-d7cc-4565-b68a-62817e2ab8ec");
        public static readonly Guid StartYCoordinateId = new Guid("6c8094d3-4dde-4619-8530-a700da0cbb42");
        public static readonly Guid StartZCoordinateId = new Guid("d9b6a3b3-a5cb-40fb-b822-993729393668");
        public static readonly Guid EndXCoordinateId = new Guid("d48df978-e1e9-4978-b4dd-8f87a5053929");
        public static readonly Guid EndYCoordinateId = new Guid("5986b5b0-1105-45c5-841c-fd0871c601a0");
        public static readonly Guid EndZCoordinateId = new Guid("9d849045-45bc-449b-9441-a424ba31b502");
        /// <summary>
        /// StartCoordinateId and EndCoordinateId head the two coordinate groups, with texts ending
        /// in a colon. The six component ids above each return only a letter.
        /// </summary>
        public static readonly Guid StartCoordinateId = Guid.Parse("{A1060381-4AD1-44EF-AF7A-E07911C4CFCF}");
        public static readonly Guid EndCoordinateId = new Guid("7261530e-3f13-49ff-b96a-f788fbce04d3");

        public static readonly Guid ExportButtonNameId = new Guid("b26bc26c-b656-45d2-8e77-c01be15d7ff7");
        /// <summary>
        /// ExportPropertiesId returns the general export list heading with no object prefix.
        /// EndNodesTitleId, AirwaysTitleId, JumpersTitleId, TractionSourcesTitleId and
        /// PositionPropertiesId each put an object name before the same phrase.
        /// </summary>
        public static readonly Guid ExportPropertiesId = new Guid("d300439e-09db-44ca-956d-7d31459964fd");
        /// <summary>
        /// ExportToCsvId and ExportToTxtId give the captions for the two export targets, "Export to
        /// CSV" and "Export to TXT".
        /// </summary>
        public static readonly Guid ExportToCsvId = new Guid("b26e76fb-2905-488f-b4dd-7c7e6387efa9");
        public static readonly Guid ExportToTxtId = Guid.Parse("{8B320CBA-8DF5-4668-A5BF-66BF2CAB34F0}");


        /// <summary>
        /// CoordinateId returns a single "Coordinate" heading. It is separate from the per-axis ids
        /// and from the start and end ids.
        /// </summary>
        public static readonly Guid CoordinateId = new Guid("a4bcc773-0a30-441d-85b8-e5abbd872b05");

        //перемычки
        public static readonly Guid JumpersId = new Guid("6212a1a4-5973-4651-ad93-d6d2404c8930");
        /// <summary>
        /// JumpersId returns the plain group name "Jumpers". The English text of JumpersTitleId
        /// instead says "Bulkheads" in the heading of their export property list.
        /// </summary>
        public static readonly Guid JumpersTitleId = new Guid("5d060c30-0a11-4051-927f-4d49bc50f60e");

        //источники тяги
        public static readonly Guid TractionSourcesId = new Guid("165f21cf-0df7-44ee-99bd-a87ed95c9b81");
        /// <summary>
        /// These two ids follow the same pattern as the jumper pair above: a plain group name,
        /// "Traction sources", and a list heading ending with "(layout order):".
        /// </summary>
        public static readonly Guid TractionSourcesTitleId = new Guid("d4e6a17e-92f8-4bd8-a9c6-d981e3274d1b");

        //условия экспорта перемычек и источников тяги
        public static readonly Guid ConsiderJumpersId = new Guid("169f07cb-bdb3-4d7d-92e8-9ad26db57669");
        /// <summary>
        /// ConsiderJumpersRestrictId returns the bare word "Consider". ConsiderJumpersId returns
        /// "Consider (flag \"Yes\")".
        /// </summary>
        public static readonly Guid ConsiderJumpersRestrictId =
            new Guid("005b5ec0-a4b1-4029-917e-6f85db4d50b3");

        public static readonly Guid ConsiderJumpersOffsetId =
            new Guid("878eb205-ae75-4af8-aedc-93d4f05ec3a4");

        /// <summary>
        /// The odd spelling is the name used in TextIds and Text. Renaming it means changing both
        /// places.
        /// </summary>
        public static readonly Guid ConsiderJumpersOffse2tId =
            new Guid("282f8045-19fc-4588-b6ad-05dfbf893055");

        /// <summary>
        /// ConsiderJumpersTypeId and ConsiderTractionSourceTypeId give the type headings, "Jumper
        /// type" and "Traction source type".
        /// </summary>
        public static readonly Guid ConsiderJumpersTypeId =
            new Guid("b46654e1-a81c-4e1b-bc4f-82d0da9e0395");
        public static readonly Guid ConsiderTractionSourceTypeId =
            new Guid("47f53497-9181-4961-ae89-f32b47705c0b");
        public static readonly Guid ConsiderJumpersResistanceId =
            new Guid("a11f22ed-7dcb-4d83-9da2-6cbaf0846323");

        public static readonly Guid ConsiderTractionSourceOffsetId =
            new Guid("97f87468-b75b-464b-b887-08f8cda0929a");
        /// <summary>
        /// ConsiderTractionSourcePressureId returns "Traction" in English.
        /// </summary>
        public static readonly Guid ConsiderTractionSourcePressureId =
            new Guid("c7a645ef-e8eb-4414-afec-a89ae7e28221");

        /// <summary>
        /// RibWidthId and RibHeightId return "Width" and "Height". They are listed near the top of
        /// TextIds and checked near the top of Text.
        /// </summary>
        public static readonly Guid RibWidthId = new Guid("9dba0669-92e1-40eb-9c2f-a970b2e50090");
        public static readonly Guid RibHeightId = new Guid("be259d6a-55b9-4060-a7d3-b262188bf189");

        /// <summary>
        /// KFactorId returns "Roughness coefficient" and is the first id that Text compares
        /// against.
        /// </summary>
        public static readonly Guid KFactorId = new Guid("9bc837ba-8262-406e-8515-a89a6ee427eb");

        #endregion

        #region Реализация

        /// <summary>
        /// Lists every id that Text can answer. A new Guid must be added here as well as in Text.
        /// The order of the yields has no effect on lookup, only on enumeration.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The getter is an iterator, so it builds no collection up front. Each enumeration
            // runs the yields again from the first one, and a caller that stops early never
            // reaches the later ids.
            get
            {
                // Each yield hands out one static field. An id answered by Text but never yielded
                // here would still be found by a direct Text call, but would be missed by anything
                // that enumerates this property.
                yield return AtmosphereLinkId;
                yield return KFactorId;
                yield return RibWidthId;
                yield return RibHeightId;
                yield return ExportToTxtId;
                
                yield return TractionSourcesTitleId;
                yield return JumpersTitleId;

                // The nine Consider ids are yielded together here, while Text checks them in a
                // different order.
                yield return ConsiderTractionSourceTypeId;
                yield return ConsiderJumpersOffse2tId;
                yield return ConsiderTractionSourceOffsetId;
                yield return ConsiderJumpersRestrictId;
                yield return ConsiderTractionSourcePressureId;
                yield return ConsiderJumpersId;
                yield return ConsiderJumpersOffsetId;
                yield return ConsiderJumpersTypeId;
                yield return ConsiderJumpersResistanceId;

                // The import screen ids start here, beginning with the two window titles.
                yield return TitleId;
                yield return VentsimTitleId;
                yield return ImportId;
                yield return EndNodesTitleId;
                yield return AirwaysTitleId;
                yield return FilePathId;
                yield return StagesId;
                yield return SelectId;
                yield return ColumnsInsideFileId;
                yield return NodeIdId;
                yield return CoordinateXLabelId;
                yield return CoordinateYLabelId;
                yield return CoordinateZLabelId;
                yield return CoordinateXId;
                yield return CoordinateYId;
                yield return CoordinateZId;
                yield return AtmosphereConnectionId;
                yield return ValueId;
                // The airway column ids run in declaration order from here to UnitsId.
                yield return RibIdId;
                yield return RibFromNodeIdId;
                yield return RibToNodeIdId;
                yield return RibNameId;
                yield return RibCrossAreaId;
                yield return RibLengthId;
                yield return RibPerimeterId;
                yield return RibQId;
                yield return RibResistanceId;
                yield return RibLayerId;
                yield return RibTypeId;
                yield return UnitsId;
                yield return FormatId;
                yield return JoinId;
                yield return DiffLengthId;
                // The six coordinate component ids are yielded here before the two group headings.
                yield return StartXCoordinateId;
                yield return StartYCoordinateId;
                yield return StartZCoordinateId;
                yield return EndXCoordinateId;
                yield return EndYCoordinateId;
                yield return EndZCoordinateId;
                yield return StartCoordinateId;
                yield return EndCoordinateId;
                yield return ExportButtonNameId;
                yield return ExportPropertiesId;
                yield return ExportToCsvId;
                yield return CoordinateId;
                yield return JumpersId;
                yield return TractionSourcesId;
                // The azimuth, description, elevation, unit, airflow and cross-section ids are
                // yielded as one run, matching the block in Text that answers them.
                yield return AzimuthId;
                yield return DescriptionId;
                yield return ElevationId;
                yield return DegreeUnitId;
                yield return AirflowFreshId;
                yield return AirflowUsedId;
                yield return ObjectGUIDId;
                yield return CrossAreaId;
                yield return AirConsumptionId;
                // The position ids follow. The yield order of PositionNameId and
                // PositionBorderColorId differs from their declaration order, which only affects
                // enumeration.
                yield return PositionLabelId;
                yield return PositionId;
                yield return PositionPropertiesId;
                yield return PositionNumberId;
                yield return PositionTypeId;
                yield return PositionBorderColorId;
                yield return PositionNameId;
                yield return RegularId;
                // After this last yield the iterator ends and the sequence is complete.
                yield return ReversedId;

            }
        }

        /// <summary>
        /// Text works through a chain of equality checks against the static Guids. Take
        /// Text(RibWidthId, EnglishUILanguage.IdValue): isEn is true, the KFactorId check fails,
        /// the RibWidthId check matches, and "Width" is returned. The same call with any other
        /// language id returns "Ширина". Only textId decides which check matches, and languageId
        /// only selects between the two strings.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian text, so a third language falls
            // through to Russian rather than to an empty string.
            bool isEn = languageId == EnglishUILanguage.IdValue;
            // The checks run in sequence and the first match returns. Because every Guid is
            // distinct, the order changes only lookup cost, not the result.
            if (textId == KFactorId) return isEn ? "Roughness coefficient" : "К- т шероховатости";
            if (textId == RibWidthId) return isEn ? "Width" : "Ширина";
            if (textId == RibHeightId) return isEn ? "Height" : "Высота";
            // JumpersTitleId and TractionSourcesTitleId each span two lines so that the longer
            // Russian text sits on its own line. The ternary still returns a single string.
            if (textId == JumpersTitleId) return isEn ? "Bulkheads - export properties (layout order):" : 
                "Перемычки - экспортируемые свойства (порядок компоновки):";
            if (textId == TractionSourcesTitleId) return isEn ? "Traction sources - export properties (layout order):" : 
                "Источники тяги - экспортируемые свойства (порядок компоновки):";

            // Traction sources and jumpers each have their own offset key even though the English
            // text matches. This lets one label change without touching the other.
            if (textId == ConsiderTractionSourceOffsetId) return isEn ? "Offset, %" : "Смещение, %";
            // ConsiderJumpersOffsetId and ConsiderJumpersOffse2tId are separate keys. One carries
            // a percent sign in its text and the other does not, so callers must pick the one they
            // need.
            if (textId == ConsiderJumpersOffse2tId) return isEn ? "Offset" : "Смещение";
            // ConsiderTractionSourcePressureId returns "Traction" in English, while the Russian
            // text is a different word. The key name and the English wording do not line up.
            if (textId == ConsiderTractionSourcePressureId) return isEn ? "Traction" : "Напор";

            if (textId == ConsiderJumpersRestrictId) return isEn ? "Consider" : "Учитывать";
            if (textId == ConsiderJumpersId) return isEn ? "Consider (flag \"Yes\")" : "Учитывать (флаг \"Да\")";
            // This check returns the same texts as ConsiderTractionSourceOffsetId above, under a
            // separate key.
            if (textId == ConsiderJumpersOffsetId) return isEn ? "Offset, %" : "Смещение, %";
            if (textId == ConsiderJumpersTypeId) return isEn ? "Jumper type" : "Тип перемычки";
            if (textId == ConsiderTractionSourceTypeId) return isEn ? "Traction source type" : "Тип источника тяги";
            if (textId == ConsiderJumpersResistanceId) return isEn ? "Resistance" : "Сопротивление";

            // JumpersId and TractionSourcesId return the plain group names, with no colon.
            if (textId == JumpersId) return isEn ? "Jumpers" : "Перемычки";
            if (textId == TractionSourcesId) return isEn ? "Traction sources" : "Источники тяги";

            // Both group headings end with a colon in both languages.
            if (textId == StartCoordinateId) return isEn ? "Start coordinate:" : "Начальная координата:";
            if (textId == EndCoordinateId) return isEn ? "End coordinate:" : "Конечная координата:";
            // Start and end coordinate components use separate ids but return the same unlocalised
            // letter in both languages.
            if (textId == StartXCoordinateId) return "X";
            if (textId == StartYCoordinateId) return "Y";
            if (textId == StartZCoordinateId) return "Z";
            if (textId == EndXCoordinateId) return "X";
            if (textId == EndYCoordinateId) return "Y";
            if (textId == EndZCoordinateId) return "Z";

            // CoordinateId is checked here, ahead of the import screen ids.
            if (textId == CoordinateId) return isEn ? "Coordinate" : "Координаты";
            // TitleId and VentsimTitleId return the two import window titles. Only the file type
            // word differs between them.
            if (textId == TitleId) return isEn ? "Import From CSV" : "Импорт из CSV";
            if (textId == VentsimTitleId) return isEn ? "Import From TXT" : "Импорт из TXT";
            if (textId == JoinId) return isEn ? "Join" : "Соединение";
            // FormatId returns "Scheme: " with a trailing colon and space in both languages, so
            // the space becomes part of any string this text is joined to.
            if (textId == FormatId) return isEn ? "Scheme: " : "Схема: ";
            if (textId == ImportId) return isEn ? "Import" : "Импорт";
            // EndNodesTitleId and AirwaysTitleId are split over three lines, one per language.
            // Each still returns a single string.
            if (textId == EndNodesTitleId) return isEn ? 
                "End Nodes - export properties (layout order):" :
                "Вершины - экспортируемые свойства (порядок компоновки):";
            if (textId == AirwaysTitleId) return isEn ? 
                "Airways - export properties (layout order):" :
                "Выработки - экспортируемые свойства (порядок компоновки):";
            if (textId == FilePathId) return isEn ? "File path:" : "Путь к файлу:";
            if (textId == StagesId) return isEn ? "Stages:" : "Этапы:";
            if (textId == SelectId) return isEn ? "Select" : "Выбрать";
            if (textId == ColumnsInsideFileId) return isEn ? "Columns inside the file" : "Столбцы в файле";
            // The Russian text abbreviates the word for identifier, matching RibIdId.
            if (textId == NodeIdId) return isEn ? "Node id:" : "Ид вершины:";
            if (textId == CoordinateXLabelId) return isEn ? "Coordinate X:" : "Координата X:";
            if (textId == CoordinateYLabelId) return isEn ? "Coordinate Y:" : "Координата Y:";
            if (textId == CoordinateZLabelId) return isEn ? "Coordinate Z:" : "Координата Z:";
            if (textId == CoordinateXId) return isEn ? "Coordinate X" : "Координата X";
            if (textId == CoordinateYId) return isEn ? "Coordinate Y" : "Координата Y";
            if (textId == CoordinateZId) return isEn ? "Coordinate Z" : "Координата Z";
            // AtmosphereConnectionId carries the Yes/No hint in both languages, and
            // AtmosphereLinkId returns the bare word.
            if (textId == AtmosphereConnectionId) return isEn ? "Atmosphere (Yes/No)" : "Атмосфера (Да/Нет)";
            if (textId == AtmosphereLinkId) return isEn ? "Atmosphere" : "Атмосфера";
            if (textId == ValueId) return isEn ? "Value:" : "Значение:";
            if (textId == RibIdId) return isEn ? "Airway id" : "Ид выработки";
            // RibFromNodeIdId and RibToNodeIdId return "From node id" and "To node id" in English.
            // In Russian they name the start and end node without the word id.
            if (textId == RibFromNodeIdId) return isEn ? "From node id" : "Начальная вершина";
            if (textId == RibToNodeIdId) return isEn ? "To node id" : "Конечная вершина";
            if (textId == RibNameId) return isEn ? "Name" : "Название";
            // RibCrossAreaId returns "Cross-section". CrossAreaId further down returns "Rib
            // cross-section".
            if (textId == RibCrossAreaId) return isEn ? "Cross-section" : "Сечение";
            if (textId == RibLengthId) return isEn ? "Length" : "Длина";
            if (textId == DiffLengthId) return isEn ? "Length difference" : "Разница длин";
            if (textId == RibPerimeterId) return isEn ? "Perimeter" : "Периметр";
            // RibQId returns "Air quantity", and its Russian text is the first word of the
            // AirConsumptionId Russian text.
            if (textId == RibQId) return isEn ? "Air quantity" : "Расход";
            // Returns the same texts as ConsiderJumpersResistanceId earlier in the chain, since
            // each key is matched separately.
            if (textId == RibResistanceId) return isEn ? "Resistance" : "Сопротивление";
            if (textId == RibLayerId) return isEn ? "Layer" : "Слой";
            if (textId == RibTypeId) return isEn ? "Type" : "Тип";
            if (textId == UnitsId) return isEn ? "Units of measurement" : "Единицы измерения";
            // The English text ends with a colon and the Russian one does not.
            if (textId == ExportButtonNameId) return isEn ? "Export:" : "Экспорт";
            // ExportPropertiesId returns the heading without an object prefix, unlike the titled
            // lists above.
            if (textId == ExportPropertiesId) return isEn ? "Export properties (layout order):" : "Экспортируемые свойства (порядок компоновки):";
            if (textId == ExportToCsvId) return isEn ? "Export to CSV" : "Экспорт в CSV";
            if (textId == ExportToTxtId) return isEn ? "Export to TXT" : "Экспорт в TXT";

            if (textId == AzimuthId) return isEn ? "Azimuth" : "Азимут";
            if (textId == DescriptionId) return isEn ? "Description" : "Описание";
            if (textId == ElevationId) return isEn ? "Elevation" : "Высотная отметка";
            // DegreeUnitId returns a lower-case unit word in both languages, "degree" in English.
            if (textId == DegreeUnitId) return isEn ? "degree" : "град";
            // ObjectGUIDId keeps GUID in English, while the Russian text uses the ordinary word
            // for id.
            if (textId == ObjectGUIDId) return isEn ? "Object GUID" : "Ид объекта";
            if (textId == AirflowFreshId) return isEn ? "Incoming ventilation airflow" : "Струя вентиляционная входящая";
            if (textId == AirflowUsedId) return isEn ? "Outgoing ventilation airflow" : "Струя вентиляционная исходящая";
            // CrossAreaId and AirConsumptionId add the word "Rib" in English, which sets them
            // apart from RibCrossAreaId and RibQId.
            if (textId == CrossAreaId) return isEn ? "Rib cross-section" : "Сечение выработки";
            if (textId == AirConsumptionId) return isEn ? "Rib air consumption" : "Расход воздуха";

            if (textId == PositionLabelId) return isEn ? "Position id" : "Ид позиции";
            // The English text is identical to PositionLabelId, while the Russian text uses the
            // full word instead of the abbreviation.
            if (textId == PositionId) return isEn ? "Position id" : "Идентификатор позиции";
            // PositionPropertiesId spans several lines, but it still returns one string per
            // language.
            if (textId == PositionPropertiesId)
                return isEn
                    ? "Positions - export properties (layout order):"
                    : "Позиции - экспортируемые свойства (порядок компоновки):";
            if (textId == PositionNumberId) return isEn ? "Position number" : "Номер позиции";
            if (textId == PositionNameId) return isEn ? "Position name" : "Название позиции";
            if (textId == PositionTypeId) return isEn ? "Position type" : "Тип позиции";
            if (textId == PositionBorderColorId) return isEn ? "Border color" : "Цвет границы";
            // RegularId and ReversedId return the two traction source variant names.
            if (textId == RegularId) return isEn ? "Regular" : "Безреверсивная";
            if (textId == ReversedId) return isEn ? "Reversed" : "Реверсивная";
            // An id that is not matched yields an empty string rather than an exception, so a Guid
            // left out of this chain shows as a blank label.
            return string.Empty;
        }

        #endregion
    }

    #endregion
}
