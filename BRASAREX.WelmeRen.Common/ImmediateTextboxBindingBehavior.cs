/*
 * Pushes a TextBox's Text binding to its source on every text change rather than at the binding's
 * own trigger; a TextBox without a Text binding is left alone.
 */
using System;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace BRASAREX.WelmeRen.Common
{
    public class ImmediateTextboxBindingBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += UpdateBinding;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= UpdateBinding;
        }

        private void UpdateBinding(object o, EventArgs e)
        {
            AssociatedObject.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
