// Stands in for System.Windows.Interactivity's Interaction.Behaviors: the behaviors attached to an element.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorList", typeof(BehaviorCollection), typeof(Interaction));

        /// <summary>Behaviors added to the collection are attached to the element, removed ones detached.</summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += (o, e) =>
            {
                // A Clear raises Reset with null OldItems, so cleared behaviors stay attached in
                // this stub; the library's collection detaches them.
                foreach (Behavior behavior in e.OldItems ?? new Behavior[0])
                {
                    behavior.Detach();
                }
                foreach (Behavior behavior in e.NewItems ?? new Behavior[0])
                {
                    behavior.Attach(_owner);
                }
            };
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection(_owner);
    }
}
