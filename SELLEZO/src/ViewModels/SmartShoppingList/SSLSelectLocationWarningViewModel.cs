/*
 * Backs the popup that warns no store is selected and can open store selection. The constructor
 * stores which screen the store change started from. On "selectlocation" that value is written to
 * HTTPStrings.ChangeStore, SelectStorePage is pushed as a modal page, and the warning popup is
 * then closed. "cancel" only closes the popup.
 */
using System;
using System.Windows.Input;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.Views;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLSelectLocationWarningViewModel : SSLViewModel
    {
        private ChangeStoreFrom changeStoreFrom;

        /// <summary>
        /// The popup's command
        /// </summary>
        private ICommand genericCommand;

        /// <summary>
        /// Joins two localized strings with a theme banner text between them, rebuilt on every
        /// read.
        /// </summary>
        public string SelectLocationHeader
        {
            get => $"{TranslateExtension.ProvideValue("SSLPage33Favorite")}{Constants.Themes.ElveMex.BannerTxt}{TranslateExtension.ProvideValue("SSLPage34StoreNotSelected")}";
        }

        /// <summary>
        /// Built the same way as the header, from two other localized strings.
        /// </summary>
        public string SelectLocationMessage
        {
            get => $"{TranslateExtension.ProvideValue("SSLPage35Preferred")}{Constants.Themes.ElveMex.BannerTxt}{TranslateExtension.ProvideValue("SSLPage36StoreContinue")}";
        }

        /// <summary>
        /// Origin of the store change, copied into HTTPStrings.ChangeStore when the user chooses to
        /// select a store.
        /// </summary>
        public ChangeStoreFrom ChangeStoreFrom
        {
            get => changeStoreFrom;
            set
            {
                SetProperty(ref changeStoreFrom, value);
            }
        }

        public ICommand GenericCommand
        {
            get
            {
                if (genericCommand is null)
                {
                    genericCommand = new Command(GenericActionMethod);
                }

                return genericCommand;
            }
        }

        public SSLSelectLocationWarningViewModel(ChangeStoreFrom page)
        {
            changeStoreFrom = page;
        }

        /// <summary>
        /// Generic action method to handle cancelling and opening the store selection
        /// </summary>
        /// <param name="commandParameter"></param>
        public async void GenericActionMethod(object commandParameter)
        {
            // If SetClicked returns true, the call ends; past this check, ClickDone in finally
            // always runs with the same key.
            if (elm.SetClicked("GenericActionMethod"))
            {
                return;
            }

            try
            {
                if (commandParameter is string command)
                {
                    switch (command)
                    {
                        case "cancel":
                            await PopupNavigation.Instance.PopAsync(false);
                            break;

                        case "selectlocation":

                            // Runs only while a popup is open. The origin is set first so it is
                            // already in place when SelectStorePage is built and shown, and the
                            // warning is popped only after the modal push.
                            if (PopupNavigation.Instance.PopupStack.Count > 0)
                            {
                                HTTPStrings.ChangeStore = changeStoreFrom;

                                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(false), false);
                                await PopupNavigation.Instance.PopAsync(false);
                            }

                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, "An error has occured.", true, "GenericActionMethod");
            }
            finally
            {
                elm.ClickDone("GenericActionMethod");
            }
        }
    }
}
