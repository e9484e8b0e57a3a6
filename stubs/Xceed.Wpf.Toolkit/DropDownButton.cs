// Stands in for Xceed.Wpf.Toolkit.DropDownButton: a button that opens its drop-down content below it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// This stub keeps the open state in ToggleButton's IsChecked; Xceed's DropDownButton derives
    /// from ContentControl and has IsOpen as its own dependency property.
    /// </summary>
    public class DropDownButton : ToggleButton
    {
        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent(
            "Opened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DropDownButton));

        private readonly ContentControl _dropDown = new ContentControl();
        private readonly Popup _popup;

        public DropDownButton()
        {
            _popup = new Popup { Child = _dropDown, PlacementTarget = this, StaysOpen = false };
            _popup.Closed += (o, e) => IsChecked = false;
            // The drop-down takes the button's data context and routes its events through the button.
            AddLogicalChild(_popup);
        }

        public object DropDownContent
        {
            get => _dropDown.Content;
            set => _dropDown.Content = value;
        }

        public bool IsOpen
        {
            get => IsChecked == true;
            set => IsChecked = value;
        }

        public event RoutedEventHandler Opened
        {
            add => AddHandler(OpenedEvent, value);
            remove => RemoveHandler(OpenedEvent, value);
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            _popup.IsOpen = true;
            RaiseEvent(new RoutedEventArgs(OpenedEvent, this));
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            _popup.IsOpen = false;
        }
    }
}
