/*
 * Backs the popup that names a new shopping list or renames an existing one, and checks the typed
 * name against known lists before saving. Each constructor records where the popup was opened
 * from: list organizer, choose-list, coupons/deals/recommendations, move-product, list detail or
 * one of the product detail screens. GenericActionMethod then uses those flags to pick one of two
 * save paths. The entry-screen path may first take moved items out of their source list, creates
 * the list through ISSLListOrganizerService, finds it again in the cached collection, closes
 * popups and sends MessagingCenter refresh messages. The organizer path creates or renames a list
 * and reloads the organizer's lists. Setting ListName also sets IsCreateEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.Views;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLCreateShoppingListViewModel : SSLViewModel
    {
        /// <summary>
        /// Parent VM that holds the shopping lists
        /// </summary>
        private SSLListOrganizerViewModel parentViewModel;

        /// <summary>
        /// Set only by the choose-list constructor. When non-null, a create with no products is
        /// skipped, and a success clears the chosen favorites and opens the new list's detail page.
        /// </summary>
        private SSLChooseListViewModel chooseListVM;

        /// <summary>
        /// Products to add to the list
        /// </summary>
        private List<Product> productsToAdd;

        #region --Shopping list Entry Method--

        /// <summary>
        /// Names a new list is compared against in IsDuplicateShoppingListExists. The organizer
        /// constructors take a ToList copy of the parent's lists; the others keep the caller's list
        /// object.
        /// </summary>
        private List<ShoppingListDisplay> shoppingLists;

        /// <summary>
        /// If any of the four entry flags is true, a create goes through the entry-screen path of
        /// GenericActionMethod instead of the organizer path.
        /// </summary>
        private bool isFromCouponsOrDealsOrRecommendations;

        /// <summary>
        /// True only when the third constructor gets a non-null moveProductVM. The move path then
        /// reads moveProductVM.ListDetailVM and its CheckedProductList.
        /// </summary>
        private bool isFromMoveProductScreen;

        /// <summary>
        /// Set by both product-detail constructors. On the entry path it selects the product-detail
        /// message set and keeps listDetailVM untouched.
        /// </summary>
        private bool isFromPDP;

        private bool isFromListDetail;

        /// <summary>
        /// Shopping list detail VM
        /// </summary>
        private SSLListDetailViewModel listDetailVM;

        /// <summary>
        /// Holds the data of the move product VM
        /// </summary>
        private SSLMoveProductViewModel moveProductVM;

        /// <summary>
        /// Shopping list PDP
        /// </summary>
        private SSLListProductDetailsViewModel productDetailsVM;

        /// <summary>
        /// Shopping list Adhoc PDP
        /// </summary>
        private SSLListAdhocProductWithDealDetailsViewModel adhocProductDetailsVM;

        /// <summary>
        /// Product search results VM
        /// </summary>
        private SSLProductSearchResultsViewModel searchResultVM;

        #endregion --Shopping list Entry Method--

        /// <summary>
        /// Is create button enabled
        /// </summary>
        private bool isCreateEnabled;

        /// <summary>
        /// Gets or sets the property for create button enable
        /// </summary>
        public bool IsCreateEnabled
        {
            get => isCreateEnabled;
            set
            {
                SetProperty(ref isCreateEnabled, value);
            }
        }

        /// <summary>
        /// The name entry property
        /// </summary>
        private string listName = string.Empty;

        /// <summary>
        /// Gets or sets the name entry
        /// </summary>
        public string ListName
        {
            get => listName;
            set
            {
                SetProperty(ref listName, value);
                // A name of only spaces, such as "   ", leaves the create button disabled. Only
                // this setter updates the flag, so writing the listName field directly does not.
                IsCreateEnabled = !string.IsNullOrWhiteSpace(value) ? true : false;
            }
        }

        /// <summary>
        /// Is edit
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// Gets or sets a value whether is edit
        /// </summary>
        public bool IsEdit
        {
            get => isEdit;
            set
            {
                SetProperty(ref isEdit, value);
            }
        }

        /// <summary>
        /// Is entry focused
        /// </summary>
        private bool isEntryFocused;

        /// <summary>
        /// Gets or sets a value whether is entry focused
        /// </summary>
        public bool IsEntryFocused
        {
            get => isEntryFocused;
            set
            {
                SetProperty(ref isEntryFocused, value);
            }
        }

        /// <summary>
        /// The seleted shopping list
        /// </summary>
        private ShoppingListDisplay selectedShoppingList;

        /// <summary>
        /// Gets or sets the selected shopping list
        /// </summary>
        public ShoppingListDisplay SelectedShoppingList
        {
            get => selectedShoppingList;
            set
            {
                SetProperty(ref selectedShoppingList, value);
            }
        }

        /// <summary>
        /// The popup's command
        /// </summary>
        private ICommand genericCommand;

        public ICommand GenericCommand
        {
            get
            {
                if (genericCommand is null)
                {
                    // Built once on first read and then reused, so every reader gets the same
                    // command.
                    genericCommand = new Command(GenericActionMethod);
                }

                return genericCommand;
            }
        }

        public SSLCreateShoppingListViewModel(SSLListOrganizerViewModel parentVM)
        {
            parentViewModel = parentVM;

            // ToList copies the parent's lists at construction, so lists the parent gains later
            // are not seen by the duplicate check.
            shoppingLists = parentVM.ShoppingLists.ToList();
        }

        public SSLCreateShoppingListViewModel(SSLListOrganizerViewModel parentVM, SSLChooseListViewModel chooseListVM, List<Product> prodcuts)
        {
            parentViewModel = parentVM;
            this.chooseListVM = chooseListVM;
            // Products may be null here; the create case replaces a null list with an empty one
            // before using it.
            productsToAdd = prodcuts;

            shoppingLists = parentVM.ShoppingLists.ToList();
        }

        public SSLCreateShoppingListViewModel(List<ShoppingListDisplay> shoppingLists, bool isFromCouponsOrDealsOrRecommendations, SSLMoveProductViewModel moveProductVM = null, List<Product> products = null)
        {
            this.shoppingLists = shoppingLists;
            this.isFromCouponsOrDealsOrRecommendations = isFromCouponsOrDealsOrRecommendations;
            productsToAdd = products;

            // A non-null moveProductVM is the only thing that marks the popup as opened from the
            // move-product screen.
            if (moveProductVM != null)
            {
                isFromMoveProductScreen = true;
                this.moveProductVM = moveProductVM;
            }
        }

        public SSLCreateShoppingListViewModel(List<ShoppingListDisplay> shoppingLists, bool isFromPDP, SSLListProductDetailsViewModel pdpVM)
        {
            this.shoppingLists = shoppingLists;
            this.isFromPDP = isFromPDP;

            if (pdpVM != null)
            {
                productDetailsVM = pdpVM;
            }
        }

        public SSLCreateShoppingListViewModel(List<ShoppingListDisplay> shoppingLists, bool isFromListDetail, SSLListDetailViewModel listDetailVM, SSLProductSearchResultsViewModel searchResultVM)
        {
            this.shoppingLists = shoppingLists;
            this.isFromListDetail = isFromListDetail;
            if (listDetailVM != null)
            {
                this.listDetailVM = listDetailVM;
            }
            if (searchResultVM != null)
            {
                this.searchResultVM = searchResultVM;
            }
        }

        public SSLCreateShoppingListViewModel(List<ShoppingListDisplay> shoppingLists, bool isFromPDP, SSLListAdhocProductWithDealDetailsViewModel adhocPdpVM)
        {
            this.shoppingLists = shoppingLists;
            this.isFromPDP = isFromPDP;

            if (adhocPdpVM != null)
            {
                adhocProductDetailsVM = adhocPdpVM;
            }
        }

        /// <summary>
        /// Generic action method to handle cancelling, clearing the name and creating or renaming the list
        /// </summary>
        /// <param name="commandParameter"></param>
        public async void GenericActionMethod(object commandParameter)
        {
            // If SetClicked returns true for this key, the call ends at once. Past this check, the
            // finally block always calls ClickDone with the same key.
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

                        case "clear":
                            ListName = string.Empty;
                            break;

                        case "create":
                            // The check shows its own duplicate toast, so this case only stops
                            // here.
                            if (IsDuplicateShoppingListExists())
                            {
                                break;
                            }

                            var sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

                            await ShowOrHideBusyIndicator(true);

                            var result = false;

                            // Later steps add to productsToAdd and count it, so a null list
                            // becomes empty here.
                            if (productsToAdd is null)
                            {
                                productsToAdd = new List<Product>();
                            }

                            // The organizer and choose-list constructors set none of these flags,
                            // so their popups always take the else branch below.
                            if (isFromCouponsOrDealsOrRecommendations || isFromMoveProductScreen || isFromPDP || isFromListDetail)
                            {
                                if (isFromMoveProductScreen) // Move the items out of the list if the list to move from is selected by user.
                                {
                                    var isDeleted = false;

                                    // The source list is the list held by the move VM's list
                                    // detail VM.
                                    var selectedList = moveProductVM.ListDetailVM.ShoppingList.ShoppingList; // current list

                                    List<string> prodIds = moveProductVM.CheckedProductList.Select(x => x.ProductId).ToList();
                                    // Items leave the source list before the new list exists. If
                                    // creation later fails, the else branch further down adds them
                                    // back.
                                    var r = await sslOrganizerService.DeleteProducts(prodIds, selectedList.Id.ToString());
                                    isDeleted = r;

                                    if (isDeleted)
                                    {
                                        // Add the checked items to product collection

                                        foreach (var prod in moveProductVM.CheckedProductList)
                                        {
                                            // Each moved item is cloned with a new Guid id and
                                            // IsChecked cleared, so the copy has a distinct id and
                                            // no check mark. Those fresh ids are also what the
                                            // lookup after creation matches on.
                                            var newProduct = prod.Product.Clone();
                                            newProduct.ProductId = Guid.NewGuid().ToString();
                                            newProduct.IsChecked = false;
                                            productsToAdd.Add(newProduct);
                                        }
                                    }
                                    else
                                    {
                                        // If the delete fails, nothing is created: the busy
                                        // indicator is hidden, an error toast is shown and the
                                        // case ends.
                                        await ShowOrHideBusyIndicator(false);
                                        Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("MoveItemsInitialEditFailed"), ToastLength.Long);
                                        break;
                                    }
                                }

                                result = await CreateShoppingList(sslOrganizerService, productsToAdd);

                                if (result)
                                {
                                    var sslCachingService = DependencyService.Get<ISSLCachingService>();
                                    // CreateShoppingList returns only a bool, so the lists are
                                    // read back through the caching service to find the new one.
                                    var updatedShoppingList = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                                    ShoppingList justCreated = null;

                                    foreach (var shoppingList in updatedShoppingList)
                                    {
                                        // A list counts as the new one when its product count
                                        // equals productsToAdd.Count and it holds every id in
                                        // productsToAdd. The loop does not stop at a match, so the
                                        // last match wins. With an empty productsToAdd, any list
                                        // with no products passes the test.
                                        if (shoppingList.Products.Count == productsToAdd.Count
                                            && productsToAdd.All(prod => shoppingList.Products.Any(item => item.ProductId == prod.ProductId)))
                                        {
                                            justCreated = shoppingList;
                                        }
                                    }

                                    await ShowOrHideBusyIndicator(false);

                                    // The move path closes one more popup than the others: three
                                    // pops in all, the last animated, against two for the other
                                    // entry screens.
                                    if (isFromMoveProductScreen)
                                    {
                                        await PopupNavigation.Instance.PopAsync(false);
                                    }

                                    await PopupNavigation.Instance.PopAsync(false);
                                    await PopupNavigation.Instance.PopAsync(true);

                                    if (isFromMoveProductScreen)
                                    {
                                        // Reload detail page and show banner with link to new list
                                        MessagingCenter.Send<string>("Update", "UpdateCurrentShopppingList");

                                        // The toast text is the count, then a singular or plural
                                        // resource string, then the list name in backticks. For 3
                                        // items moved to Weekly it is "3" + plural text +
                                        // "`Weekly`". The View action gets the matched list's id,
                                        // or null when no list matched.
                                        if (productsToAdd.Count == 1)
                                        {
                                            moveProductVM.ListDetailVM.ShowToastWithActionFromMoveProduct(productsToAdd.Count + TranslateExtension.ProvideValue("MoveItems1ItemMovedTo") + "`" + ListName + "`", ToastLength.Long, 24, Strings.VIEW, justCreated == null ? null : justCreated.Id.ToString());
                                        }
                                        else
                                        {
                                            moveProductVM.ListDetailVM.ShowToastWithActionFromMoveProduct(productsToAdd.Count + TranslateExtension.ProvideValue("MoveItemsItemsMovedTo") + "`" + ListName + "`", ToastLength.Long, 24, Strings.VIEW, justCreated == null ? null : justCreated.Id.ToString());
                                        }

                                        MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
                                    }
                                    else if (isFromPDP)
                                    {
                                        MessagingCenter.Send<string>("Update", "UpdateCurrentShopppingList");
                                        MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
                                        MessagingCenter.Send<string>("FromSearch", "RefreshHomeRecommendations");
                                        MessagingCenter.Send<string>("RefreshSelectedShoppingList", "RefreshSelectedShoppingList");
                                    }
                                    else
                                    {
                                        MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");

                                        MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");

                                        // For coupons, deals or recommendations with products, one
                                        // more popup is closed. The new list's id is stored
                                        // globally before ShowShoppingListDetail is sent.
                                        if (isFromCouponsOrDealsOrRecommendations)
                                        {
                                            if (productsToAdd?.Count > 0)
                                            {
                                                // Pop to home page
                                                await PopupNavigation.Instance.PopAsync(true);

                                                HTTPStrings.Global.SelectedShoppingListId = justCreated.Id.ToString();

                                                MessagingCenter.Send<string>("ForceLoad", "ShowShoppingListDetail");
                                            }
                                        }

                                        Toast.ShowToastAsync(ToastType.Success, Strings.SHOPPING_LIST_CREATED, ToastLength.Long);
                                    }

                                    MessagingCenter.Send<string>("RefreshSelectedShoppingList", "RefreshSelectedShoppingList");

                                    var homePageVM = ((MainPage)Application.Current.MainPage).HomeContext();

                                    // This block runs only when the home page is active. The
                                    // organizer's first list whose name exactly equals listName
                                    // becomes the selection in both the organizer and this VM, its
                                    // modified date is stamped in the cache, and the organizer and
                                    // any search results VM reload their lists.
                                    if (HomePageViewModel.IsHomePage)
                                    {
                                        var ssLListOrganizer = ((MainPage)Application.Current.MainPage).ListOrganiserContext();
                                        selectedShoppingList = ssLListOrganizer.SelectedShoppingList =
                                            ssLListOrganizer.ShoppingLists.Where(x => x.Name == listName).FirstOrDefault() as ShoppingListDisplay;

                                        sslCachingService.AddOrUpdateListModifiedDateInCache(selectedShoppingList.ShoppingList.Id.ToString(), DateTime.Now);

                                        // Product-detail entries leave listDetailVM alone;
                                        // otherwise the list detail VM is pointed at the new list.
                                        if (!isFromPDP && listDetailVM != null)
                                        {
                                            listDetailVM.ShoppingList = selectedShoppingList;
                                        }

                                        MessagingCenter.Send<string>(string.Empty, "UpdatedLastModifyShoppingList");

                                        await ssLListOrganizer.UpdateShoppingList();

                                        if (searchResultVM != null)
                                        {
                                            await searchResultVM.UpdateShoppingList();
                                        }
                                    }
                                }
                                else
                                {
                                    // A move has already deleted its items from the source list,
                                    // so they are put back there.
                                    if (isFromMoveProductScreen)
                                    {
                                        // The original Product objects are put back, not the
                                        // clones with new ids.
                                        await sslOrganizerService.AddMultipleProductsToShoppingList(moveProductVM.ListDetailVM.ShoppingList.ShoppingList, moveProductVM.CheckedProductList.Select(x => x.Product).ToList());
                                    }

                                    await ShowOrHideBusyIndicator(false);

                                    Toast.ShowToastAsync(ToastType.Error, Strings.SHOPPING_LIST_CREATE_FAILED, ToastLength.Long);
                                }
                            }
                            else
                            {
                                if (IsEdit)
                                {
                                    // A rename sends a ShoppingList that keeps the selected list's
                                    // Id and CreatedDate, carries the new name and empty product
                                    // lists, and passes the old name alongside.
                                    // SelectedShoppingList must be set for this.
                                    var shoppingList = new ShoppingList()
                                    {
                                        Id = SelectedShoppingList.ShoppingList.Id,
                                        Name = listName,
                                        CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                                        Products = new List<Product>(),
                                        CreatedDate = SelectedShoppingList.ShoppingList.CreatedDate,
                                        AdhocProducts = new List<Product>(),
                                        UpdatedDate = DateTime.Now,
                                    };

                                    result = await sslOrganizerService.UpdateShoppingList(shoppingList, SelectedShoppingList.Name);
                                }
                                else
                                {
                                    // From choose-list with no products nothing is created, so
                                    // result stays false and the error toast below is shown.
                                    if (chooseListVM == null || productsToAdd.Count > 0)
                                    {
                                        result = await CreateShoppingList(sslOrganizerService, productsToAdd);
                                    }
                                }

                                if (result)
                                {
                                    // The organizer reloads its lists before popups close, and the
                                    // choose-list lookup by name below reads those reloaded lists.
                                    await parentViewModel.LoadShoppingList(true);

                                    MessagingCenter.Send<string>("Update", "UpdateCurrentShopppingList");

                                    MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                                }

                                await ShowOrHideBusyIndicator(false);

                                if (PopupNavigation.Instance.PopupStack.Count > 0)
                                {
                                    // This popup closes whether or not the save worked; the pops
                                    // further down run only on success.
                                    await PopupNavigation.Instance.PopAsync(false);
                                }

                                if (result)
                                {
                                    if (chooseListVM != null)
                                    {
                                        chooseListVM.ClearSelectedFavorites();

                                        // With more than two popups still open, two are closed
                                        // here; otherwise one.
                                        if (PopupNavigation.Instance.PopupStack.Count > 2)
                                        {
                                            await PopupNavigation.Instance.PopAsync(true);
                                        }

                                        await PopupNavigation.Instance.PopAsync(true);

                                        // After choose and add, move to the lists detail page
                                        var justCreatedList = parentViewModel.ShoppingLists.FirstOrDefault(x => x.Name == listName);
                                        // The new list is found by exact name. When nothing
                                        // matches, navigation to the detail page is skipped but
                                        // the refresh message is still sent.
                                        if (justCreatedList != null)
                                        {
                                            parentViewModel.SelectedShoppingList = justCreatedList;
                                            await parentViewModel.GoToListDetail(false);
                                        }

                                        MessagingCenter.Send<string>("SyncRefresh", "RefreshShoppingList");
                                    }

                                    // IsEdit picks between the edited and created messages here,
                                    // and between the two failure texts below.
                                    Toast.ShowToastAsync(ToastType.Success, IsEdit ? Strings.SHOPPING_LIST_EDITED : Strings.SHOPPING_LIST_CREATED, ToastLength.Long);
                                }
                                else
                                {
                                    Toast.ShowToastAsync(ToastType.Error, IsEdit ? "There is an error when trying to edit shopping list name" : Strings.SHOPPING_LIST_CREATE_FAILED, ToastLength.Long);
                                }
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
                // Runs on every path, including breaks and exceptions, so the indicator is hidden
                // even when a case stops early. The earlier hides only take it down before
                // navigation and toasts.
                await ShowOrHideBusyIndicator(false);
                elm.ClickDone("GenericActionMethod");
            }
        }

        /// <summary>
        /// Checks if the shopping list already exists
        /// </summary>
        /// <returns>The duplicate bool.</returns>
        private bool IsDuplicateShoppingListExists()
        {
            ShoppingListDisplay duplicatedList = null;

            // If the name has a straight or curly apostrophe, both sides are lowercased, stripped
            // of all apostrophes and trimmed, so "Mom's List " matches an existing "moms list".
            // Otherwise only case and outer spaces are ignored, so "Moms List" does not match an
            // existing "Mom's List".
            if (listName.Contains("'") ||
                listName.Contains("\u2019")) // Apostrophe.
            {
                duplicatedList = shoppingLists.FirstOrDefault(x => x.Name.ToLower().Replace("'", string.Empty).Replace("’", string.Empty).Trim().Equals(listName.ToLower().Replace("'", string.Empty).Replace("’", string.Empty).Trim()));
            }
            else
            {
                duplicatedList = shoppingLists.FirstOrDefault(x => x.Name.ToLower().Trim().Equals(listName.ToLower().Trim()));
            }

            // A match with the same Id as selectedShoppingList is the list being renamed, so
            // keeping a list's own name passes.
            if ((duplicatedList?.ShoppingList?.Id != selectedShoppingList?.ShoppingList?.Id)
                && duplicatedList != null)
            {
                // A match counts only if its Id is not Guid.Empty or its name equals
                // Strings.FAV_ITEMS, ignoring case.
                if (duplicatedList.ShoppingList.Id != Guid.Empty ||
                    duplicatedList.Name.ToLower().Equals(Strings.FAV_ITEMS.ToLower()))
                {
                    Toast.ShowToastAsync(ToastType.Error, Strings.DUPLICATE_LIST, ToastLength.Short);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a list with a fresh Guid, the typed name, the current member as creator and the
        /// current time, and returns the service's bool. The caller's product list object becomes
        /// its Products.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> CreateShoppingList(ISSLListOrganizerService sslOrganizerService, List<Product> productsToAdd)
        {
            var result = false;

            var shoppingList = new ShoppingList()
            {
                Id = Guid.NewGuid(),
                Name = listName,
                CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                CreatedDate = DateTime.Now,
                Products = productsToAdd,
            };

            result = await sslOrganizerService.CreateShoppingList(shoppingList);

            return result;
        }
    }
}
