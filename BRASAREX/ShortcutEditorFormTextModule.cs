using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Реализация модуля текста для формы настройки сочетаний клавиш
    /// </summary>
    internal class ShortcutEditorFormTextModule : IUITextModule
    {
        /// <summary>
        /// Идентификатор текста заголовка формы
        /// </summary>
        public static readonly Guid TitleId = new Guid("578F13FE-09D8-4115-8EA8-55E42AFCD00C");

        /// <summary>
        /// Идентификатор текста заголовка колонки "Действие"
        /// </summary>
        public static readonly Guid ActionId = new Guid("E58E6B69-3F12-490A-8CB0-03BDB255EE43");

        /// <summary>
        /// Идентификатор текста заголовка колонки "Сочетания клавиш"
        /// </summary>
        public static readonly Guid ShortcutId = new Guid("647A78F2-ADEC-47B4-83B0-D3BDBDDACFC9");

        /// <summary>
        /// Идентификатор текста чекбокса использования предустановленных сочетаний клавиш
        /// </summary>
        public static readonly Guid UseDefaultShortcutId = new Guid("F3B590A6-E226-40DD-BDC1-645A73BE1D56");

        /// <summary>
        /// Идентификатор текста кнопки обновления сочетаний клавиш по умолчанию
        /// </summary>
        public static readonly Guid RestoreDefaultsId = new Guid("4ED363A2-8DCD-46FA-91FA-50E7B95CC8AC");

        /// <summary>
        /// Идентификатор текста всплывающей подсказки у кнопки обновления сочетаний клавиш по умолчанию
        /// </summary>
        public static readonly Guid RestoreDefaultsTooltipId = new Guid("9F8735BE-242A-4D52-B93D-F8CE1C3FB203");

        /// <summary>
        /// Идентификатор текста всплывающей подсказки у кнопки импорта настроек
        /// </summary>
        public static readonly Guid ImportTooltipId = new Guid("C1A13EF2-CADB-41EB-99BE-2AE285B04809");

        /// <summary>
        /// Идентификатор текста всплывающей подсказки у кнопки экспорта настроек
        /// </summary>
        public static readonly Guid ExportTooltipId = new Guid("8890D549-4E1E-4E7F-B403-0C7EBE20F718");

        #region IUITextModule Members

        /// <summary>
        /// Набор идентификаторов, для которых модуль может предоставлять текст
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // This list must name every id that Text handles below, or the missing texts
                // cannot be requested through this module.
                yield return TitleId;
                yield return ActionId;
                yield return ShortcutId;
                yield return UseDefaultShortcutId;
                yield return RestoreDefaultsId;
                yield return RestoreDefaultsTooltipId;
                yield return ImportTooltipId;
                yield return ExportTooltipId;
            }
        }

        /// <summary>
        /// Возвращает текст по идентификатору и идентификатору языка
        /// </summary>
        /// <param name="textId">Идентификатор текста</param>
        /// <param name="languageId">Идентификатор языка</param>
        /// <returns></returns>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var languageIsEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
                return languageIsEnglish ? "Shortcuts" : "Сочетания клавиш";
            
            if (textId == ActionId)
                return languageIsEnglish ? "Action" : "Команда";

            if (textId == ShortcutId)
                return languageIsEnglish ? "Shortcut" : "Сочетание клавиш";
            
            if (textId == UseDefaultShortcutId)
                return languageIsEnglish
                    ? "Use the default shortcut"
                    : "Использовать сочетание клавиш по умолчанию";

            if (textId == RestoreDefaultsId)
                return languageIsEnglish ? "Restore Defaults" : "По умолчанию";
            
            if (textId == RestoreDefaultsTooltipId)
                return languageIsEnglish
                    ? "Restores default shortcuts for all actions"
                    : "Восстановить сочетания клавиш по умолчанию";

            if (textId == ImportTooltipId)
                return languageIsEnglish
                    ? "Imports shortcuts from a file"
                    : "Импортировать настройки сочетаний клавиш из файла";
            
            if (textId == ExportTooltipId)
                return languageIsEnglish
                    ? "Exports the current shortcuts to a file"
                    : "Экспортировать настройки сочетаний клавиш в файл";

            // An id this module does not know gives an empty string instead of an exception.
            return "";
        }

        #endregion IUITextModule Members
    }
}
