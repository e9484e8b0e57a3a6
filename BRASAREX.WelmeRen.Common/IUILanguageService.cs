/*
 * Holds the available UI languages and text modules, exposes the current language and resolves
 * localized strings by text Guid.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface IUILanguageService
    {
        IEnumerable<IUILanguage> Languages { get; }

        IUILanguage CurrentLanguage { get; }
        bool IsEnglish { get; }

        IEnumerable<IUITextModule> TextModules { get; }

        string Text(Guid textId);

        /// <summary>
        /// The language id is optional and defaults to null.
        /// </summary>
        void Initialize(Guid? languageId = null);
    }
}
