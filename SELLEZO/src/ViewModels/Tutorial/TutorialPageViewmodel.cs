/*
 * Provides the bindable header, subheader and step list for a tutorial popup, plus a dismiss
 * command that closes every open popup at once.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SELLEZO.Helpers;
using SELLEZO.Models.Tutorial;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Tutorial
{
    public class TutorialPageViewmodel : BaseViewModel
    {
        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                NotifyPropertyChanged(nameof(Header));
            }
        }

        private string _subHeader;
        public string SubHeader
        {
            get { return _subHeader; }
            set
            {
                _subHeader = value;
                NotifyPropertyChanged(nameof(SubHeader));
            }
        }

        /// <summary>
        /// Public backing field for Steps; assigning the field directly skips the change
        /// notification that the property raises.
        /// </summary>
        public ObservableCollection<TutorialContent> steps;
        public ObservableCollection<TutorialContent> Steps
        {
            get { return steps; }
            set
            {
                steps = value;
                NotifyPropertyChanged(nameof(Steps));
            }
        }

        public ICommand DismissCommand { private set; get; }

        public TutorialPageViewmodel()
        {
            // The command calls an async void method, so a tap starts the close and returns before
            // the popups are gone.
            DismissCommand = new Command(ExecuteDismissCommand);
        }
        //Close popup view of TutorialPopupview
        public async void ExecuteDismissCommand()
        {
            try
            {
                // The close is attempted only when at least one popup is open; PopAllAsync removes
                // the whole stack, not just the tutorial popup, and any error is logged rather
                // than shown.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in closing dismisscommand", "Error in closing dismisscommand");
            }
        }
    }
}
