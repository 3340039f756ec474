// Stand-in for Microsoft.Xaml.Behaviors (not served by the registry here): Behavior<T> attached to
// an element through the Interaction.Behaviors collection.
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : DependencyObject
    {
        internal abstract void Attach(DependencyObject element);
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        public T AssociatedObject { get; private set; }

        internal override void Attach(DependencyObject element)
        {
            AssociatedObject = (T)element;
            OnAttached();
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }

    public class BehaviorCollection : Collection<Behavior>
    {
        internal DependencyObject Owner;

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(Owner);
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (!(obj.GetValue(BehaviorsProperty) is BehaviorCollection behaviors))
            {
                behaviors = new BehaviorCollection { Owner = obj };
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
