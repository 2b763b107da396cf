using SELLEZO.Services;
using SELLEZO.Services.Interfaces;
using SELLEZO.Helpers;
using SELLEZO.Models.Helpers;
using Xamarin.Forms;
using SELLEZO.Models;
using SELLEZO.Models.Requests;
using SELLEZO.Data;
using SELLEZO.Helpers.SQLite;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Resources.Localization;
using SELLEZO.Models.API;
namespace SELLEZO.Views.Shared
{ 
    public partial class PageBusyView: ContentView
    {
        /// <summary>
        /// A view with no code-behind logic; what it shows comes from its markup alone.
        /// </summary>
        public PageBusyView()
        {
            InitializeComponent();
        }
    }
}
