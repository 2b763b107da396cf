/*
 * A popup view model for filtering and sorting, which edits a copy of settings taken from an
 * SSLListDetailViewModel and writes them back only when Apply runs. The constructor copies the
 * parent's sort type, image and checked-item flags and header text. isShoppingListFilter picks
 * between the full shopping-list set and an image-only set that targets HideCouponImages.
 * ApplyCommand sends two analytics events, pushes the edited values into the parent, saves them
 * and closes the popup. BackCommand closes the popup without touching the parent.
 */
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Windows.Input;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using Xamarin.Forms;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLListFilterSortViewModel : SSLViewModel
    {
        private SortType selectedRadioIndex;
        private bool hideImages = false;
        private bool hideCheckedItem = true;
        private bool showShoppingListFilters = true;        
        private string headerLabel = TranslateExtension.ProvideValue("SSLPage49FliterAndSort");
        private SSLListDetailViewModel parantViewModel;       
        private bool showAisleRB = false;

        public SSLListFilterSortViewModel(SSLListDetailViewModel viewModel, bool isShoppingListFilter)
        {
            // Aisle availability is computed first because GetSortOptions uses it to decide
            // whether the Aisle option exists.
            ShowAisleRB = viewModel.IsAisleAvailableOnProducts();
            SortOptions = GetSortOptions(showAisleRB);
            // The parent's SortType enum is stored as its int value so the radio selection binds
            // to an integer.
            SelectedRadioIndex = (int)viewModel.SortType;     
            // In shopping-list mode the toggle holds the opposite of the parent's HideImages, so
            // true on the parent shows as false here. ApplyCommandMethod inverts it again when
            // writing back. Coupon mode copies HideCouponImages unchanged.
            HideImages = isShoppingListFilter ? !viewModel.HideImages : viewModel.HideCouponImages;
            // Shopping-list mode keeps the translated filter-and-sort label set by the field
            // initializer, and the other mode switches to a separate translated label.
            HeaderLabel = isShoppingListFilter ? headerLabel : TranslateExtension.ProvideValue("SSLPageFilterLabel");
            HideCheckedItem = viewModel.HideCheckedItem;
            parantViewModel = viewModel;            
            ShowShoppingListFilters = isShoppingListFilter;
        }

        public ICommand BackCommand
        {
            get
            {
                return new Command(BackCommandMethod);
            }
        }

        private async void BackCommandMethod()
        {
            // A true result from elm.SetClicked() ends the handler early, which blocks repeated
            // taps while a pop is running. The finally block releases it through ClickDone.
            if (elm.SetClicked())
                return;

            try
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
            catch (System.Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone();
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                return new Command(ApplyCommandMethod);
            }
        }

        private async void ApplyCommandMethod()
        {
            if (elm.SetClicked())
                return;

            // Analytics run in their own try block, so a failure there is reported and applying
            // the settings still goes ahead.
            try
            {
                {                   
                    var shReloadSettingAnytime = new Dictionary<string, string>
                        {
                            { "hidecheckeditems", HideCheckedItem.ToString() },
                            { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                        };

                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_HideCheckedItems_Toggle, shReloadSettingAnytime);

                    var shReloadSettingAnytime1 = new Dictionary<string, string>
                        {
                            { "hideimages", HideImages.ToString() },
                            { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                        };

                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_HideImages_Toggle, shReloadSettingAnytime1);
                }
            }
            catch (System.Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }

            try
            {
                // Only shopping-list mode writes the checked-item flag and the sort type back.
                // Coupon mode changes only HideCouponImages, so a sort choice made there is
                // dropped.
                if (showShoppingListFilters)
                {
                    parantViewModel.HideImages = !HideImages;
                    parantViewModel.HideCheckedItem = HideCheckedItem;
                    parantViewModel.SortType = selectedRadioIndex;                    
                }
                else
                {
                    parantViewModel.HideCouponImages = HideImages;
                }

                // Saving runs before the popup closes. If saving throws, the error is reported and
                // the popup stays open, while finally still releases the click guard.
                parantViewModel.SaveFilterAndSortData();


                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
            catch (System.Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone();
            }
        }

        /// <summary>
        /// Each set casts the int straight to SortType with no range check. For example, the
        /// constructor passes (int)viewModel.SortType, and reading it back gives the same number.
        /// </summary>
        public int SelectedRadioIndex
        {
            get { return (int)selectedRadioIndex; }
            set
            {
                selectedRadioIndex = (SortType)value;
                NotifyPropertyChanged("SelectedRadioIndex");
            }
        }

        public bool HideImages
        {
            get { return hideImages; }
            set
            {
                hideImages = value;
                NotifyPropertyChanged("SelectedRadioIndex");
            }
        }

        public bool HideCheckedItem
        {
            get { return hideCheckedItem; }
            set
            {
                SetProperty(ref hideCheckedItem, value);
            }
        }

        public bool ShowShoppingListFilters
        {
            get { return showShoppingListFilters; }
            set
            {
                SetProperty(ref showShoppingListFilters, value);
            }
        }


        public string HeaderLabel
        {
            get { return headerLabel; }
            set
            {
                SetProperty(ref headerLabel, value);
            }
        }
      

        public bool ShowAisleRB
        {
            get { return showAisleRB; }
            set
            {
                SetProperty(ref showAisleRB, value);
            }
        }
        
        public SortOption SelectedSortOption { get; set; }
        public List<SortOption> SortOptions { get; set; }

        /// <summary>
        /// Each call builds a new list of options, all unselected. The order is Category, Name,
        /// Recently added, which makes three entries, or four when addAisle is true.
        /// </summary>
        private List<SortOption> GetSortOptions(bool addAisle)
        {
            List<SortOption> sorting = new List<SortOption>
            {
                new SortOption
                {
                    OptionName = "radioCategory",
                    Text = "Category",
                    AutomationID = "RadioButtonCategoryID",
                    sortType = SortType.Category,
                    isSelected = false
                },
                new SortOption
                {
                    OptionName = "radioName",
                    Text = "Name",
                    AutomationID = "RadioButtonNameID",
                    sortType = SortType.Name,
                    isSelected = false
                },
                new SortOption
                {
                    OptionName = "radioRecently",
                    Text = "Recently added",
                    AutomationID = "RadioButtonRecentID",
                    sortType = SortType.RecentlyAdded,
                    isSelected = false
                }
            };

            if(addAisle)
            {
                // Inserting at index 0 puts Aisle first, ahead of Category.
                sorting.Insert(0, new SortOption
                {
                    OptionName = "radioAisle",
                    Text = "Aisle",
                    AutomationID = "RadioButtonAisleID",
                    sortType = SortType.Aisle,
                    isSelected = false
                });
            }
            return sorting;
        }

    }

    /// <summary>
    /// Plain data for one sort radio button: a name, display text, an automation id, the SortType
    /// it selects and a selection flag.
    /// </summary>
    public class SortOption
    {
        public string OptionName { get; set; }
        public string Text { get; set; }
        public string AutomationID { get; set; }
        public SortType sortType { get; set; }
        public bool isSelected { get; set; }
    }
}
