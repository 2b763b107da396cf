/*
 * Code-behind for a shared content view that only loads its XAML layout and sets no binding
 * context.
 */
using SELLEZO.Services;
using SELLEZO.Helpers;
using Xamarin.Forms;
using SELLEZO.Models;
using SELLEZO.Data;
using SELLEZO.Models.SmartShoppingList;
namespace SELLEZO.Views.Shared
{ 
    public partial class PageBusyView: ContentView
    {
        public PageBusyView()
        {
            InitializeComponent();
        }
    }
}
