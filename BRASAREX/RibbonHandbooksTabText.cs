/*
 * Supplies the captions and tooltips of the handbooks ribbon tab in English or Russian, each
 * looked up by a fixed Guid identifier. TextIds lists every identifier the module serves, and Text
 * maps an identifier plus a language identifier to the matching string. English is returned only
 * when the language is EnglishUILanguage.IdValue, and Russian is returned for any other language.
 * An unknown identifier yields an empty string. To add a text, declare an identifier field, yield
 * it from TextIds and add a matching branch to Text, because both members key on the same fields.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Serves 28 texts, and each identifier field below appears once in TextIds and once as a
    /// branch in Text.
    /// </summary>
    internal class RibbonHandbooksTabText : IUITextModule
    {
        #region Identifiers

        /// <summary>
        /// Each Guid is parsed from its literal once, when the type is initialized, and static
        /// readonly keeps it from being reassigned, so every lookup compares against the same value
        /// for the life of the process.
        /// </summary>
        public static readonly Guid HandbooksHeaderId = new Guid("422316c8-bde3-403c-86ec-0383b0fb0caa");
        public static readonly Guid VentilationId = new Guid("554bc014-4168-4f72-873c-8e509e8414e7");
        public static readonly Guid FansId = new Guid("d03f5f2b-6482-42b0-a53d-23494bdd023b");
        public static readonly Guid FansTooltipId = new Guid("7c2c0b66-cc13-443f-ae24-9e63de493e12");
        public static readonly Guid AirwayTypesId = new Guid("b8580aae-5124-4028-863c-482db907c0d0");
        public static readonly Guid AirwayTypesTooltipId = new Guid("3802ba02-8fa1-44b1-a7cb-2a55315f617c");
        public static readonly Guid ExportRibTypesToExcelId = new Guid("bff0077a-9b18-4fa0-8f40-c82f2fd2bc46");
        public static readonly Guid AirPermeabilitiesId = new Guid("ef71e532-675d-4e6d-8c7d-7f8dbc2328c1");
        public static readonly Guid AirPermeabilitiesTooltipId = new Guid("bde0a3a8-1d7e-4ecc-933d-99a267bfb3cb");
        
        /// <summary>
        /// Accidents has only a caption, and no tooltip identifier is paired with it.
        /// </summary>
        public static readonly Guid AccidentsId = new Guid("40a897f7-3083-4b6d-9720-81a7bdad4ed3");
        
        public static readonly Guid PhoneBookId = new Guid("19aa2f6f-61e4-446f-a0de-466804ded397");
        public static readonly Guid PhoneBookTooltipId = new Guid("a79ab280-c941-4c1e-abab-24a09019ca2a");
        public static readonly Guid ExecutorsId = new Guid("735b619c-0136-4dbe-9021-f238017149ae");
        public static readonly Guid ExecutorsTooltipId = new Guid("f9f13dd5-4fe7-48a4-879a-e600ad180fb2");
        /// <summary>
        /// Export and Import are separate texts from ExportToFile and ImportFromFile further down,
        /// so each pair must be looked up by its own identifier.
        /// </summary>
        public static readonly Guid ExportId = new Guid("937b5fd2-ebad-46e7-b643-683644c6cac9");
        public static readonly Guid ImportId = new Guid("c3f0612d-bc18-4ac0-b576-e4bdc2987c86");
        public static readonly Guid SensorsId = new Guid("735239cd-c20a-41c0-93ce-14e9e5b00e29");
        public static readonly Guid SensorsTooltipId = new Guid("14734d99-aa4a-48d2-9735-574445a186ec");
        public static readonly Guid PipelinesId = new Guid("7032841c-3d7b-4db4-a105-2aecf960f971");
        /// <summary>
        /// The tooltip paired with Pumps is PumpTypesTooltipId, and no PumpsTooltipId field exists.
        /// </summary>
        public static readonly Guid PumpsId = new Guid("9116062e-5ce2-4869-b9a4-3ba121b8bc9e");
        public static readonly Guid PumpTypesTooltipId = new Guid("0cb9088f-720b-4005-8c4f-c1b8e866b9fa");
        public static readonly Guid ExportToFileId = new Guid("8f2947e0-ac82-4687-ba9e-04b4019ddd77");
        public static readonly Guid ImportFromFileId = new Guid("18942b25-eece-4822-a64b-3c11cdcfe56c");
        public static readonly Guid PipeTypesId = new Guid("2f3f9c5c-20b4-4384-8ced-fcf0c46004ad");
        public static readonly Guid PipeTypesTooltipId = new Guid("f33559e4-57ed-4e67-9dfc-426e8daae155");

        public static readonly Guid EconomicCostsId = new Guid("f25f54ae-17e4-422d-a572-6382fabd46ab");
        public static readonly Guid ObjectEconomicCostsId = new Guid("e51ef778-5340-424c-b576-ec24c28acf19");

        public static readonly Guid ObjectEconomicCostsTooltipId = new Guid("c0532f7b-c0e2-4768-b935-e3b7e333a1a3");

        #endregion

        /// <summary>
        /// Gets a list of identifiers of all texts included into this text module
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The getter is an iterator, so identifiers are produced lazily in declaration order
            // and each new enumeration starts again from HandbooksHeaderId.
            get
            {
                yield return HandbooksHeaderId;
                yield return VentilationId;
                yield return FansId;
                yield return FansTooltipId;
                yield return AirwayTypesId;
                yield return AirwayTypesTooltipId;
                yield return ExportRibTypesToExcelId;
                yield return AirPermeabilitiesId;
                yield return AirPermeabilitiesTooltipId;
                yield return AccidentsId;
                yield return PhoneBookId;
                yield return PhoneBookTooltipId;
                yield return ExecutorsId;
                yield return ExecutorsTooltipId;
                yield return ExportId;
                yield return ImportId;
                yield return SensorsId;
                yield return SensorsTooltipId;
                yield return PipelinesId;
                yield return PumpsId;
                yield return PumpTypesTooltipId;
                yield return ExportToFileId;
                yield return ImportFromFileId;
                yield return PipeTypesId;
                yield return PipeTypesTooltipId;
                yield return EconomicCostsId;
                yield return ObjectEconomicCostsId;
                yield return ObjectEconomicCostsTooltipId;
            }
        }

        /// <summary>
        /// Gets the text for the given identifier and language
        /// </summary>
        /// <param name="textId">Text identifier</param>
        /// <param name="languageId">Language identifier</param>
        /// <returns></returns>
        public string Text(Guid textId, Guid languageId)
        {
            // The language test is done once, so an unrecognised language identifier such as
            // Guid.Empty falls through to the Russian text rather than failing.
            var engUi = languageId == EnglishUILanguage.IdValue;
            // Each check returns at once when it matches. Because the identifiers are distinct,
            // the order of the checks does not change any result, for example PhoneBookTooltipId
            // is tested before PhoneBookId.
            if (textId == HandbooksHeaderId)
            {
                // The condition is negated, so the first operand is the Russian text and the
                // second the English one, and every branch keeps that order.
                return !engUi ? "Справочники" : "Handbooks";
            }

            if (textId == VentilationId)
            {
                return !engUi ? "Вентиляция" : "Ventilation";
            }

            if (textId == FansId)
            {
                return !engUi ? "Вентиляторы" : "Fans";
            }

            if (textId == FansTooltipId)
            {
                // Long tooltips are single string literals, so a wording change to one language
                // leaves the other untouched.
                return !engUi ? "Справочник вентиляторов позволяет создавать модели для реальных вентиляторов, задавая их напорные и мощностные характеристики для разных углов наклона лопаток. Эти характеристики интерполируются параболой, задаваемой по значениям в трех точках. Данные точки должны выбираться таким образом, чтобы крайние две соответствовали напору (и мощности) при минимально допустимом и максимально допустимом расходах." : "Opens the fan editor, where pressure and power curves of fans are specified for each possible blade angle. Each curve is approximated by a parabola defined with three points. Two of the points must mark the fan pressure (or the fan power) for the maximum and minimum allowable air quantities.";
            }

            if (textId == AirwayTypesId)
            {
                return !engUi ? "Типы выработок" : "Airway Types";
            }
            
            if (textId == AirwayTypesTooltipId)
            {
                return !engUi ? "Типы выработок позволяют выделять типичные конфигурации таких параметров выработок, как тип поперечного сечения выработки, тип поверхности стенок выработки и площадь поперечного сечения, а потом разом задавать этот набор параметров для индивидуальных выработок." : "Opens the airway type editor, which stores the list of typical airway configurations. Each configuration has a name, a cross-section type, a surface type, a default cross-sectional area, and a color. Assigning such a configuration to an individual airway is the easiest way of setting all the parameters at once and keeping them consistent.";
            }
            // This caption and its identifier are matched right after the airway type tooltip,
            // with no blank line, but the branch works like the others.
            if (textId == ExportRibTypesToExcelId)
            {
                return !engUi ? "Экспортировать в Excel" : "Export to Excel";
            }

            if (textId == AirPermeabilitiesId)
            {
                // AirPermeabilitiesId maps to the caption for bulkheads; the identifier name and
                // the displayed text differ.
                return !engUi ? "Перемычки" : "Bulkheads";
            }

            if (textId == AirPermeabilitiesTooltipId)
            {
                return !engUi ? "Данный справочник позволяет задать воздухопроницаемость глухих перемычек по умолчанию." : "Opens the editor, which stores the default air permeability for each type of seal.";
            }

            if (textId == AccidentsId)
            {
                return !engUi ? "Аварии" : "Accidents";
            }

            if (textId == ExecutorsId)
            {
                return !engUi ? "Ответственные и исполнители" : "Responsible persons and executors";
            }

            if (textId == PhoneBookTooltipId)
            {
                return !engUi ? "Данная команда позволяет добавлять новые контакты в телефонную книгу." : "This command allows you to add new contacts in phone book.";
            }
            if (textId == PhoneBookId)
            {
                return !engUi ? "Телефонная книга" : "Phone book";
            }
            
            if (textId == ExecutorsTooltipId)
            {
                return !engUi ? "Данная команда позволяет добавлять новых ответственных и исполнителей, необходимых для заполнения списка мероприятий у каждой позиции." : "This command allows you to add new responsible persons and executors needed to fill out the list of activities for each position.";
            }

            if (textId == ExportId)
            {
                // The English variants here end with a full stop, unlike the shorter captions
                // ExportToFile and ImportFromFile.
                return !engUi ? "Выгрузка данных в файл" : "Uploading data to a file.";
            }

            if (textId == ImportId)
            {
                return !engUi ? "Загрузка данных из файла" : "Loading data from a file.";
            }

            if (textId == SensorsId)
            {
                return !engUi ? "Датчики" : "Sensors";
            }

            if (textId == SensorsTooltipId)
            {
                return !engUi ? "Данный справочник позволяет добавить новые датчики, которые будут контролироваться при задействовании плана ликвидации аварий." : "This reference book allows you to add new sensors that will be monitored when the emergency response plan is activated.";
            }

            if (textId == PipelinesId)
            {
                return !engUi ? "Трубопровод" : "Pipelines";
            }
            if (textId == PumpsId)
            {
                return !engUi ? "Насосы" : "Pumps";
            }
            if (textId == PumpTypesTooltipId)
            {
                // The text describes the pump handbook that PumpsId captions on the tab.
                return !engUi ? "Справочник хранит список насосов со стандартными параметрами. Заполнение этого справочника позволит выбирать тип у насосов на схеме." : "The dictionary stores a list of pumps with standard parameters. Populating the dictionary enables configuring pumps on the schema by selecting their types.";
            }

            if (textId == ExportToFileId)
            {
                return !engUi ? "Выгрузить в файл" : "Export to File";
            }

            if (textId == ImportFromFileId)
            {
                return !engUi ? "Загрузить из файла" : "Import from File";
            }

            if (textId == PipeTypesId)
            {
                return !engUi ? "Трубы" : "Pipes";
            }
            if (textId == PipeTypesTooltipId)
            {
                return !engUi ? "Справочник хранит список труб со стандартными параметрами. Заполнение этого справочника позволит задавать свойства труб на схеме путем указания их типа." : "The dictionary stores a list of pipes with standard parameters. Populating the dictionary enables setting pipe properties on the schema by selecting their types.";
            }
            if (textId == EconomicCostsId)
            {
                return !engUi ? "Затраты" : "Economic costs";
            }

            if (textId == ObjectEconomicCostsId)
            {
                return !engUi ? "Затраты на объекты" : "Object economic costs";
            }

            if (textId == ObjectEconomicCostsTooltipId)
            {
                return !engUi ? "Данный справочник позволяет устанавливать капитальные и эксплуатационные затраты на объекты на выработках для использования в этапах развития." : "This handbook allows you to set capital and operating costs for objects at workings for use in milestones.";
            }
            // An identifier not handled above, including one from another text module, produces an
            // empty string instead of null or an exception, so callers receive a blank text.
            return "";
        }
    }
}
