/*
 * A reusable view that shows an optional header with a "see all" label above a CollectionView of
 * recipe items, all set through bindable properties. OnPropertyChanged matches the changed
 * property name and pushes most values into the child controls. ItemsSource and ItemDataTemplate
 * also have propertyChanged callbacks that set the same collection view properties, and TitleColor
 * is applied only by its callback. One TapGestureRecognizer carries SeeAllCommand and
 * SeeAllParameter and is re-attached to the label whenever either changes. Item taps run
 * ItemClickCommand in listView_SelectionChanged, which then clears the selection.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using SELLEZO.Controls;
using SELLEZO.Models.Recipes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recipes
{
    public partial class RecipeCarouselComponent : ContentView
    {
        /// <summary>
        /// One recognizer is kept for the control's whole life; changes update its Command and
        /// CommandParameter in place rather than creating a new one.
        /// </summary>
        TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();

        public RecipeCarouselComponent()
        {
            InitializeComponent();

            //Assiging properties to control from bindable properties
            HeaderLabel.Text = HeaderText;
            // Values read here are still the defaults from the BindableProperty.Create calls:
            // empty header text, both visibility flags true and a ListMargin of (0,16,0,0). Values
            // set later from XAML or bindings arrive through OnPropertyChanged.
            headerGrid.IsVisible = IsHeaderVisible;
            SeeAllLabel.IsVisible = IsSeeAllVisible;
            listView.Margin = this.ListMargin;

            // Both SeeAll values are null at this point, so the recognizer starts with no command
            // and no parameter until bindings set them.
            tapGestureRecognizer.Command = SeeAllCommand;
            tapGestureRecognizer.CommandParameter = SeeAllParameter;
            SeeAllLabel.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Runs on every property change of this view. The name is compared with each bindable
        /// property in turn, and only the first match is applied. Unlike the PopulateItems and
        /// PopulateItemTemplate callbacks, the ItemsSource and ItemDataTemplate branches here also
        /// pass a null value through to the list.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // A null propertyName makes each Equals comparison false, so nothing is updated.
            if (HeaderTextProperty.PropertyName.Equals(propertyName))
            {
                HeaderLabel.Text = HeaderText;
            }
            else if (ItemDataTemplateProperty.PropertyName.Equals(propertyName))
            {
                listView.ItemTemplate = ItemDataTemplate;
            }
            else if (ItemsSourceProperty.PropertyName.Equals(propertyName))
            {
                listView.ItemsSource = ItemsSource;
            }
            else if (SeeAllCommandProperty.PropertyName.Equals(propertyName))
            {
                //Clear SeeAll icon tap event and attach new event
                tapGestureRecognizer.Command = SeeAllCommand;
                // Removing before adding keeps a single copy of the recognizer on the label.
                // Remove simply returns false if the recognizer is not there.
                SeeAllLabel.GestureRecognizers.Remove(tapGestureRecognizer);
                SeeAllLabel.GestureRecognizers.Add(tapGestureRecognizer);

            }
            else if (SeeAllParameterProperty.PropertyName.Equals(propertyName))
            {
                //Clear SeeAll icon tap event and attach new event
                tapGestureRecognizer.CommandParameter = SeeAllParameter;
                // Same remove-then-add step as above, this time after the parameter changes.
                SeeAllLabel.GestureRecognizers.Remove(tapGestureRecognizer);
                SeeAllLabel.GestureRecognizers.Add(tapGestureRecognizer);
            }
            else if (ItemClickCommandProperty.PropertyName.Equals(propertyName))
            {
                //Assinging property and null check not required becaue assing occur in SelectionChanged event for avoiding wrong involdation of command.
            }
            else if (IsHeaderVisibleProperty.PropertyName.Equals(propertyName))
            {
                headerGrid.IsVisible = IsHeaderVisible;
            }
            else if (IsSeeAllVisibleProperty.PropertyName.Equals(propertyName))
            {
                SeeAllLabel.IsVisible = IsSeeAllVisible;
            }
            else if (ListHeightProperty.PropertyName.Equals(propertyName))
            {
                if (!string.IsNullOrWhiteSpace(ListHeight))
                {
                    listView.HeightRequest = Convert.ToDouble(ListHeight);
                }
            }
            else if (ListMarginProperty.PropertyName.Equals(propertyName))
            {
                listView.Margin = this.ListMargin;
            }
        }

        /// <summary>
        /// ItemClickCommand is read when the selection changes rather than cached, so the latest
        /// bound command runs. The selection is then cleared, so the same item can be tapped
        /// again; clearing it runs no command.
        /// </summary>
        void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var carouselCollection = sender as CollectionView;
            // The as-cast yields null when the sender is not a CollectionView, and the
            // null-conditional check then skips the block.
            if (carouselCollection?.SelectedItem != null)
            {
                ItemClickCommand?.Execute(carouselCollection.SelectedItem);
                carouselCollection.SelectedItem = null;
            }
        }

        /// <summary>
        /// Colour of the header text.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(propertyName: "TitleColor", typeof(Color), typeof(RecipeCarouselComponent), Color.Default, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
            ((RecipeCarouselComponent)bindable).HeaderLabel.TextColor = (Color)newValue);

        /// <summary>
        /// Setting this runs the callback above, which writes straight to HeaderLabel.TextColor.
        /// While the value stays at Color.Default the callback never fires, so the label keeps the
        /// colour its XAML gives it.
        /// </summary>
        public Color TitleColor
        {
            get { return (Color)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        /// <summary>
        /// Defaults to empty; OnPropertyChanged copies each change into HeaderLabel.
        /// </summary>
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(propertyName: "HeaderText", typeof(string), typeof(RecipeCarouselComponent), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Run by tapping the see-all label, with SeeAllParameter as its argument; while it is
        /// null, a tap runs nothing.
        /// </summary>
        public static readonly BindableProperty SeeAllCommandProperty = BindableProperty.Create(propertyName: "SeeAllCommand", typeof(ICommand), typeof(RecipeCarouselComponent), default(ICommand), BindingMode.TwoWay);

        public static readonly BindableProperty SeeAllParameterProperty = BindableProperty.Create(propertyName: "SeeAllParameter", typeof(RecipeCategory), typeof(RecipeCarouselComponent), default(RecipeCategory), BindingMode.TwoWay);

        /// <summary>
        /// The callback passes the old and new lists to PopulateItems, which uses only the new one.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(propertyName: "ItemsSource", typeof(IList), typeof(RecipeCarouselComponent), default(IList), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var thisView = ((RecipeCarouselComponent)bindable);
            thisView.PopulateItems(bindable, (IList)oldValue, (IList)newValue);
        });

        /// <summary>
        /// The callback passes both templates to PopulateItemTemplate, which uses only the new one.
        /// </summary>
        public static readonly BindableProperty ItemDataTemplateProperty = BindableProperty.Create(propertyName: "ItemDataTemplate", typeof(DataTemplate), typeof(RecipeCarouselComponent), default(DataTemplate), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ((RecipeCarouselComponent)bindable).PopulateItemTemplate(bindable, (DataTemplate)oldValue, (DataTemplate)newValue);
        });

        /// <summary>
        /// Read fresh in listView_SelectionChanged, with the selected item as argument; its branch
        /// in OnPropertyChanged is empty.
        /// </summary>
        public static readonly BindableProperty ItemClickCommandProperty = BindableProperty.Create(propertyName: "ItemClickCommand", typeof(ICommand), typeof(RecipeCarouselComponent), default(ICommand), BindingMode.TwoWay);

        public static readonly BindableProperty ItemSelectCommandProperty = BindableProperty.Create(propertyName: "ItemSelectCommand", typeof(ICommand), typeof(RecipeCarouselComponent), default(ICommand), BindingMode.TwoWay);


        public static readonly BindableProperty IsHeaderVisibleProperty = BindableProperty.Create(propertyName: "IsHeaderVisible", typeof(bool), typeof(RecipeCarouselComponent), true, BindingMode.OneWay);

        public static readonly BindableProperty IsSeeAllVisibleProperty = BindableProperty.Create(propertyName: "IsSeeAllVisible", typeof(bool), typeof(RecipeCarouselComponent), true, BindingMode.OneWay);

        /// <summary>
        /// Height is held as text rather than a number and parsed in OnPropertyChanged; the empty
        /// default leaves the list's height request unchanged.
        /// </summary>
        public static readonly BindableProperty ListHeightProperty = BindableProperty.Create(propertyName: "ListHeight", typeof(string), typeof(RecipeCarouselComponent), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// The default gives a top margin of 16 and no side or bottom margin; it is applied in the
        /// constructor and again on each change.
        /// </summary>
        public static readonly BindableProperty ListMarginProperty = BindableProperty.Create(propertyName: "ListMargin", typeof(Thickness), typeof(RecipeCarouselComponent), new Thickness(0, 16, 0, 0), BindingMode.OneWay);

        #region Public Properties
        public string ListHeight
        {
            get
            {
                return (string)GetValue(ListHeightProperty);
            }
            set
            {
                SetValue(ListHeightProperty, value);
            }
        }

        public Thickness ListMargin
        {
            get
            {
                return (Thickness)GetValue(ListMarginProperty);
            }
            set
            {
                SetValue(ListMarginProperty, value);
            }
        }

        public string HeaderText
        {
            get
            {
                return (string)GetValue(HeaderTextProperty);
            }
            set
            {
                SetValue(HeaderTextProperty, value);
            }
        }


        public bool IsHeaderVisible
        {
            get
            {
                return (bool)GetValue(IsHeaderVisibleProperty);
            }
            set
            {
                SetValue(IsHeaderVisibleProperty, value);
            }
        }

        public bool IsSeeAllVisible
        {
            get
            {
                return (bool)GetValue(IsSeeAllVisibleProperty);
            }
            set
            {
                SetValue(IsSeeAllVisibleProperty, value);
            }
        }



        public ICommand SeeAllCommand
        {
            get
            {
                return (ICommand)GetValue(SeeAllCommandProperty);
            }
            set
            {
                SetValue(SeeAllCommandProperty, value);
            }
        }



        /// <summary>
        /// The value is cast to RecipeCategory, so the see-all command receives a RecipeCategory or
        /// null.
        /// </summary>
        public RecipeCategory SeeAllParameter
        {
            get
            {
                return (RecipeCategory)GetValue(SeeAllParameterProperty);
            }
            set
            {
                SetValue(SeeAllParameterProperty, value);
            }
        }


        public ICommand ItemClickCommand
        {
            get
            {
                return (ICommand)GetValue(ItemClickCommandProperty);
            }
            set
            {
                SetValue(ItemClickCommandProperty, value);
            }
        }

        public ICommand ItemSelectCommand
        {
            get
            {
                return (ICommand)GetValue(ItemSelectCommandProperty);
            }
            set
            {
                SetValue(ItemSelectCommandProperty, value);
            }
        }

        public IList ItemsSource
        {
            get
            {
                return (IList)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public DataTemplate ItemDataTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemDataTemplateProperty);
            }
            set
            {
                SetValue(ItemDataTemplateProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Only newValue is used. A null value returns without touching the list, although
        /// OnPropertyChanged still assigns ItemsSource for the same change, null included.
        /// </summary>
        public void PopulateItems(BindableObject bindableObject, IList oldValue, IList newValue)
        {
            if (newValue == null)
                return;

            listView.ItemsSource = newValue;
        }

        public void PopulateItemTemplate(BindableObject bindableObject, DataTemplate oldValue, DataTemplate newValue)
        {
            // A null template is skipped here, the same way PopulateItems skips a null list.
            if (newValue == null)
                return;

            listView.ItemTemplate = newValue;
        }
    }
}
