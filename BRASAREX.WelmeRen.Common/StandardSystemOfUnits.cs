/*
 * Describes the SI system of units under a fixed id, with its name in English or Russian by UI
 * language. It marks itself as the default system, and PreferredUICulture yields no cultures.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// International system (SI): pascals, cubic metres per second.
    /// </summary>
    public class StandardSystemOfUnits : ISystemOfUnits
    {
        public static readonly Guid IdValue = new Guid("6eb68cf4-2dc2-42de-992a-6ef573d03121");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Standard (SI)" : "Стандартная (СИ)";

        public IEnumerable<string> PreferredUICulture
        {
            get
            {
                yield break;
            }
        }

        public bool IsDefault => true;
    }
}
