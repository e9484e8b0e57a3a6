using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Attached text id for XAML: the element shows that text of the current UI language (a text
    /// block as its Text, a content control as its Content).
    /// </summary>
    public static class UITextModule
    {
        public static readonly DependencyProperty TextKeysProperty = DependencyProperty.RegisterAttached(
            "TextKeys", typeof(Guid), typeof(UITextModule), new PropertyMetadata(Guid.Empty, TextKeysChanged));

        public static Guid GetTextKeys(DependencyObject element) => (Guid)element.GetValue(TextKeysProperty);

        public static void SetTextKeys(DependencyObject element, Guid value) => element.SetValue(TextKeysProperty, value);

        private static void TextKeysChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var text = IoC.Language?.Text((Guid)e.NewValue);
            if (element is TextBlock textBlock)
                textBlock.Text = text;
            else if (element is ContentControl control)
                control.Content = text;
        }
    }
}
