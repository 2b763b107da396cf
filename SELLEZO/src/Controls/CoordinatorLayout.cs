using System;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A header (TopView) above scrolling content (BottomView). Both scroll together, so the
    /// header scrolls away first; each scroll raises OnScrollEventHandler and then
    /// OnExpansionEventHandler with how much of the header is still shown.
    /// </summary>
    public class CoordinatorLayout : ContentView
    {
        #region Bindable Properties
        public static readonly BindableProperty TopViewProperty = BindableProperty.Create(nameof(TopView), typeof(View), typeof(CoordinatorLayout), default(View), propertyChanged: (bindable, oldValue, newValue) => ((CoordinatorLayout)bindable).ArrangeViews());

        public static readonly BindableProperty BottomViewProperty = BindableProperty.Create(nameof(BottomView), typeof(View), typeof(CoordinatorLayout), default(View), propertyChanged: (bindable, oldValue, newValue) => ((CoordinatorLayout)bindable).ArrangeViews());

        public View TopView
        {
            get => (View)GetValue(TopViewProperty);
            set => SetValue(TopViewProperty, value);
        }

        public View BottomView
        {
            get => (View)GetValue(BottomViewProperty);
            set => SetValue(BottomViewProperty, value);
        }
        #endregion

        #region Events
        public event EventHandler<ScrollEventArgs> OnScrollEventHandler;

        public event EventHandler<ExpansionEventArgs> OnExpansionEventHandler;
        #endregion

        readonly StackLayout views = new StackLayout { Spacing = 0 };

        public CoordinatorLayout()
        {
            var scrollView = new CoordinatorLayoutScrollView { Content = views };
            scrollView.Scrolled += ScrollView_Scrolled;
            Content = scrollView;
        }

        void ArrangeViews()
        {
            views.Children.Clear();
            if (TopView != null)
            {
                views.Children.Add(TopView);
            }
            if (BottomView != null)
            {
                views.Children.Add(BottomView);
            }
        }

        /// <summary>
        /// Progress is 1 with the header fully shown and 0 once it has scrolled out; a header 300
        /// high scrolled by 90 gives 0.7. Without a measured header it stays 1.
        /// </summary>
        void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            OnScrollEventHandler?.Invoke(this, new ScrollEventArgs());

            double headerHeight = TopView?.Height ?? 0;
            double progress = headerHeight > 0 ? Math.Max(0, Math.Min(1, 1 - e.ScrollY / headerHeight)) : 1;
            OnExpansionEventHandler?.Invoke(this, new ExpansionEventArgs(progress));
        }
    }

    /// <summary>
    /// Raised on every scroll of a CoordinatorLayout.
    /// </summary>
    public class ScrollEventArgs : EventArgs
    {
    }

    /// <summary>
    /// How much of a CoordinatorLayout's header is shown, from 0 (none) to 1 (all).
    /// </summary>
    public class ExpansionEventArgs : EventArgs
    {
        public ExpansionEventArgs(double progress)
        {
            Progress = progress;
        }

        public double Progress { get; }
    }
}
