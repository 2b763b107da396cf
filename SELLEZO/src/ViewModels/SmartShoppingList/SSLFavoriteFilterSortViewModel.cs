/*
 * Backs a popup that edits the sort order and image visibility of a SSLFavoritesListViewModel. The
 * constructor copies the parent's SortType, and the negation of its HideImages, into the popup's
 * own bound properties. Apply first sends an analytics event. It then writes both values back to
 * the parent, negating the image flag again, calls the parent's SaveFilterAndSortData and closes
 * the popup. Back closes the popup without writing anything.
 */
using System;
using SELLEZO.ViewModels.SmartShoppingLIst;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Enums;
using Rg.Plugins.Popup.Services;
using SELLEZO.Helpers;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLFavoriteFilterSortViewModel : SSLViewModel
    {
        public ICommand BackCommand => new Command(BackCommandMethod);

        public ICommand ApplyCommand => new Command(ApplyCommandMethod);

        public int SelectedRadioIndex
        {
            // SortType is exposed as an int for the radio group; neither cast checks the range, so
            // any int is stored as a SortType.
            get => (int)selectedRadioIndex;
            set
            {
                selectedRadioIndex = (SortType)value;
                NotifyPropertyChanged(nameof(SelectedRadioIndex));
            }
        }

        SortType selectedRadioIndex;

        public bool HideImages
        {
            get => hideImages;
            set
            {
                hideImages = value;
                NotifyPropertyChanged(nameof(HideImages));
            }
        }

        bool hideImages;

        SSLFavoritesListViewModel parantViewModel;

        public SSLFavoriteFilterSortViewModel(SSLFavoritesListViewModel viewModel)
        {
            parantViewModel = viewModel;
            SelectedRadioIndex = (int)viewModel.SortType;
            // The popup flag is the inverse of the parent's: a parent HideImages of false gives
            // true here, and Apply writes !HideImages back, so an unchanged popup restores false.
            HideImages = !viewModel.HideImages;
        }

        async void BackCommandMethod()
        {
            if (elm.SetClicked(nameof(BackCommandMethod))) return;
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(BackCommandMethod));
            }
            finally
            {
                elm.ClickDone(nameof(BackCommandMethod));
            }
        }

        async void ApplyCommandMethod()
        {
            if (elm.SetClicked(nameof(ApplyCommandMethod))) return;
            try
            {
                // The value sent is the popup's own flag, which is the negation of what is written
                // to the parent below.
                var param = new Dictionary<string, string> {
              { "Favoritehideimages", HideImages.ToString() },
              { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
              { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
              { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
             };

                // Firebase event
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_Favorite_HideImages_Toggle, param);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(ApplyCommandMethod));
            }

            // A separate try block, so a failure while sending analytics is reported but the
            // settings are still applied and the popup closed.
            try
            {
                parantViewModel.HideImages = !HideImages;
                parantViewModel.SortType = selectedRadioIndex;
                parantViewModel.SaveFilterAndSortData();
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(ApplyCommandMethod));
            }
            finally
            {
                // ClickDone runs whether or not this block throws; the first block's catch always
                // falls through to here.
                elm.ClickDone(nameof(ApplyCommandMethod));
            }
        }
    }
}
