/*
 * Lets the user pick products from a shopping list's detail view and move them to another list.
 * The constructor copies each list entry into an unselected ProductDisplay in ProductList and
 * groups them into GroupedData for display. Toggling a product, or choosing select-all or
 * deselect-all, routes it through AddCheckedItemsToMove. That method moves it between ProductList
 * and CheckedProductList and keeps AnySelected and AllSelected in step. Choosing Move opens a
 * list-chooser popup that receives this view model; choosing Cancel pops the current popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLMoveProductViewModel : SSLViewModel
    {
        private SSLListDetailViewModel listDetailVM;

        /// <summary>
        /// AnySelected is true while CheckedProductList holds items; AllSelected is true once every
        /// product has left ProductList.
        /// </summary>
        private bool anySelected;
        private bool allSelected;
        private string shoppingListName;
        private List<ObservableGroupCollection<string, ProductDisplay>> groupedData;

        /// <summary>
        /// A product sits in only one of these two collections at a time: checked products here,
        /// unchecked ones in productList.
        /// </summary>
        ObservableCollection<ProductDisplay> checkedProductList = new ObservableCollection<ProductDisplay>();
        ObservableCollection<ProductDisplay> productList = new ObservableCollection<ProductDisplay>();

        public SSLListDetailViewModel ListDetailVM => listDetailVM;
        public string SelectAll { get; set; }
        public string DeselectAll { get; set; }
        public string Cancel { get; set; }
        public string Move { get; set; }

        public bool AnySelected
        {
            get => anySelected;
            set
            {
                SetProperty(ref anySelected, value);
            }
        }

        public bool AllSelected
        {
            get => allSelected;
            set
            {
                SetProperty(ref allSelected, value);
            }
        }

        public string ShoppingListName
        {
            get => shoppingListName;
            set
            {
                SetProperty(ref shoppingListName, value);
            }
        }

        public ObservableCollection<ProductDisplay> CheckedProductList => checkedProductList;

        public ObservableCollection<ProductDisplay> ProductList
        {
            get => productList;
            set
            {
                SetProperty(ref productList, value);
            }
        }

        public List<ObservableGroupCollection<string, ProductDisplay>> GroupedData
        {
            get => groupedData;
            set
            {
                SetProperty(ref groupedData, value);
            }
        }

        public ICommand RadioSelectedMoveProductCommand => new Command(RadioSelectedMoveProductCommandMethod);
        public ICommand ManageListCommand => new Command(ManageListCommandMethod);

        public SSLMoveProductViewModel(SSLListDetailViewModel listDetailVM, string shoppingListName)
        {
            ShoppingListName = shoppingListName;

            SelectAll = TranslateExtension.ProvideValue("MoveItemsSelectAll");
            DeselectAll = TranslateExtension.ProvideValue("MoveItemsDeselectAll");
            Cancel = TranslateExtension.ProvideValue("MoveItemsCancel");
            Move = TranslateExtension.ProvideValue("MoveItemsMove");

            this.listDetailVM = listDetailVM;
            foreach (var item in listDetailVM.ShoppingList.ProductList)
            {
                // The product is cloned, so selection and display changes here work on a copy
                // rather than on the source list's product.
                var product = new ProductDisplay(item.Product.Clone())
                {
                    IsSelected = false,
                    IsCouponAvailable = item.IsCouponAvailable,
                    IsDealAvailable = item.IsDealAvailable,
                    IsOfferTextVisible = item.IsOfferTextVisible,
                    OfferText = item.OfferText,
                    IsPriceVisible = item.IsPriceVisible,
                    IsSalePriceVisible = item.IsSalePriceVisible,
                    IsFullPriceVisible = item.IsFullPriceVisible,
                    IsCompletePriceVisible = item.IsCompletePriceVisible,
                    IsFavorite = item.IsFavorite,
                };
                productList.Add(product);
            }

            // Called once from the constructor, so GroupedData reflects the products as they were
            // at construction.
            SortList();
        }

        void RadioSelectedMoveProductCommandMethod(object param)
        {
            if (param is ProductDisplay productDisplay)
            {
                // Flips the flag before the call, because AddCheckedItemsToMove decides the
                // direction from IsSelected.
                productDisplay.IsSelected = !productDisplay.IsSelected;
                AddCheckedItemsToMove(productDisplay);
            }
        }

        async void ManageListCommandMethod(object param)
        {
            // When SetClicked returns true the method returns before the try, so ClickDone is not
            // called for that attempt.
            if (elm.SetClicked(nameof(ManageListCommandMethod))) return;
            try
            {
                // The parameter is compared with the translated button texts, so the view must
                // pass the same localized strings.
                if (param is string selection)
                {
                    if (selection == SelectAll)
                    {
                        // Iterates a copy because AddCheckedItemsToMove removes each item from
                        // productList, and changing an ObservableCollection while enumerating it
                        // throws.
                        productList.ToList().ForEach(x =>
                        {
                            x.IsSelected = true;
                            AddCheckedItemsToMove(x);
                        });
                    }
                    else if (selection == DeselectAll)
                    {
                        checkedProductList.ToList().ForEach(x =>
                        {
                            x.IsSelected = false;
                            AddCheckedItemsToMove(x);
                        });
                        // The field now points to a new empty collection, so later reads of
                        // CheckedProductList return this instance, not the one the loop emptied.
                        checkedProductList = new ObservableCollection<ProductDisplay>();
                    }
                    else if (selection == Move)
                    {
                        var count = checkedProductList.Count;
                        var shoppingList = ListDetailVM.ShoppingList.ShoppingList;
                        // Passes this view model to the chooser, which can then read
                        // CheckedProductList and ListDetailVM.
                        await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this), true);
                    }
                    else if (selection == Cancel)
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ManageListCommandMethod));
            }
        }

        /// <summary>
        /// Null input is ignored. The flags change only when the product actually moves into the
        /// other collection, so repeating the call changes nothing. For example, with three
        /// products, selecting all three leaves productList at count 0 and sets AllSelected.
        /// Unselecting one then returns it to productList and clears AllSelected, while AnySelected
        /// stays true because two remain checked.
        /// </summary>
        public void AddCheckedItemsToMove(ProductDisplay product)
        {
            if (product == null) return;
            if (product.IsSelected)
            {
                if (productList.Contains(product))
                    productList.Remove(product);
                if (checkedProductList != null && !checkedProductList.Contains(product))
                {
                    checkedProductList.Add(product);
                    if (!AnySelected && checkedProductList.Count > 0)
                        AnySelected = true;
                    if (!AllSelected && productList.Count == 0)
                    {
                        AllSelected = true;
                    }
                }
            }
            else
            {
                if (checkedProductList.Contains(product))
                    checkedProductList.Remove(product);
                if (productList != null && !productList.Contains(product))
                {
                    productList.Add(product);
                    if (AnySelected && checkedProductList.Count == 0)
                        AnySelected = false;
                    if (AllSelected)
                        AllSelected = false;
                }
            }
        }

        private void SortList()
        {
            // Assigns the field directly, so the manual notification at the end is needed to
            // update bindings. Sorting puts in-store items first, then non-adhoc before adhoc,
            // then aisle as a string, so "10" sorts before "2". GroupBy keeps the first-seen key
            // order. Available items in aisle "NA" share the GENERIC_ITEMS group with adhoc items,
            // and other out-of-store items fall under the translated unavailable heading.
            groupedData = productList
                .OrderBy(p => !p.IsAvailableInStore)
                .ThenByDescending(p => !p.IsAdhoc)
                .ThenBy(p => p.Aisle)
                .GroupBy(p => p.IsAvailableInStore && !p.IsAdhoc ? (p.Aisle == "NA" ? Constants.Strings.GENERIC_ITEMS : $"{p.Aisle}") : p.IsAdhoc ? Constants.Strings.GENERIC_ITEMS : TranslateExtension.ProvideValue("SSLListUnavailableText"))
                .Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();

            if (GroupedData.Any())
            {
                // Marks only the first group, so the view can treat the top header differently.
                GroupedData[0].IsFirst = true;
            }

            NotifyPropertyChanged(nameof(GroupedData));
        }
    }
}
