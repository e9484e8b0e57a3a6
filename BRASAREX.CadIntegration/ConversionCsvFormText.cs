/*
 * Supplies the English and Russian labels of the CSV import form: a title and an import caption,
 * texts for end nodes and airways, a file path and select pair, the column labels that map file
 * columns to node and airway fields, and a units heading. Each label has a fixed Guid field.
 * TextIds enumerates those Guids, and Text maps a text id plus a language id to its string through
 * a chain of comparisons.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
// ReSharper disable InconsistentNaming
    internal class ConversionCsvFormText : IUITextModule
    {
        /// <summary>
        /// These Guids identify each text across languages. Changing one breaks every lookup that
        /// uses its old value.
        /// </summary>
        public static readonly Guid TitleId = new Guid("98169e46-63dd-4ac9-917e-b2b2ec6c3977");
        public static readonly Guid ImportId = new Guid("47ef7889-fe77-41b4-9733-a9091925439e");
        /// <summary>
        /// EndNodesId and AirwaysId carry the names of the two kinds of data the form imports,
        /// going by their texts.
        /// </summary>
        public static readonly Guid EndNodesId = new Guid("f30f5ce1-6696-4612-a751-5acd01ac899d");
        public static readonly Guid AirwaysId = new Guid("dd5da587-189a-4363-8cda-a483031c269d");
        public static readonly Guid FilePathId = new Guid("e3ef7c0c-cfa6-4960-a547-8e614e902a4b");
        public static readonly Guid SelectId = new Guid("591c71ac-e402-4688-b93f-cb6055cbab07");
        public static readonly Guid ColumnsInsideFileId = new Guid("60b81e4f-409c-4bc7-803c-854390eae9f2");
        /// <summary>
        /// Going by the texts Text returns, NodeIdId through ValueId carry node and coordinate
        /// labels, and RibIdId through RibTypeId carry airway labels, including the from-node and
        /// to-node ones.
        /// </summary>
        public static readonly Guid NodeIdId = new Guid("db83aa38-a9d8-4d59-b393-100919f46a43");
        public static readonly Guid CoordinateXId = new Guid("42942cf9-f8dc-438f-9557-771a850404dd");
        public static readonly Guid CoordinateYId = new Guid("519f91cb-a674-4510-8cbb-d5e85dde42f6");
        public static readonly Guid CoordinateZId = new Guid("f8fb8450-05c5-48f8-a814-abbd2880fe52");
        public static readonly Guid AtmosphereConnectionId = new Guid("4c2215d3-c47b-4248-8052-6b813b790cb5");
        public static readonly Guid ValueId = new Guid("3aa20a60-85ed-42f7-b01b-f78d62b54741");
        public static readonly Guid RibIdId = new Guid("884c87a2-aa64-42f8-8c93-56a65137dc6b");
        public static readonly Guid RibFromNodeIdId = new Guid("a949d20d-5adb-4524-a2e8-70f3bffb75ce");
        public static readonly Guid RibToNodeIdId = new Guid("fdeea6be-94c6-4f6c-bde0-ca7ceee19f22");
        public static readonly Guid RibNameId = new Guid("46fd9050-8487-4c8a-9fc2-bdea1ba79618");
        public static readonly Guid RibCrossAreaId = new Guid("74fc6a61-d548-4cbb-93d1-ee3a57236daa");
        public static readonly Guid RibLengthId = new Guid("3dce4bd9-55ef-4466-9479-b1aa1ba91bea");
        public static readonly Guid RibPerimeterId = new Guid("b5cd9aab-e0db-43b9-adea-25d463b46a01");
        public static readonly Guid RibQId = new Guid("7a8d432f-7764-4b4b-a8cd-b9a4ca1d001f");
        public static readonly Guid RibResistanceId = new Guid("3f78c977-613c-4afc-9008-90b1fe154029");
        public static readonly Guid RibLayerId = new Guid("6649e950-727c-4966-b3b1-520f0f55e115");
        public static readonly Guid RibTypeId = new Guid("3b90118b-030c-428b-ad05-f067cc94ebb8");
        /// <summary>
        /// UnitsId is the last field declared, the last id yielded and the last id tested. A new id
        /// added after it needs an entry in all three places.
        /// </summary>
        public static readonly Guid UnitsId = new Guid("65a2b4db-440b-435f-a34a-430fbd365107");

        /// <summary>
        /// Must list every id that Text handles, in step with the fields above.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Ids are yielded in the same order as the fields are declared and as Text tests
                // them, which keeps the three lists easy to compare side by side.
                yield return TitleId;
                yield return ImportId;
                yield return EndNodesId;
                yield return AirwaysId;
                yield return FilePathId;
                yield return SelectId;
                yield return ColumnsInsideFileId;
                yield return NodeIdId;
                yield return CoordinateXId;
                yield return CoordinateYId;
                yield return CoordinateZId;
                yield return AtmosphereConnectionId;
                yield return ValueId;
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
            }
        }

        /// <summary>
        /// Only the English language id gives English text. Every other language id gets the
        /// Russian text.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = (languageId == EnglishUILanguage.IdValue);
            // Tests run from top to bottom and the first matching id returns, so a lookup takes at
            // most 25 comparisons. If two fields ever held the same Guid, the later branch could
            // never be reached.
            if (textId == TitleId)
                return isEnglish ? "Import From CSV" : "Импорт из CSV";
            if (textId == ImportId)
                return isEnglish ? "Import" : "Импорт";
            if (textId == EndNodesId)
                return isEnglish ? "End Nodes" : "Вершины";
            if (textId == AirwaysId)
                return isEnglish ? "Airways" : "Выработки";
            if (textId == FilePathId)
                return isEnglish ? "File path:" : "Путь к файлу:";
            if (textId == SelectId)
                return isEnglish ? "Select" : "Выбрать";
            if (textId == ColumnsInsideFileId)
                return isEnglish ? "Columns inside the file" : "Столбцы в файле";
            // From here on most labels end in a colon, unlike the title, tab and button texts
            // above; UnitsId at the end is again a heading without one.
            if (textId == NodeIdId)
                return isEnglish ? "Node id:" : "Ид вершины:";
            if (textId == CoordinateXId)
                return isEnglish ? "Coordinate X:" : "Координата X:";
            if (textId == CoordinateYId)
                return isEnglish ? "Coordinate Y:" : "Координата Y:";
            if (textId == CoordinateZId)
                return isEnglish ? "Coordinate Z:" : "Координата Z:";
            if (textId == AtmosphereConnectionId)
                return isEnglish ? "Atmosphere:" : "Атмосфера:";
            if (textId == ValueId)
                return isEnglish ? "Value:" : "Значение:";
            if (textId == RibIdId)
                return isEnglish ? "Airway id:" : "Ид выработки:";
            // The Russian labels for the from and to nodes are shortened with a hyphen, while the
            // English ones are written out in full.
            if (textId == RibFromNodeIdId)
                return isEnglish ? "From node id:" : "Начал-ая вершина:";
            if (textId == RibToNodeIdId)
                return isEnglish ? "To node id:" : "Конеч-ая вершина:";
            if (textId == RibNameId)
                return isEnglish ? "Name:" : "Название:";
            if (textId == RibCrossAreaId)
                return isEnglish ? "Cross-section:" : "Сечение:";
            if (textId == RibLengthId)
                return isEnglish ? "Length:" : "Длина:";
            if (textId == RibPerimeterId)
                return isEnglish ? "Perimeter:" : "Периметр:";
            if (textId == RibQId)
                return isEnglish ? "Air quantity:" : "Расход:";
            if (textId == RibResistanceId)
                return isEnglish ? "Resistance:" : "Сопротивление:";
            if (textId == RibLayerId)
                return isEnglish ? "Layer:" : "Слой:";
            if (textId == RibTypeId)
                return isEnglish ? "Type:" : "Тип:";
            if (textId == UnitsId)
                return isEnglish ? "Units of measurement" : "Единицы измерения";

            // An id not listed above returns an empty string rather than throwing.
            return "";
        }
    }
}
