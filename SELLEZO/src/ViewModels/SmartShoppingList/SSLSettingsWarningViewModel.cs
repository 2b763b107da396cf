/*
 * Backs a warning popup shown when a limit is reached; the constructor picks header and message
 * texts for "MaxSSLLists" or "MaxProductsInSSL" and inserts the count. Its single command closes
 * the top popup on "cancel". On "manage" it closes every popup and, for the list limit only,
 * switches to the shopping list tab when coming from the home page and then broadcasts
 * "SetEditMode".
 */
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Views;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Constants;
using SELLEZO.Helpers;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLSettingsWarningViewModel : SSLViewModel
    {
        /// <summary>
        /// Kept so the manage action can tell which limit the popup was opened for.
        /// </summary>
        string warningType;

        string headerText;
        public string HeaderText
        {
            get => headerText;
            set
            {
                headerText = value;
                NotifyPropertyChanged(nameof(HeaderText));
            }
        }

        string messageText1;
        public string MessageText1
        {
            get => messageText1;
            set
            {
                messageText1 = value;
                NotifyPropertyChanged(nameof(MessageText1));
            }
        }

        string messageText2;
        public string MessageText2
        {
            get => messageText2;
            set
            {
                messageText2 = value;
                NotifyPropertyChanged(nameof(MessageText2));
            }
        }

        ICommand genericCommand;
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));

        public SSLSettingsWarningViewModel(string warningType, int count)
        {
            SetHeaderAndMessages(warningType, count);
        }

        void SetHeaderAndMessages(string warningType, int count)
        {
            this.warningType = warningType;

            // The count goes into the first message for the list limit and into the second for the
            // product limit; any other type leaves all three texts null.
            switch(warningType)
            {
                case "MaxSSLLists":
                    HeaderText = Strings.MAX_LISTS_HEADER;
                    MessageText1 = string.Format(Strings.MAX_LISTS_MESSAGE1, count);
                    MessageText2 = Strings.MAX_LISTS_MESSAGE2;
                    break;
                case "MaxProductsInSSL":
                    HeaderText = Strings.MAX_PRODUCTS_HEADER;
                    MessageText1 = Strings.MAX_PRODUCTS_MESSAGE1;
                    MessageText2 = string.Format(Strings.MAX_PRODUCTS_MESSAGE2, count);
                    break;
            }
        }

        /// <summary>
        /// SetClicked and ClickDone guard this command the same way as the other popups, with
        /// ClickDone in finally.
        /// </summary>
        private async void GenericActionMethodAsync(object commandParameter)
        {
            if (elm.SetClicked(nameof(GenericActionMethodAsync)))
                return;

            try
            {
                switch (commandParameter as string)
                {
                    case "cancel":
                        await PopupNavigation.Instance.PopAsync(false);
                        break;

                    case "manage":
                        await PopupNavigation.Instance.PopAllAsync(false);
                        if (warningType == "MaxSSLLists")
                        {
                            // The tab is switched and the home flag cleared only when coming from
                            // the home page; otherwise SetEditMode is sent straight away.
                            if (HomePageViewModel.IsHomePage)
                            {
                                HomePageViewModel.IsHomePage = false;
                                // If the main page is not a MainPage the method returns before
                                // sending SetEditMode, though finally still calls ClickDone.
                                if (!(Application.Current.MainPage is MainPage mainPage))
                                    return;

                                mainPage.CurrentPage = mainPage.Children[mainPage.SSLTabIndex];
                            }

                            MessagingCenter.Send(this, "SetEditMode");
                        }
                        // For "MaxProductsInSSL", manage only closes the popups.
                        break;
                }
            }
            catch (System.Exception ex)
            {
                ex.ReportError(false);
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethodAsync));
            }
        }
    }
}
