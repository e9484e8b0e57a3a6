/*
 * Abstract base for menu items: subclasses supply identity, placement, text and icon; CanExecute
 * defaults to true, and Execute and Initialize do nothing unless overridden.
 */
using System;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class MenuItemBase : IMenuItem
    {
        public abstract string Name { get; }
        public abstract string ParentMenuName { get; }
        public abstract string DisplayName { get; }
        public abstract double OrderIndex { get; }
        public abstract ImageSource Icon { get; }

        public virtual bool CanExecute => true;
        public virtual void Execute()
        {
            return;
        }

        public event EventHandler CanExecuteChanged;
        protected void RaiseCanExecuteChanged()
        {
            // Copying the delegate first keeps a concurrent unsubscribe from nulling it between
            // the check and the call.
            var handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public virtual void Initialize()
        {
            return;
        }
    }
}
