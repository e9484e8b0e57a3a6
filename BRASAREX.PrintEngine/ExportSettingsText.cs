using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Texts of the print engine's export settings, bound by the shell's module; no window of the
    /// program shows them, so it holds none.
    /// </summary>
    public class ExportSettingsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds => Enumerable.Empty<Guid>();

        public string Text(Guid textId, Guid languageId)
        {
            return "";
        }
    }
}
