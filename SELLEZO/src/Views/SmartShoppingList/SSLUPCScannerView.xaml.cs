/*
 * Popup hosting a barcode scanner for a shopping list. The constructor binds a new view model
 * (given the list and the scan origin, "List" by default) and hands it this page. It then replaces
 * the scanner overlay with dimmed bands around a clear window framed in white, plus bottom text.
 * OnAppearing subscribes the view model to its messages, and OnDisappearing stops scanning and
 * unsubscribes.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLUPCScannerView : SSLPopupPage
    {
        /// <summary>
        /// Get-only auto-property assigned once in the constructor and then used by the lifecycle
        /// overrides.
        /// </summary>
        SSLUPCScannerViewModel viewModel { get; }

        public SSLUPCScannerView(ShoppingListDisplay shoppingListDisplay, string scanFrom = "List")
        {
            InitializeComponent();

            this.BindingContext = viewModel = new SSLUPCScannerViewModel(shoppingListDisplay, scanFrom);
            viewModel.CurrentPage = this;

            // The overlay is only rebuilt when InitializeComponent produced it.
            if (overlay != null)
            {
                CustomiseOverLay();
            }

            // iOS uses the view model's page colour; other platforms get a transparent background.
            this.BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(viewModel.PageBackColor) : this.BackgroundColor = Color.Transparent;
            NavigationPage.SetHasNavigationBar(this, false);
        }
        /// <summary>
        /// Rebuilds the overlay as a 5 by 5 grid. Rows are 198, 2, 200, 2 and the remaining height;
        /// columns are 24, 2, the remaining width, 2 and 24. On a 375-wide screen the clear window
        /// at row 2, column 2 is 375-24-2-2-24 = 323 wide and 200 high, and no view is placed in
        /// it.
        /// </summary>
        void CustomiseOverLay()
        {
            Grid grid = overlay;
            // Removes the overlay's existing children so only the views added below remain.
            grid.Children.Clear();
            grid.RowDefinitions = new RowDefinitionCollection();
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(198) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(200) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            grid.ColumnDefinitions = new ColumnDefinitionCollection();
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(24) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(24) });

            // Zero spacing keeps the 2-unit lines flush against the bands.
            grid.RowSpacing = 0;
            grid.ColumnSpacing = 0;

            // The arguments after the view are row, column, row span and column span. This is the
            // top dimmed band: row 0 across all five columns.
            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Opacity = 0.5d
            }, 0, 0, 1, 5);

            // Top white edge, in row 1 over the middle column only; the next view is the bottom
            // edge in row 3.
            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HeightRequest = 2
            }, 1, 2, 1, 1);

            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HeightRequest = 2
            }, 3, 2, 1, 1);

            // Left white edge in column 1, spanning rows 1 to 3, so it is 2+200+2 = 204 high and
            // meets both horizontal edges.
            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                WidthRequest = 2
            }, 1, 1, 3, 1);

            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                WidthRequest = 2
            }, 1, 3, 3, 1);

            // Dimmed 24-wide strip to the left of the window, in rows 1 to 3; the next view
            // mirrors it on the right in column 4.
            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Opacity = 0.5d
            }, 1, 0, 3, 1);

            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Opacity = 0.5d
            }, 1, 4, 3, 1);

            // Bottom dimmed area across all columns, filling whatever height remains below the
            // fixed 402 units.
            AddChild(grid, new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Opacity = 0.5d
            }, 4, 0, 1, 5);

            // Added after the bottom band so it draws over it, showing the overlay's BottomText at
            // the top of row 4. On Android the font is given as file#family; other platforms use
            // the font name.
            AddChild(grid, new Label()
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                Text = overlay.BottomText,
                Margin = new Thickness(50, 18),
                FontSize = 16,
                FontFamily = Device.RuntimePlatform == Device.Android ? "Asap-SemiBold.ttf#Asap" : "Asap-SemiBold"
            },
            4, 0, 1, 5);
        }

        /// <summary>
        /// Sets the attached row, column and span values before adding the view, so the grid places
        /// it in those cells.
        /// </summary>
        void AddChild(Grid grid, View view, int row, int column, int rowspan = 1, int columnspan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetRowSpan(view, rowspan);

            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnspan);

            grid.Children.Add(view);
        }

        protected override void OnDisappearing()
        {
            // Scanning is switched off before the page goes away; the unsubscribe then undoes what
            // OnAppearing subscribed.
            viewModel.IsScanningProperty = false;
            base.OnDisappearing();
            viewModel.UnSubscribeMessagingCenters();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, matched by the unsubscribe in OnDisappearing.
            viewModel.SubscribeMessagingCenters();
        }
    }
}
