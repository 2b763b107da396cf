namespace SELLEZO.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    /// <summary>
    /// Custom swipe view.
    /// </summary>
    public class CustomSwipeView : ContentView, ISwipeViewController
    {
        /// <summary>
        /// Left items property.
        /// </summary>
        public static readonly BindableProperty LeftItemsProperty = BindableProperty.Create(nameof(LeftItems), typeof(CustomSwipeItems), typeof(CustomSwipeView), null, propertyChanged: OnSwipeItemsChanged, defaultValueCreator: SwipeItemsDefaultValueCreator);

        /// <summary>
        /// Right items property.
        /// </summary>
        public static readonly BindableProperty RightItemsProperty = BindableProperty.Create(nameof(RightItems), typeof(CustomSwipeItems), typeof(CustomSwipeView), null, propertyChanged: OnSwipeItemsChanged, defaultValueCreator: SwipeItemsDefaultValueCreator);

        /// <summary>
        /// Top items property.
        /// </summary>
        public static readonly BindableProperty TopItemsProperty = BindableProperty.Create(nameof(TopItems), typeof(CustomSwipeItems), typeof(CustomSwipeView), null, propertyChanged: OnSwipeItemsChanged, defaultValueCreator: SwipeItemsDefaultValueCreator);

        /// <summary>
        /// Bottom items property.
        /// </summary>
        public static readonly BindableProperty BottomItemsProperty = BindableProperty.Create(nameof(BottomItems), typeof(CustomSwipeItems), typeof(CustomSwipeView), null, propertyChanged: OnSwipeItemsChanged, defaultValueCreator: SwipeItemsDefaultValueCreator);

        /// <summary>
        /// Is reset property.
        /// </summary>
        public static readonly BindableProperty IsResetProperty = BindableProperty.Create("IsReset", typeof(bool), typeof(CustomSwipeView), false, BindingMode.TwoWay, null);

        /// <summary>
        /// List item click command property.
        /// </summary>
        public static readonly BindableProperty ListItemClickCommandProperty = BindableProperty.Create("ListItemClickCommand",
          typeof(System.Windows.Input.ICommand),
          typeof(CustomSwipeView),
          null,
          BindingMode.TwoWay, null);

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SELLEZO.Controls.CustomSwipeView"/> class.
        /// </summary>
        public CustomSwipeView()
        {
        }

        /// <summary>
        /// Gets or sets the list item click command.
        /// </summary>
        /// <value>The list item click command.</value>
        public System.Windows.Input.ICommand ListItemClickCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(ListItemClickCommandProperty);
            }
            set { SetValue(ListItemClickCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the left items.
        /// </summary>
        /// <value>The left items.</value>
        public CustomSwipeItems LeftItems
        {
            get => (CustomSwipeItems)GetValue(LeftItemsProperty);
            set => SetValue(LeftItemsProperty, value);
        }

        /// <summary>
        /// Gets or sets the right items.
        /// </summary>
        /// <value>The right items.</value>
        public CustomSwipeItems RightItems
        {
            get => (CustomSwipeItems)GetValue(RightItemsProperty);
            set => SetValue(RightItemsProperty, value);
        }

        /// <summary>
        /// Gets or sets the top items.
        /// </summary>
        /// <value>The top items.</value>
        public CustomSwipeItems TopItems
        {
            get => (CustomSwipeItems)GetValue(TopItemsProperty);
            set => SetValue(TopItemsProperty, value);
        }

        /// <summary>
        /// Gets or sets the bottom items.
        /// </summary>
        /// <value>The bottom items.</value>
        public CustomSwipeItems BottomItems
        {
            get => (CustomSwipeItems)GetValue(BottomItemsProperty);
            set => SetValue(BottomItemsProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reset.
        /// </summary>
        /// <value><c>true</c> if is reset; otherwise, <c>false</c>.</value>
        public bool IsReset
        {
            get => (bool)GetValue(IsResetProperty);
            set => SetValue(IsResetProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open.
        /// </summary>
        /// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
        bool ISwipeViewController.IsOpen { get; set; }

        /// <summary>
        /// Occurs when swipe started.
        /// </summary>
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;

        /// <summary>
        /// Occurs when swipe changing.
        /// </summary>
        public event EventHandler<SwipeChangingEventArgs> SwipeChanging;

        /// <summary>
        /// Occurs when swipe ended.
        /// </summary>
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;

        /// <summary>
        /// Hidden from editor completion. Whatever listens for this event is what performs the
        /// open.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler<OpenSwipeEventArgs> OpenRequested;

        /// <summary>
        /// Raised by Close(). With no subscriber attached, the request is dropped.
        /// </summary>
        public event EventHandler CloseRequested;

        /// <summary>
        /// Raises the swipe started.
        /// </summary>
        /// <param name="args">Arguments.</param>
        void ISwipeViewController.SendSwipeStarted(SwipeStartedEventArgs args)
        {
            // Explicit interface members, so these events can only be raised by code holding the
            // view as ISwipeViewController.
            SwipeStarted?.Invoke(this, args);
        }

        /// <summary>
        /// Raises the swipe changing.
        /// </summary>
        /// <param name="args">Arguments.</param>
        void ISwipeViewController.SendSwipeChanging(SwipeChangingEventArgs args)
        {
            SwipeChanging?.Invoke(this, args);
        }

        /// <summary>
        /// Raises the swipe ended.
        /// </summary>
        /// <param name="args">Arguments.</param>
        void ISwipeViewController.SendSwipeEnded(SwipeEndedEventArgs args)
        {
            SwipeEnded?.Invoke(this, args);
        }

        /// <summary>
        /// Ons the binding context changed.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            // The base call runs first so this view's BindingContext is current before it is
            // copied down.
            base.OnBindingContextChanged();

            // Read once, so all four item collections receive the same context.
            object bindingContext = BindingContext;
            // Sides normally hold the collection created by the default value creator. These
            // checks only matter after a side is set to null.
            if (LeftItems != null)
                SetInheritedBindingContext(LeftItems, bindingContext);

            if (RightItems != null)
                SetInheritedBindingContext(RightItems, bindingContext);

            if (TopItems != null)
                SetInheritedBindingContext(TopItems, bindingContext);

            if (BottomItems != null)
                SetInheritedBindingContext(BottomItems, bindingContext);
        }

        /// <summary>
        /// Swipe items default value creator.
        /// </summary>
        /// <returns>The items default value creator.</returns>
        private CustomSwipeItems SwipeItemsDefaultValueCreator()
        {
            // A default value creator gives each view its own collection. A plain default value
            // would be one instance shared by every view.
            return new CustomSwipeItems();
        }

        /// <summary>
        /// Swipe items default value creator.
        /// </summary>
        /// <returns>The items default value creator.</returns>
        /// <param name="bindable">Bindable.</param>
        private static object SwipeItemsDefaultValueCreator(BindableObject bindable)
        {
            // Static adapter with the signature the BindableProperty API needs for a default value
            // creator.
            return ((CustomSwipeView)bindable).SwipeItemsDefaultValueCreator();
        }

        /// <summary>
        /// Ons the swipe items changed.
        /// </summary>
        /// <param name="bindable">Bindable.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnSwipeItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is CustomSwipeItems swipeItems)
                ((CustomSwipeView)bindable).UpdateSwipeItemsParent(swipeItems);
        }

        /// <summary>
        /// Updates the swipe items parent.
        /// </summary>
        /// <param name="swipeItems">Swipe items.</param>
        private void UpdateSwipeItemsParent(CustomSwipeItems swipeItems)
        {
            // Expects a non-null collection. The parent is claimed only when unset, so a
            // collection already owned elsewhere keeps its parent.
            if (swipeItems.Parent is null)
            {
                swipeItems.Parent = this;
            }

            // Runs only when a side's collection is replaced. Items added to a collection
            // afterwards are not parented here.
            foreach (var item in swipeItems)
            {
                // Non-Element entries are skipped. Elements that already have a parent keep it,
                // which leaves a chain of item, then collection, then view.
                if (item is Xamarin.Forms.Element element && element.Parent is null)
                {
                    element.Parent = swipeItems;
                }
            }
        }

        /// <summary>
        /// Ons the list item click.
        /// </summary>
        public void PerformListViewItemClick()
        {
            // The search starts at this view's Parent. The view must sit inside a ViewCell, or the
            // result is null and the next line throws.
            var cell = this.FindParentOfType<Xamarin.Forms.ViewCell>(this) as Xamarin.Forms.ViewCell;

            // The parameter is the enclosing cell's BindingContext, the row's item, not this
            // view's own context.
            ListItemClickCommand?.Execute(cell.BindingContext);
        }

        /// <summary>
        /// Finds the parent of type.
        /// </summary>
        /// <returns>The parent of type.</returns>
        /// <param name="element">Element.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public Element FindParentOfType<T>(Element element)
        {
            // Reaching the root without a match ends the walk with null.
            if (element == null)
                return null;

            // Only ancestors are tested, never the element passed in, even if it is a T.
            if (element.Parent is T)
                return element.Parent;

            // One call per level of the element tree.
            return FindParentOfType<T>(element.Parent);
        }

        /// <summary>
        /// Triggers the OpenRequested event which SwipeView in the native side will
        /// listen in order to the open the swipe.
        /// </summary>
        /// <param name="openSwipeItem">Swipe side to open</param>
        public void Open(OpenSwipeItem openSwipeItem)
        {
            // With no subscriber attached, the request does nothing.
            OpenRequested?.Invoke(this, new OpenSwipeEventArgs(openSwipeItem));
        }

        /// <summary>
        /// Sends a request to close the SwipeView
        /// </summary>
        public void Close()
        {
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
