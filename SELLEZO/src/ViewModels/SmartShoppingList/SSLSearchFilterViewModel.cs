/*
 * Backs a category filter popup shared by product search results and rewards qualifying products.
 * Each constructor records which parent opened it in parentType. It then fills Categories with a
 * Clone of every entry in that parent's CategoryList. Apply hands the edited list to that parent,
 * calls its DoSearchFilterByCategory and closes the popup. Close only pops the popup, so the
 * parent's list reference is left as it was.
 */
using System;
using SELLEZO.ViewModels.SmartShoppingLIst;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using Rg.Plugins.Popup.Services;
using System.Linq;
using SELLEZO.Models.SmartShoppingList.ProductSearch;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLSearchFilterViewModel : SSLViewModel
    {
        SSLProductSearchResultsViewModel parentVM;
        public SSLProductSearchResultsViewModel ParentVM
        {
            get => parentVM;
            set => SetProperty(ref parentVM, value);
        }

        /// <summary>
        /// Chooses which parent Apply writes to; any value other than
        /// "RewardsQualifyingProductsViewModel" sends Apply to ParentVM.
        /// </summary>
        string parentType = "SSLProductSearchResultsViewModel";

        Rewards.RewardsQualifyingProductsViewModel parentQPVM;
        public Rewards.RewardsQualifyingProductsViewModel ParentQPVM
        {
            get => parentQPVM;
            set => SetProperty(ref parentQPVM, value);
        }

        List<FilterCategory> categories = new List<FilterCategory>();
        public List<FilterCategory> Categories
        {
            get => categories;
            set => SetProperty(ref categories, value);
        }


        public ICommand BackCommand
        {
            get { return new Command(Close); }
        }
        public ICommand ApplyCommand
        {
            get { return new Command(Apply); }
        }

        public SSLSearchFilterViewModel(SSLProductSearchResultsViewModel parentViewModel)
        {
            parentType = "SSLProductSearchResultsViewModel";            
            ParentVM = parentViewModel;

            // The clones go into a separate List, so the parent's CategoryList reference is
            // replaced only if Apply runs.
            ParentVM.CategoryList.ForEach(x => categories.Add(x.Clone()));

            // categories is filled through the field, which bypasses SetProperty, so the change
            // notification is raised here by hand.
            NotifyPropertyChanged("Categories");
        }

        public SSLSearchFilterViewModel(Rewards.RewardsQualifyingProductsViewModel parentViewModel)
        {
            parentType = "RewardsQualifyingProductsViewModel";
            ParentQPVM = parentViewModel;
            ParentQPVM.CategoryList.ForEach(x => categories.Add(x.Clone()));
            NotifyPropertyChanged("Categories");
        }

        private async void Close()
        {
            if (elm.SetClicked(nameof(Close))) return;
            try
            {
                await PopupNavigation.Instance.PopAsync(false);
            }
            catch (Exception e)
            {
                Helpers.ErrorHelper.ReportError(e, false, "", "", false, nameof(Close));
            }
            finally
            {
                elm.ClickDone(nameof(Close));
            }
        }

        async void Apply()
        {
            if (elm.SetClicked(nameof(Apply))) return;
            try
            {
                if (parentType == "RewardsQualifyingProductsViewModel")
                {
                    // The popup's list replaces the parent's before the search call, so that list
                    // is in place when DoSearchFilterByCategory runs.
                    ParentQPVM.CategoryList = Categories;
                    ParentQPVM.DoSearchFilterByCategory();
                }
                else
                {
                    ParentVM.CategoryList = Categories;
                    parentVM.DoSearchFilterByCategory();
                }

                // Pops only when the popup stack is non-empty, unlike Close, which always pops and
                // reports any exception.
                if (PopupNavigation.Instance.PopupStack.Any()) await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception e)
            {
                Helpers.ErrorHelper.ReportError(e, false, "", "", false, nameof(Apply));
            }
            finally
            {
                elm.ClickDone(nameof(Apply));
            }
        }
    }
}
