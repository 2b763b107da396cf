/*
 * Drives a paged recipe list screen that shows one category, all recipes, favorites, or recipes
 * similar to a given recipe. LoadSpecificCategoryRecipes loads the first page and
 * ItemsThresholdReached appends later pages. Both go through GetRecipesData, which builds the
 * request from the current item count, the category filter and the sort order, then picks a cached
 * endpoint by mode. Filter state lives in categoryTypeDisplayModels, which
 * GetCategoryTypesFromCategories builds and the filter popup reads and can replace. The sort and
 * filter popups get this view model itself, and sort changes are saved through the caching
 * service.
 */
using Plugin.Connectivity;
using Plugin.Messaging;
using Rg.Plugins.Popup.Pages;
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
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Services.Recipes;
using SELLEZO.Services.Recipes.Caching;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.Recipes;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Recipes
{
    /// <summary>
    /// Relies on SetProperty, NotifyPropertyChanged, ShowOrHideBusyIndicator and elm inherited from
    /// SSLViewModel.
    /// </summary>
    public class RecipeCategoryViewModel : SSLViewModel
    {
        #region Services
        /// <summary>
        /// Field initializers run before the constructor body, so both services are already
        /// resolved when the constructor reads the cached sort.
        /// </summary>
        private readonly IRecipeService recipeService = DependencyService.Get<IRecipeService>();
        private readonly IRecipeCachingService recipeCachingService = DependencyService.Get<IRecipeCachingService>();
        #endregion

        public HTTPStrings constants { get; }

        #region Private Members
        /// <summary>
        /// Set once in the constructor; it picks the similar-recipes endpoint in GetRecipesData and
        /// the similar-recipes title.
        /// </summary>
        private bool isSimilarRecipes;
        /// <summary>
        /// Not bound to the UI; it only stops ItemsThresholdReached from starting a second page
        /// fetch while one is still running.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// The Selected flags of the categories in this list feed the category filter sent by
        /// GetRecipesData.
        /// </summary>
        private List<CategoryTypeDisplay> categoryTypeDisplayModels = new List<CategoryTypeDisplay>();
        private int totalItems;
        private int selectedCategoriesCount;
        /// <summary>
        /// Null when the screen is not tied to one category, that is for all recipes, favorites or
        /// similar recipes.
        /// </summary>
        private RecipeCategory recipeCategory;
        private RecipeCategorySortType sortType;
        private RecipeDisplay selectedRecipe;
        private bool isFavoriteRecipes;
        #endregion

        #region Public Members
        public int TotalItems
        {
            get => this.totalItems;
            set
            {
                // RecipeCount is derived from this value, so it is raised here too.
                this.SetProperty(ref this.totalItems, value);
                this.NotifyPropertyChanged(nameof(this.RecipeCount));
            }
        }

        public int SelectedCategoriesCount
        {
            get => this.selectedCategoriesCount;
            set
            {
                // FiltersText embeds this count, so it is refreshed together with it.
                this.SetProperty(ref this.selectedCategoriesCount, value);
                this.NotifyPropertyChanged(nameof(this.FiltersText));
            }
        }

        /// <summary>
        /// With a count of 3 this gives the translated filters label followed by " (3)". With 0 it
        /// gives the bare label.
        /// </summary>
        public string FiltersText => $"{TranslateExtension.ProvideValue("RecipeFilters")}{(this.SelectedCategoriesCount > 0 ? $" ({this.SelectedCategoriesCount})" : string.Empty)}";

        public string RecipeCategoryName
        {
            // A category name takes precedence. Without one, the similar flag decides, and only a
            // non-similar list uses the favorites or all-recipes title.
            get
            {
                if (this.recipeCategory != null)
                {
                    return this.recipeCategory.CategoryName;
                }
                else if (!this.isSimilarRecipes)
                {
                    return this.IsFavoriteRecipes ? TranslateExtension.ProvideValue("FavoritedRecipesText") : TranslateExtension.ProvideValue("RecipeCategoryAllTitle");
                }
                else
                {
                    return TranslateExtension.ProvideValue("SimilarRecipesText");
                }
            }
        }

        public RecipeCategorySortType SortType
        {
            get => this.sortType;
            set
            {
                // This writes on every assignment, even when the value is unchanged, and it does
                // not reload the list. The constructor sets the field directly so that restoring
                // the cached sort does not save it again.
                this.sortType = value;
                this.NotifyPropertyChanged(nameof(this.RecipeSortType));
                this.SaveSortData();
            }
        }

        public string RecipeSortType
        {
            get
            {
                // totaltime and any value not listed fall through to the time label.
                switch (this.sortType)
                {
                    case RecipeCategorySortType.newest:
                        return TranslateExtension.ProvideValue("RecipeCategorySortNewest");
                    case RecipeCategorySortType.rating:
                        return TranslateExtension.ProvideValue("RecipeCategorySortRating");
                    case RecipeCategorySortType.totaltime:
                    default:
                        return TranslateExtension.ProvideValue("RecipeCategorySortTime");
                }
            }
        }

        public List<CategoryTypeDisplay> CategoryTypeDisplayModels => this.categoryTypeDisplayModels;

        /// <summary>
        /// A count of 1 uses the Show3 text. Any other count, 0 included, uses Show2, so 5 gives
        /// "5" followed by the Show2 text.
        /// </summary>
        public string RecipeCount => this.TotalItems != 1 ? this.TotalItems + TranslateExtension.ProvideValue("RecipeCategoryFilterShow2") : this.TotalItems + TranslateExtension.ProvideValue("RecipeCategoryFilterShow3");

        /// <summary>
        /// Starts at 1. ItemsThresholdReached sets it to -1 once every item is loaded, and
        /// LoadSpecificCategoryRecipes puts it back to 1 on each fresh load.
        /// </summary>
        public int itemThreshold = 1;
        public int ItemThreshold
        {
            get => this.itemThreshold;
            set => this.SetProperty(ref this.itemThreshold, value);
        }

        private ObservableCollection<RecipeDisplay> recipeItems = new ObservableCollection<RecipeDisplay>();
        public ObservableCollection<RecipeDisplay> RecipeItems
        {
            get => this.recipeItems;
            set => this.SetProperty(ref this.recipeItems, value);
        }

        /// <summary>
        /// Sent as RecipeID and as an extra cache argument, but only when the view model was built
        /// for similar recipes.
        /// </summary>
        public string SimilarRecipeId { get; set; }

        public bool IsFavoriteRecipes
        {
            get => this.isFavoriteRecipes;
            set
            {
                // The title depends on this flag when no category is set, so RecipeCategoryName is
                // raised as well.
                this.SetProperty(ref this.isFavoriteRecipes, value);
                this.NotifyPropertyChanged(nameof(this.RecipeCategoryName));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each command getter builds a new Command instance every time it is read.
        /// </summary>
        public ICommand BackCommand => new Command(this.BackComandMethod);

        public ICommand FilterCommand => new Command(this.FilterCommandMethod);

        public ICommand SortCommand => new Command(this.SortCommandMethod);

        public ICommand RecipeTappedCommand => new Command(this.RecipeTappedCommandMethod);
        public ICommand FavoriteTappedCommand => new Command(this.FavoriteTappedCommandMethod);
        public ICommand ItemThresholdReachedCommand => new Command(this.ItemsThresholdReached);
        #endregion

        #region Constructors
        /// <summary>
        /// Passing no category and false gives the all-recipes or favorites list. The cached sort
        /// is stored as an int and cast back to the enum, falling back to newest when nothing is
        /// cached.
        /// </summary>
        public RecipeCategoryViewModel(RecipeCategory category = null, bool isSimilarRecipes = false)
        {
            this.recipeCategory = category;
            this.isSimilarRecipes = isSimilarRecipes;
            var cachedData = this.recipeCachingService.GetRecipeCategorySort();
            this.sortType = cachedData != null ? (RecipeCategorySortType)cachedData.SortType : RecipeCategorySortType.newest;
        }
        #endregion

        #region Commands Methods
        /// <summary>
        /// Appends the next page. The offset is the current item count. For example, with
        /// TotalItems 45 and 20 items loaded it requests from 20. If 20 more arrive, 40 is still
        /// below 45, so paging goes on. The next 5 bring the count to 45, and the threshold becomes
        /// -1.
        /// </summary>
        private async void ItemsThresholdReached()
        {
            try
            {
                // A TotalItems of 0 counts as not yet known, so it never blocks a fetch. Fetching
                // while offline or while a fetch is running is skipped.
                if (this.isBusy || (this.TotalItems != 0 && this.RecipeItems.Count >= this.TotalItems) || !CrossConnectivity.Current.IsConnected)
                {
                    return;
                }

                if (!this.isBusy)
                {
                    this.isBusy = true;
                }

                var listResult = await this.GetRecipesData(this.RecipeItems?.Count ?? 0, this.categoryTypeDisplayModels);

                var recipesResult = this.ConvertRecipesToRecipesDisplays(listResult.Recipes);

                // TotalItems is taken from the server before the empty-page check, so RecipeCount
                // follows the server even when no rows arrive.
                this.TotalItems = listResult.TotalCount;

                if (recipesResult == null || recipesResult.Count == 0)
                {
                    this.isBusy = false;
                    return;
                }

                foreach (var recipe in recipesResult)
                {
                    // The favorites list marks every appended display as favorited.
                    if (this.IsFavoriteRecipes)
                    {
                        recipe.RecipeFavorite = true;
                    }

                    this.RecipeItems.Add(recipe);
                }
                this.NotifyPropertyChanged(nameof(this.RecipeCount));

                this.isBusy = false;

                // Once the loaded count reaches the server total, the threshold is switched to -1
                // so no further page is requested.
                if (recipesResult.Count() == 0 || (this.TotalItems != 0 && this.RecipeItems.Count >= this.TotalItems))
                {
                    this.ItemThreshold = -1;
                    return;
                }
            }
            catch (Exception ex)
            {
                // isBusy is cleared so a later threshold event can retry. The indicator is hidden
                // because GetRecipesData may have thrown after showing it.
                ErrorHelper.ReportError(ex);
                this.isBusy = false;
                await this.ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Stores the enum as an int in the cache; the constructor reads this value back.
        /// </summary>
        private void SaveSortData()
        {
            this.recipeCachingService.CacheSortData(new RecipeCategorySort { SortType = (int)this.SortType });
        }

        /// <summary>
        /// Toggles a recipe's favorite state on the server. The local flag is changed only after a
        /// "Success" reply. Any other reply goes to FailedToSaveFavorite. On success the recipe is
        /// sent to the "RefreshFavoriteList" and "RefreshRecommendedRecipe" subscribers, and an
        /// analytics event with the customer identifiers is logged.
        /// </summary>
        private async void FavoriteTappedCommandMethod(object param)
        {
            // Returns early when SetClicked reports true for this method's name. Every path past
            // this check reaches ClickDone in the finally block.
            if (this.elm.SetClicked(nameof(this.FavoriteTappedCommandMethod), false))
            {
                return;
            }

            try
            {
                if (param is RecipeDisplay recipe)
                {
                    await this.ShowOrHideBusyIndicator(true);
                    var saveFavRecipes = new SaveRecipeFavorites();
                    saveFavRecipes.RecipeFavorite = !recipe.RecipeFavorite;
                    // The requested value is kept aside so the recipe's own flag stays unchanged
                    // unless the save succeeds.
                    var isFavorite = saveFavRecipes.RecipeFavorite;
                    saveFavRecipes.RecipeID = recipe.RecipeId;
                    switch (await this.recipeService.SaveFavorites(saveFavRecipes))
                    {
                        case "Success":
                            recipe.RecipeFavorite = isFavorite;
                            MessagingCenter.Send(recipe, "RefreshFavoriteList");
                            MessagingCenter.Send(recipe, "RefreshRecommendedRecipe");
                            var favoriteEventData = new Dictionary<string, string>
                                {
                                    { "recipe ID", recipe?.RecipeId },
                                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                                };
                            FirebaseEventHelper.SendAnalytics(Helpers.FirebaseEvent.recipes_favorite, favoriteEventData);
                            break;
                        default:
                            await this.FailedToSaveFavorite();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                this.elm.ClickDone(nameof(this.FavoriteTappedCommandMethod));
                await this.ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Hides the indicator first, then picks the error text by connectivity: a generic failure
        /// when online, the offline message otherwise. The toast is not awaited.
        /// </summary>
        private async Task FailedToSaveFavorite()
        {
            await this.ShowOrHideBusyIndicator(false);

            if (CrossConnectivity.Current.IsConnected)
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("NotWorkingText"), ToastLength.Short, 24, null, null);
            }
            else
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short, 24, null, null);
            }
        }

        /// <summary>
        /// Opens the detail popup for a tapped recipe. The detail view fetches its data first, and
        /// the popup is pushed only when that returns true. Otherwise the indicator is hidden and
        /// the offline toast is shown.
        /// </summary>
        private async void RecipeTappedCommandMethod(object param)
        {
            if (this.elm.SetClicked(nameof(this.RecipeTappedCommandMethod), false))
            {
                return;
            }

            try
            {
                if (param is RecipeDisplay tappedRecipe)
                {
                    this.selectedRecipe = tappedRecipe;
                    var view = new SingleRecipeDetailView(tappedRecipe);
                    var recipeCategories = new List<RecipeCategory>();

                    // Flattens the filter state, so each category of each type becomes one
                    // RecipeCategory carrying its type ID and type name.
                    this.categoryTypeDisplayModels.ForEach(categoryType => categoryType.Clone().RecipeCategoryDMs.ForEach(x => 
                    {
                        var category = x.Clone();
                        recipeCategories.Add(new RecipeCategory
                        {
                            CategoryID = category.CategoryID,
                            CategoryName = category.CategoryName,
                            CategoryTypeID = category.CategoryTypeID,
                            CategoryTypeName = category.CategoryTypeName
                        });
                    }));

                    if (await view.SetCategoriesAndFetchRecipeAPIData(recipeCategories))
                    {
                        await PopupNavigation.Instance.PushAsync(view, true);
                        var tappedEventData = new Dictionary<string, string>
                                {
                                    { "recipe ID", tappedRecipe?.RecipeId },
                                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                                };
                        // Logged only after the popup has been pushed.
                        FirebaseEventHelper.SendAnalytics(Helpers.FirebaseEvent.recipes_recipedetail, tappedEventData);
                    }
                    else
                    {
                        await this.ShowOrHideBusyIndicator(false);
                        Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short, 24, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await this.ShowOrHideBusyIndicator(false);
            }
            finally
            {
                this.elm.ClickDone(nameof(this.RecipeTappedCommandMethod));
            }
        }

        /// <summary>
        /// Pops the topmost popup page, guarded the same way as the other commands.
        /// </summary>
        private async void BackComandMethod()
        {
            if (this.elm.SetClicked(nameof(this.BackComandMethod), false))
            {
                return;
            }

            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                this.elm.ClickDone(nameof(this.BackComandMethod));
            }
        }

        /// <summary>
        /// Opens the filter popup, passing this view model and the current category type list.
        /// </summary>
        private async void FilterCommandMethod()
        {
            if (this.elm.SetClicked(nameof(this.FilterCommandMethod), false))
            {
                return;
            }

            // This early return is outside the try, so ClickDone has to be called here as well.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short, 24, null, null);
                this.elm.ClickDone(nameof(this.FilterCommandMethod));
                return;
            }

            try
            {
                if (this.recipeCategory != null)
                {
                    // The matching type is found by type ID and then the category by its ID. If
                    // either is missing, nothing is pre-selected.
                    var categoryTypeDisplay = this.CategoryTypeDisplayModels.FirstOrDefault(x => x.CategoryTypeID == this.recipeCategory.CategoryTypeID);
                    var category = categoryTypeDisplay?.RecipeCategoryDMs?.FirstOrDefault(y => y.CategoryID == this.recipeCategory.CategoryID);
                    if (category != null)
                    {
                        categoryTypeDisplay.IsCategoryPreSelected = true;
                        categoryTypeDisplay.PreSelectedCatergory = category;
                        category.Selected = true;
                    }
                }

                var view = new RecipeCategoryFilterView(this, this.CategoryTypeDisplayModels);
                await PopupNavigation.Instance.PushAsync(view, true);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                this.elm.ClickDone(nameof(this.FilterCommandMethod));
            }
        }

        /// <summary>
        /// Opens the sort popup with this view model; picking a sort there goes through the
        /// SortType setter.
        /// </summary>
        private async void SortCommandMethod()
        {
            if (this.elm.SetClicked(nameof(this.SortCommandMethod), false))
            {
                return;
            }

            // Same offline handling as the filter command: toast, ClickDone, then return.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short, 24, null, null);
                this.elm.ClickDone(nameof(this.SortCommandMethod));
                return;
            }

            try
            {
                var view = new RecipeCategorySortView(this);
                await PopupNavigation.Instance.PushAsync(view, true);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                this.elm.ClickDone(nameof(this.SortCommandMethod));
            }
        }

        /// <summary>
        /// Replaces the list reference only. It neither reloads recipes nor updates
        /// SelectedCategoriesCount.
        /// </summary>
        public void UpdateCategoryTypeDisplays(List<CategoryTypeDisplay> categoryTypeDisplays)
        {
            this.categoryTypeDisplayModels = categoryTypeDisplays;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Replaces the item whose RecipeId matches the given recipe and rebuilds the collection,
        /// so the setter raises a change. A recipe with no match is ignored.
        /// </summary>
        public void UpdateRecipeDisplay(RecipeDisplay recipe)
        {
            var items = this.RecipeItems.ToList();

            if (items.Any(x => x.RecipeId.Equals(recipe.RecipeId)))
            {
                items[items.FindIndex(x => x.RecipeId.Equals(recipe.RecipeId))] = recipe;
                this.RecipeItems = new ObservableCollection<RecipeDisplay>(items);
                this.NotifyPropertyChanged(nameof(this.RecipeItems));
            }
        }

        /// <summary>
        /// Starts a fresh load: resets TotalItems and the threshold, fetches from offset 0 and
        /// replaces the whole collection. Errors are reported and the indicator is hidden.
        /// </summary>
        public async Task LoadSpecificCategoryRecipes()
        {
            try
            {
                this.TotalItems = 0;
                this.ItemThreshold = 1;

                var listResult = await this.GetRecipesData(0, this.categoryTypeDisplayModels);

                var recipes = listResult.Recipes;

                this.TotalItems = listResult.TotalCount;

                this.RecipeItems = new ObservableCollection<RecipeDisplay>(this.ConvertRecipesToRecipesDisplays(recipes));
                this.NotifyPropertyChanged(nameof(this.RecipeItems));
                this.NotifyPropertyChanged(nameof(this.RecipeCount));

                // The message carries the first recipe as its payload, so it is sent only when at
                // least one recipe came back.
                if(recipes?.Count > 0)
                {
                    MessagingCenter.Send(recipes.FirstOrDefault(), "ResetScrollToStart");
                }
            }
            catch (Exception ex)
            {
                await this.ShowOrHideBusyIndicator(false);
                ErrorHelper.ReportError(ex);                
            }            
        }

        /// <summary>
        /// Builds the list request and fetches it through the caching service. The endpoint key, a
        /// value of 7 and forceRefresh true are passed. The indicator is hidden at the end only
        /// when no exception occurs, so callers hide it in their catch blocks.
        /// </summary>
        public async Task<RecipeListResult> GetRecipesData(int currentRecipesCount, List<CategoryTypeDisplay> categoryTypeDisplays)
        {
            await this.ShowOrHideBusyIndicator(true);

            // BANNER_ID is parsed to an int on every call. currentRecipesCount is the paging
            // offset.
            var fetchData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), currentRecipesCount);

            fetchData.CategoryFilter = new List<string>();

            // The screen's own category is sent unless its name equals the translated all-recipes
            // title.
            if(this.recipeCategory != null && this.recipeCategory.CategoryName != TranslateExtension.ProvideValue("RecipeCategoryAllTitle"))
            {
                fetchData.CategoryFilter.Add(this.recipeCategory.CategoryID);
            }

            // Then every selected filter category is added once. For example, with screen category
            // "12" and selected "12" and "30", the filter is ["12","30"].
            if (categoryTypeDisplays != null && categoryTypeDisplays.Count > 0)
            {
                foreach (var selectedCategoryType in categoryTypeDisplays)
                {
                    foreach (var recipeCategory in selectedCategoryType.RecipeCategoryDMs)
                    {
                        if (recipeCategory.Selected && !fetchData.CategoryFilter.Any(x => x == recipeCategory.CategoryID))
                        {
                            fetchData.CategoryFilter.Add(recipeCategory.CategoryID);
                        }
                    }
                }
            }

            // The sort is sent as the enum member's name text.
            fetchData.SortOrder = this.sortType.ToString();

            RecipeListResult recipesResult;
            // The similar mode is checked before favorites, so it wins if both are set.
            if (this.isSimilarRecipes)
            {
                fetchData.RecipeID = this.SimilarRecipeId;
                recipesResult = await this.recipeCachingService.GetAsync<RecipeListResult>("ListSimilarRecipes", 7, forceRefresh: true, fetchData, this.SimilarRecipeId);
            }
            else if (this.IsFavoriteRecipes)
            {
                recipesResult = await this.recipeCachingService.GetAsync<RecipeListResult>("ListRecipeFavorites", 7, forceRefresh: true, fetchData);

                // Every recipe returned by the favorites endpoint is marked favorited on the
                // model.
                if (recipesResult?.Recipes?.Count > 0)
                {
                    foreach (var recipe in recipesResult.Recipes)
                    {
                        recipe.RecipeFavorite = true;
                    }
                }
            }
            else
            {
                recipesResult = await this.recipeCachingService.GetAsync<RecipeListResult>("ListRecipe", 7, forceRefresh: true, fetchData);
            }

            await this.ShowOrHideBusyIndicator(false);

            return recipesResult;
        }

        /// <summary>
        /// Groups a flat category list by CategoryTypeID into CategoryTypeDisplay entries. The
        /// category whose ID equals categoryToLock's ID is added with true. Types are then ordered
        /// with locked ones first and by type name.
        /// </summary>
        public void GetCategoryTypesFromCategories(List<RecipeCategory> recipesCategories, RecipeCategory categoryToLock = null)
        {
            try
            {
                this.categoryTypeDisplayModels = new List<CategoryTypeDisplay>();

                recipesCategories.ForEach(cat =>
                {
                    var catSort = this.categoryTypeDisplayModels.Find(x => x.CategoryTypeID == cat.CategoryTypeID);
                    // A category with a null type ID never joins an existing entry, so each such
                    // category gets a new CategoryTypeDisplay of its own.
                    if (catSort != null && catSort.CategoryTypeID != null)
                    {
                        if (cat.CategoryID == categoryToLock?.CategoryID)
                        {
                            catSort.AddCategory(cat.CategoryName, cat.CategoryID, true);
                        }
                        else
                        {
                            catSort.AddCategory(cat.CategoryName, cat.CategoryID);
                        }
                    }
                    else
                    {
                        var newType = new CategoryType { CategoryTypeID = cat.CategoryTypeID, CategoryTypeName = cat.CategoryTypeName };
                        var newCatType = new CategoryTypeDisplay(newType);

                        if (cat.CategoryID == categoryToLock?.CategoryID)
                        {
                            newCatType.AddCategory(cat.CategoryName, cat.CategoryID, true);
                        }
                        else
                        {
                            newCatType.AddCategory(cat.CategoryName, cat.CategoryID);
                        }

                        this.categoryTypeDisplayModels.Add(newCatType);
                    }
                });

                // OrderByDescending on a bool places true before false. For example, a locked
                // "Diet" type comes before an unlocked "Cuisine" type, and unlocked types follow
                // in name order.
                this.categoryTypeDisplayModels = this.categoryTypeDisplayModels.OrderByDescending(x => x.IsLocked).ThenBy(x => x.CategoryTypeName).ToList();
            }
            catch (Exception ex)
            {
                // The field was already replaced at the start, so after an exception it keeps the
                // partly built, unsorted list.
                ErrorHelper.ReportError(ex);
            }
        }
        #endregion
    }
}
