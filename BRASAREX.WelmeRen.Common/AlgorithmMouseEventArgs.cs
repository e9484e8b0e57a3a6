/*
 * Plain carrier of mouse state for algorithms: two pointer positions, the click count and the
 * state of the left, right and middle buttons.
 */
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public class AlgorithmMouseEventArgs
    {
        public Point NavigatorMouseLocation { get; set; }
        public Point MouseLocation { get; set; }
        public int ClickCount { get; set; }
        public MouseButtonState LeftButton { get; set; }
        public MouseButtonState RightButton { get; set; }
        public MouseButtonState MiddleButton { get; set; }
    }
}
