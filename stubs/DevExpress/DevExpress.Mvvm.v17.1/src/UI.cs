// Stand-in for DevExpress.Mvvm.UI: behaviors attached to a view through Interaction.Behaviors, and services that register in the view's view model.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject obj)
        {
            if (AssociatedObject == obj) return;
            if (AssociatedObject != null) throw new InvalidOperationException("The behavior is already attached.");
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null) return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        public new T AssociatedObject { get { return (T)base.AssociatedObject; } }
    }

    /// <summary>Attaches each behavior added to the element that owns the collection, and detaches each one removed.</summary>
    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        public BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior b in e.OldItems) b.Detach();
            if (e.NewItems != null)
                foreach (Behavior b in e.NewItems) b.Attach(_owner);
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (var b in this) b.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "Behaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
                obj.SetValue(BehaviorsProperty, behaviors = new BehaviorCollection(obj));
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>
    /// A service placed in a view's Interaction.Behaviors registers itself, under its Name, in the
    /// service container of the view's DataContext (a view model made by ViewModelSource).
    /// </summary>
    [RuntimeNameProperty("Name")]
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        public string Name { get; set; }

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Register(e.NewValue);
        }

        private void Register(object viewModel)
        {
            (viewModel as ISupportServices)?.ServiceContainer.RegisterService(Name, this);
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using System.Collections.Generic;
    using System.Windows.Media;

    public static class LayoutTreeHelper
    {
        /// <summary>Every element below the given one in the visual tree, depth first.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var c in GetVisualChildren(child)) yield return c;
            }
        }
    }
}
