/*
 * Backs a popup page that lists list starters. It shows the collection given at construction,
 * closes the popup when the generic command receives "back", and opens a detail popup on an item
 * tap, choosing the detail view by runtime platform. Both handlers use an elm click key to stop
 * re-entry. They report exceptions through ErrorHelper instead of letting them leave the async
 * void methods.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Models.ListStarters;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.ListStarters;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Models;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.ViewModels.ListStarters
{
    /// <summary>
    /// View Model corresponding to List Starter See-All page.
    /// </summary>
    public class SSLListStarterSeeAllPageViewModel : SSLViewModel
    {
        /// <summary>
        /// Starts empty, but the constructor replaces it with the caller's instance, so later
        /// changes the caller makes to that same collection appear on this page.
        /// </summary>
        ObservableCollection<ListStarterDisplay> listStarterItems = new ObservableCollection<ListStarterDisplay>();
        public ObservableCollection<ListStarterDisplay> ListStarterItems
        {
            get => listStarterItems;
            set => SetProperty(ref listStarterItems, value);
        }

        private ICommand genericCommand;
        /// <summary>
        /// Handles generic click events such as ones in back button.
        /// </summary>
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethod));

        private ICommand itemClickCommand;
        /// <summary>
        /// Handles add button click. Navigates the user to list starter detail page.
        /// </summary>
        public ICommand ItemClickCommand => itemClickCommand ?? (itemClickCommand = new Command(ItemClickActionMethod));

        public SSLListStarterSeeAllPageViewModel(ObservableCollection<ListStarterDisplay> listStarterItems)
        {
            ListStarterItems = listStarterItems;
        }

        /// <summary>
        /// When SetClicked reports true the method returns before the try block, so ClickDone is
        /// not called on that path; only the string "back" does anything, other parameters fall
        /// through to the finally.
        /// </summary>
        private async void GenericActionMethod(object param)
        {
            if (elm.SetClicked("GenericActionMethod"))
            {
                return;
            }

            var apiType = Convert.ToString(param);

            try
            {

                switch (apiType)
                {
                    case "back":
                        await PopupNavigation.Instance.PopAsync();
                        break;
                    default: break;
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "GenericActionMethod");
            }
            finally
            {
                elm.ClickDone("GenericActionMethod");
            }
        }

        private async void ItemClickActionMethod(object param)
        {


            if (elm.SetClicked("ItemClickActionMethod"))
            {
                return;
            }

            try
            {

                // Parameters that are not a ListStarterDisplay are ignored; the push passes false
                // for animation.
                if (param is ListStarterDisplay item)
                {
                    // iOS gets ListStarterDetailView; every other platform gets the Android
                    // variant.
                    if(Device.RuntimePlatform == Device.iOS)
                    {
                        await PopupNavigation.Instance.PushAsync(new ListStarterDetailView(item), false);
                    } else
                    {
                        await PopupNavigation.Instance.PushAsync(new ListStarterDetailViewAndroid(item), false);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "ItemClickActionMethod");
            }
            finally
            {
                elm.ClickDone("ItemClickActionMethod");
            }

        }
    }
}
