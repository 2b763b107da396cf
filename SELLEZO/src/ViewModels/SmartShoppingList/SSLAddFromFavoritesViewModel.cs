/*
 * Backs a screen that shows the customer's saved favorites against one shopping list and lets the
 * user add them one at a time or all at once, take them off the list, delete favorites, change
 * quantities and open product details. Favorites and price types come from the caching service.
 * They are matched to the list's products by ProductWDCode and kept flat in FavoriteList and
 * grouped by category in Favorites. After a successful add or removal, the parent detail view
 * model refreshes the list, its ShoppingList becomes currentShoppingList and the favorites are
 * reloaded. Most command handlers return at once when elm.SetClicked reports true for their name,
 * and call elm.ClickDone when they finish.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLAddFromFavoritesViewModel : SSLViewModel
    {
        /// <summary>
        /// ProductWDCode values of favorites that were already on the list during the first load;
        /// any favorite whose code is here stays out of FavoriteList on later loads. Each load that
        /// meets such a code adds it again, so codes can repeat; only membership is checked.
        /// </summary>
        List<int> existingFavorites = new List<int>();

        /// <summary>
        /// The list favorites are compared against; replaced by the parent's ShoppingList after
        /// each successful add, removal or favorite deletion.
        /// </summary>
        ShoppingListDisplay currentShoppingList = null;
        SSLListDetailViewModel parentDetailVM = null;
        /// <summary>
        /// Row whose quantity counter was last expanded; ResetCounter hides only this one.
        /// </summary>
        FavoriteDisplay selectedFavorite = null;
        /// <summary>
        /// True only while the constructor's first load runs; it makes LoadFavoritesAsync record
        /// on-list favorites in existingFavorites instead of showing them.
        /// </summary>
        bool hideExistingProducts = false;
        /// <summary>
        /// Price types from the last load, reused by ShowDetails to price the product it opens.
        /// </summary>
        List<PriceType> priceTypes = null;        
        ISSLListOrganizerService sslOrganizerService = null;
        ISSLCachingService sslCachingService = null;

        #region Public Properties

        /// <summary>
        /// Flat list of shown favorites in load order; LoadFavoritesAsync fills it and
        /// GroupFavorites builds Favorites from it.
        /// </summary>
        ObservableCollection<FavoriteDisplay> favoriteList = new ObservableCollection<FavoriteDisplay>(); 
        public ObservableCollection<FavoriteDisplay> FavoriteList
        {
            get
            {
                return favoriteList;
            }
            set
            {
                SetProperty(ref favoriteList, value);
            }
        }

        /// <summary>
        /// Favorites grouped by category for the grouped list; rebuilt after each load.
        /// </summary>
        List<ObservableGroupCollection<string, FavoriteDisplay>> favorites;
        public List<ObservableGroupCollection<string, FavoriteDisplay>> Favorites
        {
            get { return favorites; }
            set { SetProperty(ref favorites, value); }
        }

        /// <summary>
        /// True when at least one shown favorite is not yet on the list.
        /// </summary>
        bool isAddAllVisible;
        public bool IsAddAllVisible
        {
            get { return isAddAllVisible; }
            set { SetProperty(ref isAddAllVisible, value); }
        }

        /// <summary>
        /// Header for the add-all confirmation popup, set just before that popup opens.
        /// </summary>
        string addAllHeaderText;
        public string AddAllHeaderText
        {
            get
            {
                return this.addAllHeaderText;
            }
            set
            {
                SetProperty(ref this.addAllHeaderText, value);
            }
        }

        /// <summary>
        /// True while RefreshFavorites is loading.
        /// </summary>
        bool isAnimation = false;
        public bool IsAnimation
        {
            get { return isAnimation; }
            set { SetProperty(ref isAnimation, value); }
        }

        bool isFavoritesPageRefreshing = false;
        public bool IsFavoritesPageRefreshing
        {
            get { return isFavoritesPageRefreshing; }
            set { SetProperty(ref isFavoritesPageRefreshing, value); }
        }

        /// <summary>
        /// Routes the string parameters "back", "addall" and "add" to GenericActionMethod; the
        /// command is created on first read and kept.
        /// </summary>
        ICommand genericCommand = null;
        public ICommand GenericCommand
        {
            get { return genericCommand ?? (genericCommand = new Xamarin.Forms.Command(GenericActionMethod)); }
        }

        ICommand removeCommand = null;
        public ICommand RemoveCommand
        {
            get { return removeCommand ?? (removeCommand = new Xamarin.Forms.Command(RemoveFavorite)); }
        }

        /// <summary>
        /// This and the other uncached command properties build a new Command on each read; each
        /// one always runs the same method.
        /// </summary>
        public ICommand ResetCountersCommand
        {
            get
            {
                return new Xamarin.Forms.Command(ResetCounter);
            }
        }

        public ICommand ResetCountersAndSwipeCommand
        {
            get
            {
                return new Xamarin.Forms.Command(ResetExpandedCounterAndSwipe);
            }
        }

        ICommand addOrRemoveCommand = null;
        public ICommand AddOrRemoveCommand
        {
            get { return addOrRemoveCommand ?? (addOrRemoveCommand = new Xamarin.Forms.Command(AddOrRemoveProductToShoppingList)); }
        }

        public ICommand PerformCounterClickCommand
        {
            get { return new Xamarin.Forms.Command(PerformCounterClick); }
        }

        public ICommand UpdateProductCommand
        {
            get { return new Xamarin.Forms.Command(UpdateProduct); }
        }

        public ICommand ShowDetailsCommand
        {
            get { return new Xamarin.Forms.Command(ShowDetails); }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new Command(RefreshFavorites);
            }
        }

        #endregion Public Properties        

        #region Constructor

        /// <summary>
        /// Takes the list to compare against and the parent detail view model whose refresh
        /// supplies the updated list; services come from DependencyService.
        /// </summary>
        public SSLAddFromFavoritesViewModel(ShoppingListDisplay shoppingListDisplay, SSLListDetailViewModel parentVM)
        {
            currentShoppingList = shoppingListDisplay;
            parentDetailVM = parentVM;
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            sslCachingService = DependencyService.Get<ISSLCachingService>();                       

            // The first load is posted to the main thread and reads the cache without forcing a
            // refresh. hideExistingProducts is true only for this load, so products already on the
            // list when the screen opens stay hidden on every later load.
            Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        hideExistingProducts = true;
                        await GetFavoritesAsync(false);
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.ReportError(ex);
                    }
                    finally
                    {
                        hideExistingProducts = false;
                    }
                });            
        }

        #endregion Constructor

        /// <summary>
        /// Pull-to-refresh handler: turns the pull indicator off at once and shows IsAnimation
        /// instead, reloads favorites with the cache forced (GetFavoritesAsync's default), then
        /// asks the parent to refresh its list with both flags false.
        /// </summary>
        private async void RefreshFavorites()
        {
            this.IsFavoritesPageRefreshing = false;

            IsAnimation = true;
            try
            {
                await GetFavoritesAsync();
                IsAnimation = false;
                this.IsFavoritesPageRefreshing = false;

                await parentDetailVM.RefreshCurrentShoppingListAsync(false, false);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                IsAnimation = false;
                this.IsFavoritesPageRefreshing = false;
            }

            // Sent after the try/finally, so it goes out even when the reload failed; the sender
            // is "Refresh" and the message "UpdateShoppingLists".
            MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
        }

        /// <summary>
        /// Copies a favorite's edited quantity onto the list product with the same ProductWDCode,
        /// stamps the list id and hands that product to UpdateProductHandler; a favorite not on the
        /// list changes nothing.
        /// </summary>
        private void UpdateProduct(object param)
        {
            FavoriteDisplay selItem = param as FavoriteDisplay;

            ProductDisplay productDisplay = currentShoppingList.ProductList.FirstOrDefault(x => x.ProductWDCode == selItem.ProductWDCode);
            if (productDisplay != null)
            {
                productDisplay.Quantity = selItem.Quantity;
                productDisplay.ShoppingListId = currentShoppingList.ShoppingList.Id;
                UpdateProductHandler.Instance.Add(productDisplay);
            }
        }

        /// <summary>
        /// Expands one row's quantity counter, and is ignored when it is already visible.
        /// ResetExpandedCounterAndSwipe hides every counter, this row's included, so
        /// IsCounterVisible must be set after it.
        /// </summary>
        private void PerformCounterClick(object param)
        {
            FavoriteDisplay selItem = param as FavoriteDisplay;
            if (selItem != null && !selItem.IsCounterVisible)
            {
                ResetExpandedCounterAndSwipe(selItem);
                selItem.IsCounterVisible = true;
                selectedFavorite = selItem;
            }  
        }

        private async Task LoadFavoritesAsync(bool forceRefresh = false)
        {
            // Computed once per load and applied to every favorite's pricing.
            bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

            // Stored in priceTypes so ShowDetails can price a product later without another fetch.
            priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null);

            if (favoriteList != null)
                favoriteList.Clear();

            // The constructor passes forceRefresh false, RefreshFavorites passes true through
            // GetFavoritesAsync, and UpdateShoppingList and RemoveFavorite use the false default.
            var favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());

            foreach (var fav in favorites)
            {
                FavoriteDisplay favDisplay = new FavoriteDisplay(fav);

                UpdateFavoritesPricingProperties(priceTypes, favDisplay, showCouponFlag);

                // Each favorite ends one of three ways. With an empty list, or no list product
                // sharing its ProductWDCode, it is shown unselected. On the list, it is shown
                // selected with the list's quantity. During the first load, or when its code is in
                // existingFavorites, it is hidden and its code recorded. Example: the list holds
                // code 42 when the screen opens, so 42 stays hidden on every reload, while a code
                // added later from this screen shows as selected.
                if (currentShoppingList.ProductList.Count > 0)
                {
                    ProductDisplay currentProduct = currentShoppingList.ProductList.FirstOrDefault(x => x.ProductWDCode == favDisplay.ProductWDCode);
                    if (currentProduct != null)
                    {
                        if (!hideExistingProducts && !existingFavorites.Any(x => x == currentProduct.ProductWDCode))
                        {
                            favDisplay.Quantity = currentProduct.Quantity;
                            // IsAddedInCurrentShoppingList decides delete-versus-add in
                            // AddOrRemoveProductToShoppingList and keeps the row out of add-all.
                            favDisplay.IsSelected = favDisplay.IsAddedInCurrentShoppingList = true;
                            favoriteList.Add(favDisplay);
                        }
                        else
                        {
                            existingFavorites.Add(currentProduct.ProductWDCode);
                        }
                    }
                    else
                        favoriteList.Add(favDisplay);
                }
                else
                    favoriteList.Add(favDisplay);
            }

            // False when every shown favorite is already on the list, and also when nothing is
            // shown.
            IsAddAllVisible = this.favoriteList.Any(x => x.IsAddedInCurrentShoppingList == false);

            // Grouping starts on the thread pool and is not awaited, so LoadFavoritesAsync and its
            // callers finish before Favorites is replaced.
            Task.Run(() =>
            {
                GroupFavorites();
            });
        }

        /// <summary>
        /// Sorts by Category before grouping so the groups come out in category order, since
        /// GroupBy keeps the order in which keys first appear. Example: categories B, A, B give
        /// group A with one item, then group B with two.
        /// </summary>
        private void GroupFavorites()
        {
            Favorites = favoriteList.OrderBy(p => p.Category)
                .GroupBy(p => p.Category.ToString())
                .Select(p => new ObservableGroupCollection<string, FavoriteDisplay>(p)).ToList();

            NotifyPropertyChanged(nameof(Favorites));
        }

        /// <summary>
        /// Deletes a favorite by FavoriteId. On success it rebuilds state like UpdateShoppingList,
        /// but with parent refresh flags (true, true). A parameter that isn't a FavoriteDisplay
        /// leaves success false and ends in the error toast.
        /// </summary>
        private async void RemoveFavorite(object commandParameter)
        {
            if (elm.SetClicked(nameof(RemoveFavorite)))
                return;

            bool success = false;
            IsActionToastVisible = false;
            try
            {
                FavoriteDisplay favoriteDisplay = commandParameter as FavoriteDisplay;
                if (favoriteDisplay != null)
                {
                    await ShowOrHideBusyIndicator(true);

                    success = await sslOrganizerService.RemoveFavorite(favoriteDisplay.FavoriteId);

                    if (success)
                    {
                        // A fresh collection replaces the field directly, not through the
                        // FavoriteList setter, before the reload fills it.
                        favoriteList = new ObservableCollection<FavoriteDisplay>();
                        await parentDetailVM.RefreshCurrentShoppingListAsync(true, true);
                        currentShoppingList = parentDetailVM.ShoppingList;
                        await LoadFavoritesAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, function: nameof(RemoveFavorite));
            }
            finally
            {
                // ClickDone and hiding the busy indicator run on every path past the guard,
                // failures included.
                elm.ClickDone(nameof(RemoveFavorite));
                await ShowOrHideBusyIndicator(false);
                if (success)
                {
                    IsActionToastVisible = false;
                    Toast.ShowToastAsync(ToastType.Success, Strings.FAVITEM_REMOVED, ToastLength.Long, 24);
                }
                else
                {
                    IsActionToastVisible = false;
                    Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long, 24);
                }
            }
        }

        /// <summary>
        /// Collapses only the remembered row's counter; other rows are untouched.
        /// </summary>
        void ResetCounter()
        {
            if (selectedFavorite != null)
                selectedFavorite.IsCounterVisible = false;
        }

        /// <summary>
        /// Remembers the given row as selectedFavorite, which is null if the parameter isn't a
        /// FavoriteDisplay, and then nothing else happens. Otherwise it hides the counter on every
        /// row and resets the swipe state of every row except the given one.
        /// </summary>
        void ResetExpandedCounterAndSwipe(object param)
        {
            if (elm.SetClicked(nameof(ResetExpandedCounterAndSwipe)))
                return;

            try
            {
                FavoriteDisplay item = param as FavoriteDisplay;
                selectedFavorite = item;

                if (item != null)
                {
                    // IndexOf gives -1 for an item not in favoriteList, and then every row's swipe
                    // is reset.
                    int index = favoriteList.IndexOf(item);

                    for (int i = 0; i < favoriteList.Count; i++)
                    {
                        FavoriteDisplay fav = favoriteList[i];
                        fav.IsCounterVisible = false;

                        if (i != index)
                        {
                            // Set and cleared at once, so the flag ends false and the next call
                            // repeats the same pair.
                            fav.IsResetSwipe = true;
                            fav.IsResetSwipe = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, function: nameof(ResetExpandedCounterAndSwipe));
            }
            finally
            {
                elm.ClickDone(nameof(ResetExpandedCounterAndSwipe));
            }
        }

        /// <summary>
        /// Toggles one favorite on the list: IsAddedInCurrentShoppingList chooses between deleting
        /// the matching list product and adding a product converted from the favorite. On success
        /// UpdateShoppingList reloads, so the rebuilt row shows the new state.
        /// </summary>
        async void AddOrRemoveProductToShoppingList(object param)
        {
            if (elm.SetClicked(nameof(AddOrRemoveProductToShoppingList)))
                return;

            bool success = false;
            bool isRemove = false;
            bool productsLimitReached = false;
            try
            {
                ResetCounter();
                await ShowOrHideBusyIndicator(true);

                FavoriteDisplay favoriteDisplay = param as FavoriteDisplay;
                if (favoriteDisplay.IsAddedInCurrentShoppingList)
                {
                    isRemove = true;
                    // The list product is found by ProductWDCode; the delete call needs its own
                    // ProductId.
                    Product productToRemove = currentShoppingList.ShoppingList.Products.FirstOrDefault(x => x.ProductWDCode == favoriteDisplay.ProductWDCode);

                    success = await sslOrganizerService.DeleteProduct(productToRemove.ProductId, currentShoppingList.ShoppingList.Id.ToString());
                }
                else
                {
                    // Handle product number limitation.
                    int maxProductsCount = await GetMaxProductsCount();
                    // A limit of zero or less means no limit. Adding is blocked once the list
                    // holds the limit: with 50, a list of 50 gets the warning, while a list of 49
                    // may grow to 50. The busy indicator is hidden here because
                    // productsLimitReached makes the finally block skip it.
                    if (maxProductsCount > 0 && currentShoppingList.ProductList.Count >= maxProductsCount)
                    {
                        await ShowOrHideBusyIndicator(false);
                        productsLimitReached = true;
                        await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
                        return;
                    }
                    Product productToAdd = SSLHelperInstance.ConvertFavoriteToProduct(favoriteDisplay.Favorite);
                    if (productToAdd != null)
                    {
                        // Each add gets a new GUID as ProductId, plus the creating member id and
                        // the local time.
                        productToAdd.ProductId = Guid.NewGuid().ToString();
                        productToAdd.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        productToAdd.CreatedDate = DateTime.Now;

                        success = await sslOrganizerService.AddProduct(productToAdd, currentShoppingList.ShoppingList.Id.ToString());
                    }
                }

                if (success)
                {
                    await UpdateShoppingList();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, function: nameof(AddOrRemoveProductToShoppingList));
            }
            finally
            {
                elm.ClickDone(nameof(AddOrRemoveProductToShoppingList));
                // After the limit popup no busy or toast handling runs. Otherwise one toast
                // follows: plain success for a removal, an action toast with the View action for
                // an add, or an error.
                if (!productsLimitReached)
                {
                    await ShowOrHideBusyIndicator(false);

                    if (success)
                    {
                        if (isRemove)
                        {
                            IsActionToastVisible = false;
                            Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long, 24);
                        }
                        else
                            ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, actionText: Strings.VIEW);
                    }
                    else
                    {
                        IsActionToastVisible = false;
                        Toast.ShowToastAsync(ToastType.Error, isRemove ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add items to shopping list.", ToastLength.Long, 24);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the product details popup for a favorite, or, when any counter is expanded, only
        /// collapses the counters.
        /// </summary>
        async void ShowDetails(object param)
        {
            if (elm.SetClicked(nameof(ShowDetails)))
                return;

            ResetCounter();

            // ResetCounter above hides only selectedFavorite, so this finds counters still
            // expanded on other rows. ClickDone is called here by hand because this return comes
            // before the try/finally.
            bool hasResetDetailsDisplay = favoriteList.Any(x => x.IsCounterVisible == true);
            if (hasResetDetailsDisplay)
            {
                favoriteList.ToList().ForEach(x => x.IsCounterVisible = false);
                elm.ClickDone(nameof(ShowDetails));
                return;
            }

            bool isDetailsToShow = false;
            try
            {
                FavoriteDisplay fav = param as FavoriteDisplay;
                if (fav != null)
                {
                    await ShowOrHideBusyIndicator(true);

                    ProductDisplay productDisplay;
                    // A favorite on the list reuses the parent's own ProductDisplay for it;
                    // otherwise a new one is built from the favorite and marked as a favorite with
                    // its id.
                    if ((fav.IsAddedInCurrentShoppingList))
                    {
                        productDisplay = parentDetailVM.ShoppingList.ProductList?.FirstOrDefault(x => x.ProductWDCode == fav.ProductWDCode);
                        productDisplay.IsAddedInCurrentShoppingList = fav.IsAddedInCurrentShoppingList;
                        productDisplay.ShoppingListId = parentDetailVM.ShoppingList.ShoppingList.Id;
                    }
                    else
                    {
                        Product product = SSLHelperInstance.ConvertFavoriteToProduct(fav.Favorite);
                        productDisplay = new ProductDisplay(product)
                        {
                            IsAddedInCurrentShoppingList = fav.IsAddedInCurrentShoppingList,
                            IsFavorite = true,
                            FavoriteID = fav.FavoriteId
                        };
                    }

                    if (productDisplay != null)
                    {
                        isDetailsToShow = true;
                        bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
                        // Pricing uses priceTypes kept from the last LoadFavoritesAsync.
                        SSLHelperInstance.UpdateProductPricingProperties(productDisplay.Product.PriceType, productDisplay, priceTypes, showCouponFlag);

                        // Busy is hidden before the popup is pushed, and isDetailsToShow stops the
                        // finally block from hiding it again.
                        await ShowOrHideBusyIndicator(false);
                        SSLListProductDetailsView view = new SSLListProductDetailsView(productDisplay, parentDetailVM.parentVM, this, fav, currentShoppingList);
                        await PopupNavigation.Instance.PushAsync(view, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, function: nameof(ShowDetails));
            }
            finally
            {
                elm.ClickDone(nameof(ShowDetails));
                if (!isDetailsToShow)
                    await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Dispatches on the string form of the parameter. "back" closes the top popup. "addall"
        /// checks the limit and opens the add-all confirmation bound to this view model. "add" puts
        /// every favorite not yet on the list into one UpdateShoppingList call. Any other value
        /// does nothing beyond ResetCounter and the guard. The returns inside the switch still run
        /// the finally block.
        /// </summary>
        async void GenericActionMethod(object param)
        {
            if (elm.SetClicked(nameof(GenericActionMethod)))
                return;

            string commandParameter = Convert.ToString(param);

            bool success = false;
            List<Product> existingProducts = null;
            int itemsCount = 0;
            bool productsLimitReached = false;
            try
            {
                ResetCounter();

                switch (commandParameter)
                {
                    case "back":
                        await PopupNavigation.Instance.PopAsync(true);
                        return;
                    case "addall":
                        List<FavoriteDisplay> selectedFavorites = FavoriteList.Where(x => x.IsAddedInCurrentShoppingList == false).ToList();
                        int maxProductsCount = await GetMaxProductsCount();
                        // Unlike the single add, this check counts the whole batch: with a limit
                        // of 50 and 45 on the list, 6 favorites are blocked (51 > 50) but 5 are
                        // allowed.
                        if (maxProductsCount > 0 && currentShoppingList.ProductList.Count + selectedFavorites.Count > maxProductsCount)
                        {
                            productsLimitReached = true;
                            await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
                            return;
                        }
                        // One favorite or none uses the single-item message; more use a message
                        // with the count in quotes.
                        AddAllHeaderText = selectedFavorites.Count <= 1
                            ? TranslateExtension.ProvideValue("SSLAddFromFavmsg3")
                            : $"{TranslateExtension.ProvideValue("SSLAddFromFavmsg1")} “{selectedFavorites.Count}” {TranslateExtension.ProvideValue("SSLAddFromFavmsg2")}";
                        try
                        {
                            // A new SSLAddAllFavoritesView is passed to RemovePageAsync; any
                            // exception is reported and ignored so the push below still happens.
                            await PopupNavigation.Instance.RemovePageAsync(new SSLAddAllFavoritesView(this), false);
                        }
                        catch(Exception ex)
                        {
                            ErrorHelper.ReportError(ex, function: nameof(GenericActionMethod));
                        }
                        await PopupNavigation.Instance.PushAsync(new SSLAddAllFavoritesView(this), false);
                        return;
                    case "add":
                        IsActionToastVisible = false;
                        await PopupNavigation.Instance.PopAsync(true);
                        await ShowOrHideBusyIndicator(true);

                        // The current products are copied aside, and the list's Products are
                        // replaced by only the new ones before the whole ShoppingList goes to
                        // UpdateShoppingList; if that call fails, the finally block puts the copy
                        // back.
                        existingProducts = new List<Product>(currentShoppingList.ShoppingList.Products);
                        currentShoppingList.ShoppingList.Products = new List<Product>();

                        bool isChecked = false;
                        // itemsCount counts every favorite picked here, including any whose
                        // conversion returns null and is skipped. With none picked, isChecked
                        // stays false, the service is not called and the error branch runs.
                        List<FavoriteDisplay> favoriteToAdd = this.FavoriteList.Where(x => x.IsAddedInCurrentShoppingList == false).ToList();
                        itemsCount = favoriteToAdd.Count;
                        foreach (var item in favoriteToAdd)
                        {
                            isChecked = true;
                            Product productToAdd = SSLHelperInstance.ConvertFavoriteToProduct(item.Favorite);
                            if (productToAdd != null)
                            {
                                currentShoppingList.ShoppingList.Products.Add(productToAdd);
                            }
                        }

                        if (isChecked)
                        {
                            success = await sslOrganizerService.UpdateShoppingList(currentShoppingList.ShoppingList);
                        }

                        if (success)
                        {
                            await UpdateShoppingList();
                        }
                        return;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, function: nameof(GenericActionMethod));
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethod));
                // productsLimitReached is set only on the add-all path, and the busy, popup and
                // toast handling below runs only for "add".
                if (!productsLimitReached)
                {
                    if (commandParameter.Equals("add"))
                    {
                        await ShowOrHideBusyIndicator(false);
                        if (success)
                        {
                            IsActionToastVisible = false;
                            // On success a second popup is closed, besides the one closed when the
                            // "add" case began; the toast uses the plural message when more than
                            // one favorite was picked.
                            await PopupNavigation.Instance.PopAsync(true);
                            Toast.ShowToastAsync(ToastType.Success, itemsCount > 1 ? Strings.ITEMS_ADDED : Strings.ITEM_ADDED, ToastLength.Long, 24);
                        }
                        else
                        {
                            IsActionToastVisible = false;

                            // Restore existing products in list
                            if (existingProducts != null)
                            {
                                currentShoppingList.ShoppingList.Products = existingProducts;
                            }
                            Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long, 24);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads after a change: the parent refreshes its list with flags (true, false), its
        /// ShoppingList becomes currentShoppingList, and favorites are reloaded into a fresh
        /// collection without forcing the cache.
        /// </summary>
        public async Task UpdateShoppingList()
        {
            await parentDetailVM.RefreshCurrentShoppingListAsync(true, false);
            currentShoppingList = parentDetailVM.ShoppingList;
            favoriteList = new ObservableCollection<FavoriteDisplay>();
            await LoadFavoritesAsync();
        }

        /// <summary>
        /// Loads favorites, then hides the busy indicator; forceRefresh defaults to true here,
        /// while the constructor passes false.
        /// </summary>
        public async Task GetFavoritesAsync(bool forceRefresh = true)
        {
            await LoadFavoritesAsync(forceRefresh);
            await ShowOrHideBusyIndicator(false);
        }

        /// <summary>
        /// Returns whichever list object is current, which is replaced after each successful
        /// reload.
        /// </summary>
        public ShoppingListDisplay GetCurrentShoppingList()
        {
            return currentShoppingList;
        }

        /// <summary>
        /// Runs the base toast command, then closes the topmost popup.
        /// </summary>
        protected override async void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
