using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// An interface language that is selectable by Id.
    /// </summary>
    public interface IUILanguage
    {
        /// <summary>
        /// Names are given both in the language itself and in English, for display.
        /// </summary>
        Guid Id { get; }
        string NativeDisplayName { get; }
        string EnglishDisplayName { get; }

        /// <summary>
        /// Ordered collection of preferred UI cultures 
        /// </summary>
        IEnumerable<string> PreferredUICUltures { get; }

        /// <summary>
        /// Language used when no other language is chosen.
        /// </summary>
        bool IsDefault { get; }
    }
}
