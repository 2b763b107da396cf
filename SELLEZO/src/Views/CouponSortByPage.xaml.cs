using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    /// <summary>
    /// Modal page for choosing how the coupon list is sorted; it works on the caller's view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponSortByPage : ContentPage
    {
        public CouponSortByPage(AllCouponsViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }
    }
}
