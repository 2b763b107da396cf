using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Controls
{
    /// <summary>
    /// One category type of the recipe filter: a header that opens and closes the list of its
    /// categories, each with a check box. Its BindingContext is a CategoryTypeDisplay.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpanderWithListViewControl : ContentView
    {
        /// <summary>
        /// Run with the category whenever one of the check boxes changes.
        /// </summary>
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(ExpanderWithListViewControl), default(ICommand));

        public ICommand SelectionChangedCommand
        {
            get => (ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }

        public ExpanderWithListViewControl()
        {
            InitializeComponent();
        }

        void Header_Tapped(object sender, System.EventArgs e)
        {
            categoriesList.IsVisible = !categoriesList.IsVisible;
        }

        void Category_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var category = (sender as BindableObject)?.BindingContext;
            if (category != null && SelectionChangedCommand?.CanExecute(category) == true)
            {
                SelectionChangedCommand.Execute(category);
            }
        }
    }
}
