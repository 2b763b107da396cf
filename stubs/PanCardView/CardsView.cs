// Stands in for PanCardView.CardsView, CarouselView and CoverFlowView (PanCardView package).
using System;
using System.Collections;
using System.Collections.Specialized;
using PanCardView.Enums;
using PanCardView.EventArgs;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Shows one item of <see cref="ItemsSource"/> at a time: the view made from
    /// <see cref="ItemTemplate"/> for the selected item is the content. <see cref="Swipe"/> does what
    /// a finger's swipe does. Nothing is animated.
    /// </summary>
    public class CardsView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CardsView), default(IList),
            propertyChanged: (b, o, n) => ((CardsView)b).OnItemsSourceChanged((IList)o, (IList)n));

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CardsView)b).OnSelectedIndexChanged((int)o, (int)n));

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CardsView), default(object), BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CardsView)b).OnSelectedItemChanged(n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView), default(DataTemplate),
            propertyChanged: (b, o, n) => ((CardsView)b).UpdateContent());

        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>When set, swiping past the last item comes back to the first, and back.</summary>
        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        public int ItemsCount => ItemsSource?.Count ?? 0;

        public event EventHandler<ItemSwipedEventArgs> ItemSwiped;
        public event EventHandler<ItemAppearedEventArgs> ItemAppeared;

        /// <summary>Moves to the next item (left or up) or the previous one (right or down).</summary>
        public void Swipe(ItemSwipeDirection direction)
        {
            var count = ItemsCount;
            if (count == 0)
                return;
            var index = SelectedIndex;
            ItemSwiped?.Invoke(this, new ItemSwipedEventArgs(direction, index, index >= 0 && index < count ? ItemsSource[index] : null));

            var forward = direction == ItemSwipeDirection.Left || direction == ItemSwipeDirection.Up;
            var next = index + (forward ? 1 : -1);
            if (next >= count)
                next = IsCyclical ? 0 : count - 1;
            else if (next < 0)
                next = IsCyclical ? count - 1 : 0;
            SelectedIndex = next;
        }

        void OnItemsSourceChanged(IList oldItems, IList newItems)
        {
            if (oldItems is INotifyCollectionChanged oldNotify)
                oldNotify.CollectionChanged -= OnItemsChanged;
            if (newItems is INotifyCollectionChanged newNotify)
                newNotify.CollectionChanged += OnItemsChanged;
            SyncSelection();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => SyncSelection();

        /// <summary>Keeps the index inside the list and the selected item in step with it.</summary>
        void SyncSelection()
        {
            var count = ItemsCount;
            var index = count == 0 ? -1 : Math.Min(Math.Max(SelectedIndex, 0), count - 1);
            if (index != SelectedIndex)
                SelectedIndex = index;
            else
                OnSelectedIndexChanged(index, index);
        }

        void OnSelectedIndexChanged(int oldIndex, int newIndex)
        {
            var count = ItemsCount;
            var item = newIndex >= 0 && newIndex < count ? ItemsSource[newIndex] : null;
            if (!Equals(SelectedItem, item))
                SelectedItem = item;
            UpdateContent();
            if (item != null && oldIndex != newIndex)
            {
                var direction = oldIndex < 0 ? AnimationDirection.Current : newIndex > oldIndex ? AnimationDirection.Next : AnimationDirection.Prev;
                ItemAppeared?.Invoke(this, new ItemAppearedEventArgs(direction, newIndex, item));
            }
        }

        void OnSelectedItemChanged(object item)
        {
            var index = item == null || ItemsSource == null ? -1 : ItemsSource.IndexOf(item);
            if (index >= 0 && index != SelectedIndex)
                SelectedIndex = index;
        }

        /// <summary>
        /// This stub builds only the selected item's view and sets it as Content, unlike
        /// PanCardView's CardsView, which also keeps views for the neighbouring cards so they can
        /// be panned into sight. Nothing else is ever laid out here.
        /// </summary>
        void UpdateContent()
        {
            var item = SelectedItem;
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            if (item == null || template == null)
            {
                Content = null;
                return;
            }
            var view = template.CreateContent() as View;
            if (view != null)
                view.BindingContext = item;
            Content = view;
        }
    }

    /// <summary>A cards view laid out as a horizontal carousel.</summary>
    public class CarouselView : CardsView
    {
    }

    /// <summary>A carousel whose neighbouring cards peek in at the sides.</summary>
    public class CoverFlowView : CarouselView
    {
    }
}
