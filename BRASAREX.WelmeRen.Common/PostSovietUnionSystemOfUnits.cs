using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// System used in the post-Soviet mining practice: millimetres of water column, cubic metres per minute.
    /// </summary>
    public class PostSovietUnionSystemOfUnits : ISystemOfUnits
    {
        public static readonly Guid IdValue = new Guid("e11ea216-6927-427f-9abe-1a9274c30d68");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Post-Soviet" : "Принятая в СНГ";

        public IEnumerable<string> PreferredUICulture
        {
            get
            {
                yield return "ru-RU";
            }
        }

        public bool IsDefault => false;
    }
}
