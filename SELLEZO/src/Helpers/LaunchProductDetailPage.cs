/*
 * Both overloads end in one popup push: a Product is first wrapped in a ProductDisplay, and the
 * ProductDisplay overload builds the details view from it.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Opens the product details popup for a product.
    /// </summary>
    public static class LaunchProductDetailPage
    {
        public static async Task LaunchWithProduct(ProductDisplay product)
        {
            await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(product));
        }

        public static Task LaunchWithProduct(Product product)
        {
            // The returned task is the push's own task, so a caller awaiting it waits for the
            // popup to be pushed.
            return LaunchWithProduct(new ProductDisplay(product));
        }
    }
}
