/*
 * Backs a popup where the user moves the product selected in a SSLProductOverviewViewModel to
 * another category. GetCatogoriesAsync must run first: it fills Catagories from the caching
 * service plus a generic-items entry and marks the product's current category. The view then
 * reports taps through UnSelectOtherCatagory, which stores the choice in selectCategory and keeps
 * BlurButton true while that choice matches the current category. SaveCommand writes the new
 * description onto the product and asks the product view model to update it. On success it
 * refreshes the parent SSLListDetailViewModel's list and closes the popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Enums;
using SELLEZO.Services.SmartShoppingList.Caching;
using System.Threading.Tasks;
using System.Linq;
using SELLEZO.Constants;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLChooseCategoryListViewModel : SSLViewModel
    {
        public ObservableCollection<Category> Catagories
        {
            get => catagories;
            set => SetProperty(ref catagories, value);
        }
        private ObservableCollection<Category> catagories = new ObservableCollection<Category>();
        /// <summary>
        /// Starts true, so SaveCommand does nothing until UnSelectOtherCatagory picks a category
        /// that differs from the product's current one.
        /// </summary>
        private bool blurButton = true;
        public bool BlurButton
        {
            get => blurButton;
            set => SetProperty(ref blurButton, value);
        }

        private SSLListDetailViewModel parentVM;
        private SSLProductOverviewViewModel prodcutViewModel;
        /// <summary>
        /// Set only by UnSelectOtherCatagory, so it stays null until the user taps a category.
        /// </summary>
        private Category selectCategory;
        public ICommand BackCommand
        {
            get { return new Command(Close); }
        }

        public ICommand SaveCommand
        {
            get { return new Command(SaveCommandMehodAsync); }
        }

        private ISSLCachingService sslCachingService = Xamarin.Forms.DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
        private ISSLListOrganizerService sslOrganizerService = Xamarin.Forms.DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);

        public SSLChooseCategoryListViewModel(SSLListDetailViewModel viewModel, SSLProductOverviewViewModel prodcutViewModel)
        {
            parentVM = viewModel;
            this.prodcutViewModel = prodcutViewModel;
        }


        async void SaveCommandMehodAsync()
        {
            // Nothing to save until another category is picked (only UnSelectOtherCatagory sets
            // selectCategory; the current one leaves the button blurred).
            if (selectCategory == null || BlurButton)
                return;
            await ShowOrHideBusyIndicator(true);
            // The previous description is saved here because CatDesc is overwritten on the next
            // line, and UpdateProduct still needs the old value alongside
            // ProductUpdateType.Category.
            var ogCat = prodcutViewModel.SelectedProduct.Product.CatDesc;
            prodcutViewModel.SelectedProduct.Product.CatDesc = selectCategory.CategoryDesc;
            var isProductUpdate = await prodcutViewModel.UpdateProduct(prodcutViewModel.SelectedProduct.Product, ogCat, ProductUpdateType.Category);
            // The busy indicator is hidden before the result is checked, so it is cleared on
            // success and on failure.
            await ShowOrHideBusyIndicator(false);
            if (isProductUpdate)
            {
                // The parent list is refreshed before the popup closes; the success toast is then
                // shown without being awaited.
                await parentVM.RefreshCurrentShoppingListAsync(true);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false);
                Toast.ShowToastAsync(ToastType.Success, Strings.PRODUCT_CATAGORY_UPDATED, ToastLength.Long);
            }
            else
            {
                Toast.ShowToastAsync(ToastType.Error, @"There is an error when trying to change category to generic item.", ToastLength.Long);
            }
        }

        async void Close()
        {
            // Returns at once when elm.SetClicked returns true; ClickDone in finally runs whether
            // PopAsync succeeds or throws.
            if (elm.SetClicked(nameof(Close))) return;
            try
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(Close));
            }
            finally
            {
                elm.ClickDone(nameof(Close));
            }
        }

        public async Task GetCatogoriesAsync()
        {
            await ShowOrHideBusyIndicator(true);
            // Reads the category collection through the caching service with refreshCache false
            // and the customer's member id, then appends to the returned list.
            var catagorysList = await sslCachingService.GetCollectionAsync<Category>("GetCategories", null, 7, refreshCache: false, CustomerInfoHelper.Instance.GetCustomerMemberId());
            // The generic-items entry is added last, so if the cache already holds a category with
            // the same trimmed description, the dedupe below keeps the cached one.
            catagorysList.Add(new Category() { CategoryDesc = Strings.GENERIC_ITEMS });
            var tempCategyaries = new List<Category>();
            foreach (var item in catagorysList)
            {
                var catDesc = item.CategoryDesc?.Trim();
                // Keeps the first entry for each trimmed description and drops "?" entries:
                // "Dairy" followed by " Dairy " keeps only the first. The match is case-sensitive,
                // so "dairy" and "Dairy" both stay.
                if (catDesc != "?" && !tempCategyaries.Any(x => x.CategoryDesc?.Trim() == catDesc))
                {
                    // Selection ignores case but compares untrimmed text: a product category
                    // "DAIRY" marks the item "Dairy" but not "Dairy ".
                    if (item.CategoryDesc.ToLower() == prodcutViewModel.SelectedProduct.Category.ToLower())
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                    tempCategyaries.Add(item);
                }
            }
            // Sorting happens after the dedupe and uses the default comparer, so the generic-items
            // entry moves to its alphabetical place instead of staying last.
            catagorysList = tempCategyaries.OrderBy(category => category.CategoryDesc).ToList();
            // Assigning a new collection raises one property change through SetProperty instead of
            // one change per item.
            Catagories = new ObservableCollection<Category>(catagorysList);
            await ShowOrHideBusyIndicator(false);
        }

        public void UnSelectOtherCatagory(Category category)
        {
            if (category != null)
            {
                selectCategory = category;
                // If category is not in Catagories, the index is -1 and every item is deselected;
                // the tapped item's own IsSelected is not touched here.
                var indexOfSelect = Catagories.IndexOf(category);
                for (int i = 0; i < Catagories.Count; i++)
                {
                    if (i != indexOfSelect)
                    {
                        Catagories[i].IsSelected = false;
                    }
                }
            }
            // The comparison ignores case: picking "Dairy" for a product in "DAIRY" keeps the save
            // button blurred.
            BlurButton = selectCategory.CategoryDesc.ToUpper() == prodcutViewModel.SelectedProduct.Category.ToUpper();
        }
    }
}
