/*
 * Grid-based coupon layout; its constructor only loads the XAML, so the markup holds all its
 * content.
 */
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    public partial class CouponTemplate : Grid
    {
        public CouponTemplate()
        {
            InitializeComponent();
        }
    }
}
