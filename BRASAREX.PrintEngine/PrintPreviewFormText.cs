/*
 * Holds the print preview's texts as a table of name, id, English and Russian strings. Text
 * answers by id for any caller of the text module interface. Texts builds a name lookup for the
 * preview view model, preferring the language service and falling back to the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// English and Russian texts of the print preview form; the form reads them by name (Texts[Name]).
    /// </summary>
    public sealed class PrintPreviewFormText : IUITextModule
    {
        /// <summary>
        /// Names must be unique, because Texts turns them into dictionary keys and ToDictionary
        /// throws on a duplicate. The six location names must match the PageNumberLocations
        /// members, which the view model looks up by name. PageN and PageNOfM are format strings,
        /// with {0} as the page and {1} as the count.
        /// </summary>
        private static readonly (string Name, Guid Id, string En, string Ru)[] Items =
        {
            ("Title", new Guid("19012e44-b7e2-4d97-993b-fc004a361fd6"), "Print preview", "Предварительный просмотр"),
            ("Printer", new Guid("55520a09-88bd-40be-96be-21b5b5234ad6"), "Printer", "Принтер"),
            ("Paper", new Guid("d4cbefce-c1e8-4c92-96cf-a89731fcb590"), "Paper", "Бумага"),
            ("Portrait", new Guid("0b27c68b-4611-4826-bb9b-539eb6494194"), "Portrait", "Книжная"),
            ("Landscape", new Guid("d4db3ca7-24cc-422e-a109-0f4e0046ca5a"), "Landscape", "Альбомная"),
            ("Scale", new Guid("2b7b7497-b7b6-4b17-b301-530cd1990986"), "Scale, %", "Масштаб, %"),
            ("Margins", new Guid("9b79d896-3aaa-4b7e-87f3-7ee8a38f0279"), "Margins (left, top, right, bottom), mm", "Поля (слева, сверху, справа, снизу), мм"),
            ("DetectHardMargins", new Guid("8b30d4b0-99b6-4a21-a59f-5ee09ee506e9"), "Printer's margins", "Поля принтера"),
            ("Offsets", new Guid("04f1de27-a1d8-4b5d-86e7-89a367db8250"), "Scheme offset (across, down), mm", "Смещение схемы (вправо, вниз), мм"),
            ("Pages", new Guid("0eb68c9e-97a8-4f0a-bf2f-8e8b1327bcdd"), "Pages (e.g. 1-3,5)", "Страницы (например, 1-3,5)"),
            ("Copies", new Guid("12229074-63ea-4041-9af4-6e5ab8fd5ed9"), "Copies", "Копий"),
            ("ReverseOrder", new Guid("6730f3a8-08c7-48a5-a10f-11ce4e4c2747"), "In reverse order", "В обратном порядке"),
            ("MarkPageNumbers", new Guid("40805a52-b6b8-4c89-9fef-65c0263ba808"), "Page numbers", "Номера страниц"),
            ("PageN", new Guid("f21b2a7e-bc08-49ff-9954-8f1608030d5a"), "Page {0}", "Лист {0}"),
            ("PageNOfM", new Guid("b6a847e7-0624-4cb8-80a5-cbd97783e5c7"), "Page {0} of {1}", "Лист {0} из {1}"),
            ("BottomRight", new Guid("ba1bcb71-9fab-484e-a8d3-148c5ee80db1"), "Bottom right", "Снизу справа"),
            ("BottomCenter", new Guid("38532fa2-a587-4b9e-b93d-0d7a867dc041"), "Bottom center", "Снизу по центру"),
            ("BottomLeft", new Guid("f2b56a6b-3919-4f31-b54f-a0b854b8d13a"), "Bottom left", "Снизу слева"),
            ("TopRight", new Guid("fb578696-7120-4498-b22b-b84f50d650a6"), "Top right", "Сверху справа"),
            ("TopCenter", new Guid("359c3d34-8e8e-4ee2-b419-de8f17e95e7d"), "Top center", "Сверху по центру"),
            ("TopLeft", new Guid("17b5f782-34c9-4b73-91aa-cb8440e61a9b"), "Top left", "Сверху слева"),
            ("Templates", new Guid("640e470c-6751-460d-9c7e-6a9ad2b60df7"), "Print templates", "Шаблоны печати"),
            ("SaveTemplate", new Guid("5b49a7c6-7b63-4841-9129-fe2012283e7c"), "Save", "Сохранить"),
            ("DeleteTemplate", new Guid("f42b33f7-712e-4b3e-993d-564d4f6de53c"), "Delete", "Удалить"),
            ("Print", new Guid("38651803-4bc4-4649-8240-9af72d94b863"), "Print", "Печать"),
        };

        /// <summary>
        /// The ids in table order.
        /// </summary>
        public IEnumerable<Guid> TextIds => Items.Select(i => i.Id);

        public string Text(Guid textId, Guid languageId)
        {
            // An unknown id gives the default tuple, whose Name is null; that is how a miss is
            // detected, and a miss returns null.
            var item = Items.FirstOrDefault(i => i.Id == textId);
            if (item.Name == null)
            {
                return null;
            }
            // Any language other than English gets the Russian text.
            return languageId == EnglishUILanguage.IdValue ? item.En : item.Ru;
        }

        /// <summary>
        /// The texts in the program's language, by name.
        /// </summary>
        internal static Dictionary<string, string> Texts()
        {
            // Each name maps to the language service's text for its id. When IoC.Language is null
            // or returns null, the table's English or Russian string is used, for example "Print"
            // or "Печать".
            return Items.ToDictionary(i => i.Name, i => IoC.Language?.Text(i.Id) ?? (IoC.LanguageIsEnglish ? i.En : i.Ru));
        }
    }
}
