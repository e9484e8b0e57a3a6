/*
 * Pairs a keyboard shortcut with a flag marking whether it is the default one, and rejects a null
 * shortcut at construction.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    internal class KeyboardShortcutInfo
    {
        public KeyboardShortcutInfo(KeyboardShortcut shortcut)
        {
            if( shortcut == null )
            {
                throw new ArgumentNullException("shortcut");
            }
            this.Shortcut = shortcut;
        }

        public KeyboardShortcut Shortcut { get; private set; }

        public Boolean IsDefaultShortcut { get; set; }

        /// <summary>
        /// Shows the shortcut's own text followed by, for example, "(default=True)".
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0} (default={1})", this.Shortcut, this.IsDefaultShortcut);
        }
    }
}
