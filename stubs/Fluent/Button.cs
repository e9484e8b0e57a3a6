// Stands in for Fluent.Button: a button that shows an icon beside its header.
using System.Windows.Controls;
using System.Windows.Media;

namespace Fluent
{
    public class Button : System.Windows.Controls.Button
    {
        private readonly ContentPresenter _icon = new ContentPresenter();
        private readonly ContentPresenter _header = new ContentPresenter();

        public Button()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(_icon);
            panel.Children.Add(_header);
            Content = panel;
        }

        /// <summary>A dependency property, so that ribbons may bind it.</summary>
        public static readonly System.Windows.DependencyProperty HeaderProperty = System.Windows.DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(Button),
            new System.Windows.PropertyMetadata(null, (d, e) => ((Button)d)._header.Content = e.NewValue));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>An image element, or an image source shown at 16 by 16.</summary>
        public object Icon
        {
            get => _icon.Content;
            set => _icon.Content = value is ImageSource source ? new Image { Source = source, Width = 16, Height = 16 } : value;
        }
    }
}
