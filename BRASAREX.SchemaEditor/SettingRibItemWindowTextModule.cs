using BRASAREX.WelmeRen.Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor;

/// <summary>
/// Модуль с текстами для окна настройки типов объектов.
/// </summary>
internal class SettingRibItemWindowTextModule : IUITextModule
{
    /// <summary>
    /// Идентификатор текста заголовка.
    /// </summary>
    public readonly static Guid TitleId = new Guid("d0fef45d-57c4-44e3-9135-b9fe60cbb106");

    /// <summary>
    /// Идентификатор текста текущего названия объекта на выработках в колонке списка типов объектов.
    /// </summary>
    public readonly static Guid RibItemNameId = new Guid("3e242d5f-acc1-4298-8129-1a0604200d53");

    public IEnumerable<Guid> TextIds
    {
        get
        {
            yield return TitleId;
            yield return RibItemNameId;
        }
    }
    /// <summary>
    /// Any language other than English falls back to the Russian text.
    /// </summary>
    public string Text(Guid textId, Guid languageId)
    {
        bool e = languageId == EnglishUILanguage.IdValue;
        if (textId == TitleId)
        {
            return e ? @"Changing Names" : @"Задание названий объектов на выработках";
        }
        if (textId == RibItemNameId)
        {
            return e ? @"Current name" : @"Текущее название";
        }
        // An unknown text id gives an empty string rather than an error.
        return "";
    }
}
