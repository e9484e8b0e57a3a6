// Stands in for the Xceed toolkit's typed input boxes: a text box that holds a value of T, or null.
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public abstract class ValueTextBox<T> : TextBox where T : struct
    {
        private T? _value;
        private bool _showing;

        /// <summary>Null while the text is empty or can't be read.</summary>
        public T? Value
        {
            get => _value;
            set
            {
                _value = value.HasValue ? Coerce(value.Value) : (T?)null;
                Show();
            }
        }

        protected abstract string Format(T value);

        protected abstract bool TryParse(string text, out T value);

        protected virtual T Coerce(T value) => value;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!_showing)
            {
                _value = TryParse(Text, out var value) ? Coerce(value) : (T?)null;
            }
        }

        /// <summary>On leaving the box the text is rewritten from the value read.</summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            Show();
        }

        private void Show()
        {
            _showing = true;
            Text = _value.HasValue ? Format(_value.Value) : "";
            _showing = false;
        }
    }
}
