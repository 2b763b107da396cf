using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;

namespace SELLEZO.Views.Tutorials
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListTutorialView : CustomContentView
    {
        public static readonly BindableProperty CloseCommandProperty =
            BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(SSLListTutorialView));

        /// <summary>
        /// Run by the tutorial's button with "GotIt"; the page binds its close command here.
        /// </summary>
        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public SSLListTutorialView()
        {
            // Must run first; named XAML elements stay null until it returns.
            InitializeComponent();
        }
    }
}
