/*
 * Backs the clean-up prompt popup with one command whose string parameter picks the action.
 * "cancel" closes only the top popup, while "manage" closes every popup and then broadcasts
 * "SetEditMode" from this view model. Any other parameter does nothing, and exceptions are
 * reported rather than rethrown.
 */
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLCleanUpPromptViewModel : SSLViewModel
    {
        ICommand genericCommand;
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));

        private async void GenericActionMethodAsync(object commandParameter)
        {
            // When SetClicked returns true the action is skipped; ClickDone sits in finally so it
            // runs on every exit, including after an exception.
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
                        MessagingCenter.Send(this, "SetEditMode");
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
