/*
 * Provides the Russian and English labels, tooltips and messages for the position options form.
 * These cover plan activation, explosion simulation, default position appearance, the positions
 * list, escapeway drawing, export, and the widths of the export table columns. TextIds lists all
 * 33 ids declared here, in the same order as the fields, and Text resolves each one for a language
 * id. English is chosen only when the language id equals EnglishUILanguage.IdValue, and every
 * other language id falls back to Russian. Ids that Text does not recognise produce an empty
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class PositionOptionsFormTextModule : IUITextModule
    {
        /// <summary>
        /// Yields the ids lazily each time it is enumerated. The order matches both the field
        /// declarations and the branches in Text, so the three lists can be checked against each
        /// other line by line when an id is added.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ApplyingBrasarexModeId;
                yield return ApplyOnStartupId;
                yield return ApplyOnStartupTooltipId;
                yield return ExplosionSimulationId;
                yield return ExplosionSimulationKValueId;
                yield return PositionParametersId;
                yield return DiameterId;
                yield return BackgroundColorId;
                yield return BorderColorId;
                yield return FontNameId;
                yield return PositionsListId;
                yield return ShowOnlyVisiblePositionsId;
                yield return EscapewaysParametersId;
                yield return DrawEscapewaysId;
                yield return AboveAirwaysId;
                yield return InsideAirwaysId;
                yield return DrawTransparentSmokeId;
                yield return AutomaticBrasarexExportId;
                yield return SensorsId;
                yield return ExportBrasarexId;
                yield return DisplayTocInExportId;
                yield return TableParametersId;
                yield return ColumnWidthId;
                yield return EventsWidthId;
                yield return ExecutorsWidthId;
                yield return PathsWidthId;
                yield return FirstRoutesWidthId;
                yield return SecondRoutesWidthId;
                yield return FontSizeId;
                yield return PointUnitId;
                yield return WidthErrorId;
                yield return ShowEmptyLinesInBrasarexId;
                yield return ShowRouteInOwnBrasarexPageId;
            }
        }

        /// <summary>
        /// Each Guid is fixed in source, and Text matches on value equality, so a caption is found
        /// only through these exact ids.
        /// </summary>
        public static readonly Guid ApplyingBrasarexModeId = new Guid("0a214261-826d-4825-83fd-a298e16c779b");
        public static readonly Guid ApplyOnStartupId = new Guid("94d971b4-786b-4a2c-ad5a-3a8211d72d9d");
        public static readonly Guid ApplyOnStartupTooltipId = new Guid("667898f4-4f59-4fa5-8a15-4f0ed29ce4df");
        public static readonly Guid ExplosionSimulationId = new Guid("8fff1497-b927-4ee6-8595-42e7a086a5e3");
        public static readonly Guid ExplosionSimulationKValueId = new Guid("6b908ef3-2d88-4433-a31b-b86cd6d8ace2");
        /// <summary>
        /// Captions for the default position group, which holds the diameter, background colour,
        /// border colour and font applied to new positions.
        /// </summary>
        public static readonly Guid PositionParametersId = new Guid("e26a6c2f-1e2c-4aeb-a007-ee007ba40ac0");
        public static readonly Guid DiameterId = new Guid("77927d42-a213-409d-aaa3-d18c3d5f3591");
        public static readonly Guid BackgroundColorId = new Guid("72209cdb-ef25-4608-b35a-0c0a8caf991a");
        public static readonly Guid BorderColorId = new Guid("26677584-542f-4086-bac9-4ff66d679dad");
        public static readonly Guid FontNameId = new Guid("5497a6f4-38c7-4699-be19-e606d45208e0");
        public static readonly Guid PositionsListId = new Guid("d09565d2-7e9e-40c9-86cc-484ba4f84ad2");
        public static readonly Guid ShowOnlyVisiblePositionsId = new Guid("5472708c-6587-482d-acbb-9ef2510a1ea2");
        /// <summary>
        /// Escapeway group: the DrawEscapewaysId label introduces a choice between the
        /// AboveAirwaysId and InsideAirwaysId options.
        /// </summary>
        public static readonly Guid EscapewaysParametersId = new Guid("512ce80b-6fce-4dde-bfef-40080fd8f36f");
        public static readonly Guid DrawEscapewaysId = new Guid("80df7ee6-dc2b-4050-a52e-a3c4b005fe2c");
        public static readonly Guid AboveAirwaysId = new Guid("de0c41fc-75dd-45d5-bcbf-595d50a8737a");
        public static readonly Guid InsideAirwaysId = new Guid("04b6dd3f-bc86-456c-9f3b-907f8b3dc4b7");
        public static readonly Guid DrawTransparentSmokeId = new Guid("de1f25af-6d65-4724-90ff-39d74d7997ea");
        /// <summary>
        /// Labels for the export options: automatic export of the operational part, adding sensors,
        /// the export action itself, and whether a table of contents is printed.
        /// </summary>
        public static readonly Guid AutomaticBrasarexExportId = new Guid("26244970-239f-4ac9-a6ff-a539a7870d65");
        /// <summary>
        /// Written in upper case, but the Guid constructor parses hex digits case-insensitively, so
        /// this compares equal to the same value written in lower case.
        /// </summary>
        public static readonly Guid SensorsId = new Guid("8762F1E7-FC33-4299-A0AD-E9F810258C21");
        public static readonly Guid ExportBrasarexId = new Guid("37ef1409-8fa8-4f8a-a518-04f5ca96486d");
        public static readonly Guid DisplayTocInExportId = new Guid("ebaa6647-d507-4b0e-a8a3-bf330859d96e");
        /// <summary>
        /// Captions for the export table group: a label for each column width, the font size label
        /// with its point-unit suffix, and the error text for widths that total more than 100%.
        /// </summary>
        public static readonly Guid TableParametersId = new Guid("09a4ade7-9467-4ae5-9c5c-f1997a362fbe");
        public static readonly Guid ColumnWidthId = new Guid("f557d5ef-adcd-4583-85a8-cc85b3669289");
        public static readonly Guid EventsWidthId = new Guid("a89f4007-bf1b-41a7-9740-0cb6cc9420e6");
        public static readonly Guid ExecutorsWidthId = new Guid("e08871cd-cd3a-4da5-a2ad-ef6fc86bcb94");
        public static readonly Guid PathsWidthId = new Guid("55efe19b-d971-4d66-a202-2d2773d00f43");
        public static readonly Guid FirstRoutesWidthId = new Guid("291b1d89-d905-4e4c-864f-88a036e27bd4");
        public static readonly Guid SecondRoutesWidthId = new Guid("af21879c-aa62-47f6-bda7-20351a4db2c8");
        public static readonly Guid FontSizeId = new Guid("89430da5-f269-4a3b-9191-aec1df5c6da2");
        public static readonly Guid PointUnitId = new Guid("b9d0a1d8-9e02-4222-b7c6-591c84dba486");
        public static readonly Guid WidthErrorId = new Guid("5f7d6851-64c7-4ac4-b18d-c64b1310cf5f");
        /// <summary>
        /// Layout options for the export: adding empty lines, and moving a section's route
        /// information onto the next page.
        /// </summary>
        public static readonly Guid ShowEmptyLinesInBrasarexId = new Guid("1a610400-3aa2-4562-b671-694add9e59f9");
        public static readonly Guid ShowRouteInOwnBrasarexPageId = new Guid("385652e9-6db9-4b6e-9247-11b61a9e348f");


        /// <summary>
        /// Walks the ids one by one and returns the caption of the first match; because the ids are
        /// distinct, only one branch can match. For example, SensorsId with
        /// EnglishUILanguage.IdValue gives "Add sensors", while the same id with any other language
        /// id gives the Russian caption.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool en = languageId == EnglishUILanguage.IdValue;
            if (textId == ApplyingBrasarexModeId) return !en ? "Режим задействования" : "Emergency Plan";
            if (textId == ApplyOnStartupId) return !en ? "Включать при запуске приложения" : "Apply on startup";
            // Tooltip for the startup option: when the option is on, the emergency response plan
            // is applied immediately after the program starts.
            if (textId == ApplyOnStartupTooltipId) return !en ? "При включении данной опции режим задействования плана ликвидации аварий будет включаться сразу после запуска приложения." : "Turning this option on makes the program apply the emergency response plan immediately after startup.";
            if (textId == ExplosionSimulationId) return !en ? "Моделирование взрыва" : "Explosion simulation";
            if (textId == ExplosionSimulationKValueId) return !en ? "Значение для вычисления безразмерного к-та затухания УВ:" : "Value for calculating K:";
            if (textId == PositionParametersId) return !en ? "Параметры позиции по умолчанию" : "Hazard Defaults";
            if (textId == DiameterId) return !en ? "Диаметр:" : "Diameter:";
            if (textId == BackgroundColorId) return !en ? "Цвет фона:" : "Background color:";
            if (textId == BorderColorId) return !en ? "Цвет контура:" : "Border color:";
            if (textId == FontNameId) return !en ? "Шрифт:" : "Font name:";
            if (textId == PositionsListId) return !en ? "Список позиций" : "Positions list";
            if (textId == ShowOnlyVisiblePositionsId) return !en ? "Отображать только видимые позиции" : "Show only visible positions";
            if (textId == EscapewaysParametersId) return !en ? "Параметры эвакуационных выходов" : "Escapeways Parameters";
            if (textId == DrawEscapewaysId) return !en ? "Рисовать выходы:" : "Draw escapeways:";
            if (textId == AboveAirwaysId) return !en ? "Над выработками" : "Above airways";
            if (textId == InsideAirwaysId) return !en ? "Внутри выработок" : "Inside airways";
            if (textId == DrawTransparentSmokeId) return !en ? "Рисовать задымление прозрачным" : "Draw transparent smoke";
            if (textId == AutomaticBrasarexExportId) return !en ? "Автоматический экспорт оперативной части" : "Automatic export of the operational part";
            if (textId == SensorsId) return !en ? "Добавить датчики" : "Add sensors";
            if (textId == ExportBrasarexId) return !en ? "Экспорт ПЛА" : "Export BRASAREX";
            if (textId == DisplayTocInExportId) return !en ? "Выводить оглавление" : "Display table of contents";
            if (textId == TableParametersId) return !en ? "Параметры таблицы" : "Table parameters";
            if (textId == ColumnWidthId) return !en ? "Ширина столбцов" : "Column width";
            if (textId == EventsWidthId) return !en ? "Мероприятия:" : "Events:";
            if (textId == ExecutorsWidthId) return !en ? "Исполнители:" : "Executors:";
            if (textId == PathsWidthId) return !en ? "Пути:" : "Paths:";
            if (textId == FirstRoutesWidthId) return !en ? "Маршруты (1):" : "Routes (1):";
            if (textId == SecondRoutesWidthId) return !en ? "Маршруты (2):" : "Routes (2):";
            if (textId == FontSizeId) return !en ? "Размер:" : "Font size:";
            // Returns only the unit abbreviation, not a full label.
            if (textId == PointUnitId) return !en ? "пт" : "pt";
            // Text supplies only the message; this module does not check the column widths itself.
            if (textId == WidthErrorId) return !en ? "Сумма столбцов не должна превышать 100%" : "The sum of the columns should not exceed 100%";
            if (textId == ShowEmptyLinesInBrasarexId) return !en ? "Добавление пустых строк" : "Show empty lines";
            if (textId == ShowRouteInOwnBrasarexPageId) return !en ? "Перенос информации об отделении на следующую страницу" : "Show route in own BRASAREX page";
            // Unknown ids, Guid.Empty among them, give an empty string in both languages, never
            // null.
            return "";
        }
    }
    
}
