/*
 * Scrolls a ListView back to its first item whenever its ItemsSource is replaced. It also keeps
 * its own BindingContext in step with the ListView's, so its command property can be bound against
 * the page's view model.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace SELLEZO.Helpers.Behaviors
{

    public class ScrollTo : Behavior<ListView>
    {
        public static readonly BindableProperty ScrollToProperty = BindableProperty.Create("LoadMoreCommand", typeof(ICommand), typeof(ScrollTo), null, BindingMode.OneWay);

        public ICommand ScrollToCommand
        {
            get => (ICommand)GetValue(ScrollToProperty);
            set => SetValue(ScrollToProperty, value);
        }

        public ListView AssociatedObject { get; private set; }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);

            // Kept so the property-changed handler and OnBindingContextChanged can reach the
            // ListView; the setter is private, so only attaching sets it.
            AssociatedObject = bindable;

            bindable.BindingContextChanged += Bindable_BindingContextChanged;
            bindable.PropertyChanged += ListView_PropertyChanged;
        }

        void Bindable_BindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A behavior does not inherit its host's BindingContext, so copying it here lets
            // bindings on this behavior resolve against the ListView's view model.
            BindingContext = AssociatedObject.BindingContext;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= Bindable_BindingContextChanged;
            bindable.PropertyChanged -= ListView_PropertyChanged;
        }

        private void ListView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only assigning a new ItemsSource raises this property change, so items added to or
            // removed from the same collection do not cause a scroll.
            if (e.PropertyName == "ItemsSource")
            {
                // A source that is not an IList, such as a plain IEnumerable, gives null and is
                // not scrolled, and an empty list is skipped as well.
                var list = AssociatedObject.ItemsSource as IList;
                try
                {
                    if (list != null && list.Count > 0)
                    {
                        AssociatedObject.ScrollTo(list[0], ScrollToPosition.Start, true);
                    }
                }
                catch (Exception ex)
                {
                    // An error from the scroll is logged here instead of escaping the
                    // PropertyChanged event handler.
                    ErrorHelper.LoggingError(ex, "An error occured", "Scroll to top failed.", "", nameof(ListView_PropertyChanged), true);
                }
            }
        }
    }
}
