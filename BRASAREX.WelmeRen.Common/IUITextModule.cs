/*
 * Source of localized texts: lists its text ids and returns a text for an id and language.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface IUITextModule
    {
        IEnumerable<Guid> TextIds { get; }
        string Text(Guid textId, Guid languageId);
    }
}
