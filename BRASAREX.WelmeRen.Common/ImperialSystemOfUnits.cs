using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Imperial (US) system: inches of water column, cubic feet per minute.
    /// </summary>
    public class ImperialSystemOfUnits : ISystemOfUnits
    {
        public static readonly Guid IdValue = new Guid("4b48a2ea-49c9-45d5-9805-a96236ff4394");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Imperial" : "Английская";

        public IEnumerable<string> PreferredUICulture
        {
            get
            {
                yield return "en-US";
            }
        }

        public bool IsDefault => false;
    }
}
