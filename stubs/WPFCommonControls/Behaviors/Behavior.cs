// Stand-in for Microsoft.Xaml.Behaviors (not served by the registry here): Behavior<T> attached to
// an element through the Interaction.Behaviors collection.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    // Freezable, in a FreezableCollection set on the element, so that bindings on a behavior's
    // properties see the element's DataContext.
    public abstract class Behavior : Animatable
    {
        internal abstract void Attach(DependencyObject element);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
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

        /// <summary>
        /// Nothing calls OnDetaching in this stub, because the collection only attaches added
        /// behaviors; Microsoft.Xaml.Behaviors detaches a behavior when it is removed from the
        /// collection.
        /// </summary>
        protected virtual void OnDetaching() { }
    }

    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal DependencyObject Owner;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                foreach (Behavior item in e.NewItems ?? new Behavior[0])
                    item.Attach(Owner);
            };
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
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
