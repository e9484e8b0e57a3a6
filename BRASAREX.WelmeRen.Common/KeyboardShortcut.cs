/*
 * Describes a keyboard shortcut bound to a shell command and stores it as one XML element. The
 * attributes hold the ids, the keys as integer codes and the three modifier flags. ReadXml
 * tolerates missing attributes: it falls back to a fresh id, a default command id, Key.None and no
 * modifiers. WriteXml omits the second key when there is none. Equality and hashing ignore Id and
 * ShellCommandId, so two shortcuts bound to different commands compare equal when they use the
 * same keys.
 */
using System;
using System.Text;
using System.Windows.Input;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Shortcut of a shell command: one key, or two keys pressed quickly one after the other,
    /// with optional modifiers. Two shortcuts are equal when their keys and modifiers are.
    /// </summary>
    public class KeyboardShortcut : IXmlSerializable
    {
        /// <summary>
        /// Name of the element that WriteXml writes.
        /// </summary>
        public const string XmlNode = "shortcut";

        /// <summary>
        /// Longest pause, in milliseconds, between the two keys of a shortcut.
        /// </summary>
        public const double CommandLetterMaxTimeDelta = 1000;

        private const string IdAttribute = "id";
        private const string ShellCommandIdAttribute = "commandId";
        private const string FirstKeyAttribute = "first";
        private const string SecondKeyAttribute = "second";
        private const string AltAttribute = "alt";
        private const string ControlAttribute = "ctrl";
        private const string ShiftAttribute = "shift";

        /// <summary>
        /// Every new shortcut gets a fresh Id. ReadXml later replaces it with the stored id when
        /// one exists.
        /// </summary>
        public KeyboardShortcut()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public Guid ShellCommandId { get; set; }

        public Key FirstKey { get; set; }

        /// <summary>
        /// Null for a one-key shortcut.
        /// </summary>
        public Key? SecondKey { get; set; }

        public bool HasAltModifier { get; set; }

        public bool HasControlModifier { get; set; }

        public bool HasShiftModifier { get; set; }

        /// <summary>
        /// Modifier keys alone can't be a letter of a shortcut.
        /// </summary>
        public static bool KeyIsValidForShortcutLetter(Key key)
        {
            // Both left and right variants of each modifier and both Windows keys are rejected.
            // Key.System is rejected too, because WPF reports it for keys pressed together with
            // Alt.
            switch (key)
            {
                case Key.None:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LWin:
                case Key.RWin:
                case Key.System:
                    return false;
                default:
                    return true;
            }
        }

        public override bool Equals(object obj)
        {
            // Id and ShellCommandId are left out, so equality tells whether two shortcuts would
            // clash on the keyboard whatever commands they run.
            return obj is KeyboardShortcut other
                   && other.FirstKey == FirstKey
                   && other.SecondKey == SecondKey
                   && other.HasAltModifier == HasAltModifier
                   && other.HasControlModifier == HasControlModifier
                   && other.HasShiftModifier == HasShiftModifier;
        }

        public override int GetHashCode()
        {
            // Only the keys are hashed, which stays consistent with Equals because equal shortcuts
            // have equal keys. Shortcuts that differ only in modifiers share a hash but remain
            // unequal. A one-key shortcut mixes in -1 for the missing second key.
            return ((int)FirstKey * 397) ^ (SecondKey.HasValue ? (int)SecondKey.Value : -1);
        }

        /// <summary>
        /// For example "Ctrl+D, 1".
        /// </summary>
        public override string ToString()
        {
            // Modifiers are always written in the order Ctrl, Shift, Alt, whatever order they were
            // pressed in.
            var result = new StringBuilder();
            if (HasControlModifier)
                result.Append("Ctrl+");
            if (HasShiftModifier)
                result.Append("Shift+");
            if (HasAltModifier)
                result.Append("Alt+");
            result.Append(KeyStr(FirstKey));
            if (SecondKey.HasValue)
                result.Append(", ").Append(KeyStr(SecondKey.Value));
            return result.ToString();
        }

        private static string KeyStr(Key key)
        {
            // Digit keys D0 to D9 print as their digit, so Key.D1 gives "1" rather than "D1". All
            // other keys print their enum name.
            return key >= Key.D0 && key <= Key.D9 ? ((int)(key - Key.D0)).ToString() : key.ToString();
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            reader.ReadXmlTag(() =>
            {
                // A missing id attribute is replaced by a new Guid rather than left at its
                // default.
                Id = reader.ReadGuidAttribute(IdAttribute, false) ?? Guid.NewGuid();
                ShellCommandId = reader.ReadGuidAttribute(ShellCommandIdAttribute).GetValueOrDefault();
                FirstKey = (Key)reader.ReadIntAttribute(FirstKeyAttribute).GetValueOrDefault();
                // The second key is optional. Without the attribute SecondKey stays null, which
                // matches WriteXml skipping the attribute for one-key shortcuts.
                SecondKey = (Key?)reader.ReadIntAttribute(SecondKeyAttribute, false);
                // A missing modifier attribute means that modifier is off.
                HasAltModifier = reader.ReadBoolAttribute(AltAttribute, false) ?? false;
                HasControlModifier = reader.ReadBoolAttribute(ControlAttribute, false) ?? false;
                HasShiftModifier = reader.ReadBoolAttribute(ShiftAttribute, false) ?? false;
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            writer.WriteXmlTag(XmlNode, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(ShellCommandIdAttribute, ShellCommandId.ToString());
                // Keys are written as integer codes, which ReadXml casts back to Key.
                writer.WriteAttributeString(FirstKeyAttribute, ((int)FirstKey).ToString());
                if (SecondKey.HasValue)
                    writer.WriteAttributeString(SecondKeyAttribute, ((int)SecondKey.Value).ToString());
                writer.WriteAttributeString(AltAttribute, HasAltModifier.ToString());
                writer.WriteAttributeString(ControlAttribute, HasControlModifier.ToString());
                writer.WriteAttributeString(ShiftAttribute, HasShiftModifier.ToString());
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
