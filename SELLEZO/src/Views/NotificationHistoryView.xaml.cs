/*
 * Custom content view for notification history; the code-behind only loads its XAML and sets no
 * binding context.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationHistoryView : CustomContentView
    {
        public NotificationHistoryView()
        {
            InitializeComponent();

        }
    }
}
