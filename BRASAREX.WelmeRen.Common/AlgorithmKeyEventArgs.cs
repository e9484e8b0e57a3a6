/*
 * Copies a WPF key event into a plain object for algorithms, and Create reads the modifiers from
 * the current keyboard state rather than from the event.
 */
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public class AlgorithmKeyEventArgs
    {
        public Key Key { get; set; }
        public ModifierKeys Modifiers { get; set; }

        public static AlgorithmKeyEventArgs Create(KeyEventArgs e)
        {
            return new AlgorithmKeyEventArgs
            {
                Key = e.Key,
                Modifiers = Keyboard.Modifiers
            };
        }
    }
}
