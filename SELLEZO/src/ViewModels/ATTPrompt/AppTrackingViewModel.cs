/*
 * View model for a popup shown before the native App Tracking Transparency prompt. The constructor
 * loads localized texts and picks one header and description pair based on the static
 * AppTrackingPromptPage, so that value must be set before construction. NextCommand asks the
 * platform service whether the native prompt should appear. If not, it only closes the popup when
 * the popup is on top of the stack. If so, it awaits the native authorization, removes the popup
 * and a busy indicator from the top, and sends an analytics event when tracking is allowed.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views.ATTPromptPages;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Essentials;
using Xamarin.Forms;
using static SELLEZO.Constants.Themes;
using SELLEZO.Localization;
using SELLEZO.Helpers;


namespace SELLEZO.ViewModels.ATTPrompt
{
    public class AppTrackingViewModel : BaseViewModel
        {
        public string ButtonBackgroundColor => ElveMex.ThemeColor;

        /// <summary>
        /// Static and read only by the constructor. "A", "B" and "C" select text variants 1, 2 and
        /// 3. Null or whitespace selects variant 1, and any other value leaves the header and
        /// description null.
        /// </summary>
        public static string AppTrackingPromptPage { get; set; }

        public string ATTPrePermissionPageHeader { get; set; }

        public string ATTPrePermissionPageDescription { get; set; }

        public string ATTPrePermissionPageHeaderLine1 { get; set; }

        public string ATTPrePermissionPageHeaderLine2 { get; set; }

        public string ATTPrePermissionPageHeaderLine3 { get; set; }

        public string ATTPrePermissionPageDescriptionLine1 { get; set; }

        public string ATTPrePermissionPageDescriptionLine2 { get; set; }

        public string ATTPrePermissionPageDescriptionLine3 { get; set; }

        public string ATTPromptButtonText { get; set; }

        /// <summary>
        /// The command.
        /// </summary>
        public ICommand NextCommand { get; private set; }

        public AppTrackingViewModel()
        {
            NextCommand = new Command(ExecuteNextCommand);

            ATTPrePermissionPageHeaderLine1 = TranslateExtension.ProvideValue("ATTPrePermissionPageHeaderLine1");
            ATTPrePermissionPageHeaderLine2 = TranslateExtension.ProvideValue("ATTPrePermissionPageHeaderLine2");
            ATTPrePermissionPageHeaderLine3 = TranslateExtension.ProvideValue("ATTPrePermissionPageHeaderLine3");
            ATTPrePermissionPageDescriptionLine1 = TranslateExtension.ProvideValue("ATTPrePermissionPageDescriptionLine1");
            ATTPrePermissionPageDescriptionLine2 = TranslateExtension.ProvideValue("ATTPrePermissionPageDescriptionLine2");
            ATTPrePermissionPageDescriptionLine3 = TranslateExtension.ProvideValue("ATTPrePermissionPageDescriptionLine3");
            ATTPromptButtonText = TranslateExtension.ProvideValue("ATTPromptButtonText");


            // For example, "B" shows the second header and description lines. The value "D"
            // matches no branch, so both shown properties stay unset.
            if (!string.IsNullOrWhiteSpace(AppTrackingPromptPage))
            {
                if (AppTrackingPromptPage == "A")
                {
                    ATTPrePermissionPageHeader = ATTPrePermissionPageHeaderLine1;
                    ATTPrePermissionPageDescription = ATTPrePermissionPageDescriptionLine1;
                }
                else if (AppTrackingPromptPage == "B")
                {
                    ATTPrePermissionPageHeader = ATTPrePermissionPageHeaderLine2;
                    ATTPrePermissionPageDescription = ATTPrePermissionPageDescriptionLine2;
                }
                else if (AppTrackingPromptPage == "C")
                {
                    ATTPrePermissionPageHeader = ATTPrePermissionPageHeaderLine3;
                    ATTPrePermissionPageDescription = ATTPrePermissionPageDescriptionLine3;
                }
            }
            else
            {
                ATTPrePermissionPageHeader = ATTPrePermissionPageHeaderLine1;
                ATTPrePermissionPageDescription = ATTPrePermissionPageDescriptionLine1;
            }        
        }

        public void ExecuteNextCommand()
        {
            // When false, the native prompt is skipped and the command only closes the
            // pre-permission page.
            bool shouldShowATT = DependencyService.Get<IAppTrackingTransparencyService>().ShouldShowPrompt();

            if (!shouldShowATT)
            {
                // Only the topmost popup is checked. If another popup sits above the
                // pre-permission page, nothing is popped.
                if (PopupNavigation.Instance.PopupStack.LastOrDefault()?.GetType() == typeof(ATTPrePermissionPromptPage))
                {
                    // Not awaited, so the command returns before the pop animation finishes.
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            else
            {
                ShowNativeATT();
            }
        }

        //Show native ATT prompt
        private async void ShowNativeATT()
        {
            var response = await DependencyService.Get<IAppTrackingTransparencyService>().GetATTAuthorization();
            
            // The checks run after the native prompt returns and work top-down. With the prompt
            // page above the busy indicator, both are popped. With the indicator on top, only the
            // indicator is removed and the prompt page stays.
            if (PopupNavigation.Instance.PopupStack.LastOrDefault()?.GetType() == typeof(ATTPrePermissionPromptPage))
            {
                await PopupNavigation.Instance.PopAsync(true);
            }

            if (PopupNavigation.Instance.PopupStack.LastOrDefault()?.GetType() == typeof(SSLBusyIndicator))
            {
                await PopupNavigation.Instance.PopAsync(true);
            }

            // The event is sent only when the authorization result is true. A declined prompt
            // still closes the popups above but logs nothing.
            if (response)
            {
                Helpers.FirebaseEventHelper.SendAnalytics(Helpers.FirebaseEvent.att_user_accept, "");
            }
        }
    }

}
