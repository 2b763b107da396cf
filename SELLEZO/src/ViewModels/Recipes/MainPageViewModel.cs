/*
 * Builds the state behind the recipe home page and handles its taps. FetchRecipeMainPageAPIData
 * reads app settings, categories, favorites, the recipe of the month and the recipe list through
 * the caching service. It stores the categories and recipe list in fields, then builds the
 * category button carousel and the highlighted category sections on the main thread.
 * MessagingCenter subscriptions keep favorite flags and liked or disliked recipes in step with
 * changes made on other pages. Each tap handler is guarded against repeat taps, opens a popup page
 * or saves a favorite, and sends an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Services.Recipes;
using SELLEZO.Services.Recipes.Caching;
using SELLEZO.Views.Recipes;

namespace SELLEZO.ViewModels.Recipes
{
    /// <summary>
    /// Relies on SetProperty, NotifyPropertyChanged, ShowOrHideBusyIndicator and elm, which it
    /// inherits. Call FetchRecipeMainPageAPIData before any command that reads
    /// recipeCategoryListResult. Pair SubscribeMessagingCentres with UnSubscribeMessagingCentres.
    /// </summary>
    public class MainPageViewModel : ViewModels.SmartShoppingList.SSLViewModel
    {
        /// <summary>
        /// Both services are resolved through DependencyService when the instance is created, so a
        /// missing registration shows up later as a null service on first use.
        /// </summary>
        private IRecipeService recipeService = DependencyService.Get<IRecipeService>();

        private IRecipeCachingService recipeCachingService = DependencyService.Get<IRecipeCachingService>();

        /// <summary>
        /// The full list of built sections, one per category up to the settings limit. The two
        /// fields below split it for the page layout.
        /// </summary>
        private List<RecipeCategoryDisplay> highlightedRecipeCategorySections;

        private RecipeCategoryDisplay firstHighlightedRecipeCategorySection;

        private List<RecipeCategoryDisplay> remainingHighlightedRecipeCategorySections;

        private bool isFavoriteVisible;

        /// <summary>
        /// Capped to six entries on load and after a favorite tap, but not after the
        /// RefreshFavoriteList message.
        /// </summary>
        private List<RecipeDisplay> favoriteRecipeList = new List<RecipeDisplay>();

        private RecipeDisplay recipeOTM;

        private List<RecipeCategoryDisplay> recipeCategoryCarouselDisplays;

        private ICommand genericCommand;

        /// <summary>
        /// Recipes from the ListRecipe read. The section builder filters this list by category, and
        /// the like/dislike message edits it in place.
        /// </summary>
        private List<RecipeDisplay> currentRecipeList;

        /// <summary>
        /// Set during the fetch. The assembly methods and every navigation command dereference it,
        /// so before a fetch they throw into their own catch blocks.
        /// </summary>
        private RecipeCategoryListResult recipeCategoryListResult;

        /// <summary>
        /// Supplies NumCategoriesToShowRecipeHomepage, which limits both the category id list and
        /// the number of highlighted sections.
        /// </summary>
        private RecipeApplicationSetting recipeAppSetting;

        public List<RecipeCategoryDisplay> HighlightedRecipeCategorySections
        {
            get { return highlightedRecipeCategorySections; }
            // Changing the section list also raises change events for the three derived
            // properties, so bindings on them re-read. AssembleRecipeCategorySections assigns
            // First and Remaining itself right after.
            set
            {
                SetProperty(ref highlightedRecipeCategorySections, value);
                NotifyPropertyChanged("FirstHighlightedRecipeCategorySection");
                NotifyPropertyChanged("RemainingHighlightedRecipeCategorySections");
                NotifyPropertyChanged("ShowFirstHighlightedRecipeCategorySection");
            }
        }

        public RecipeCategoryDisplay FirstHighlightedRecipeCategorySection
        {
            get { return firstHighlightedRecipeCategorySection; }
            set
            {
                SetProperty(ref firstHighlightedRecipeCategorySection, value);
                NotifyPropertyChanged("ShowFirstHighlightedRecipeCategorySection");
            }
        }

        public bool ShowFirstHighlightedRecipeCategorySection
        {
            get
            {
                // Null-conditional counts compare unequal to 0, so a null list or null Recipes
                // still gives true. Only an empty list or an empty first section hides it.
                if (HighlightedRecipeCategorySections?.Count == 0 || FirstHighlightedRecipeCategorySection?.Recipes?.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        public List<RecipeCategoryDisplay> RemainingHighlightedRecipeCategorySections
        {
            get { return remainingHighlightedRecipeCategorySections; }
            set
            {
                SetProperty(ref remainingHighlightedRecipeCategorySections, value);
            }
        }

        public bool IsFavoriteVisible
        {
            get { return isFavoriteVisible; }
            set
            {
                SetProperty(ref isFavoriteVisible, value);
            }
        }


        public RecipeDisplay RecipeOTM
        {
            get { return recipeOTM; }
            set { SetProperty(ref recipeOTM, value); }
        }

        public List<RecipeCategoryDisplay> RecipeCategoryCarouselDisplays
        {
            get { return recipeCategoryCarouselDisplays; }
            set { SetProperty(ref recipeCategoryCarouselDisplays, value); }
        }

        public List<RecipeDisplay> FavoriteRecipeList
        {
            get => favoriteRecipeList;
            // Every assignment runs UpdateFavouriteVisible, which marks each entry as a favorite
            // and recomputes IsFavoriteVisible.
            set
            {
                SetProperty(ref favoriteRecipeList, value);
                UpdateFavouriteVisible();
            }
        }

        public ICommand GenericCommand
        {
            get
            {
                // Created once and reused. The other commands below build a new Command on each
                // get.
                return genericCommand ??= new Command(GenericActionMethodAsync);
            }
        }

        public ICommand CategoryClickCommand
        {
            get
            {
                return new Command(CategoryClickActionMethodAsync);
            }
        }

        public ICommand FavoriteTappedCommand
        {
            get
            {
                return new Command(FavoriteTappedCommandMethod);
            }
        }

        public int TotalRecipes { get; set; }

        public ICommand RecipeClickCommand
        {
            get
            {
                return new Command(RecipeClickActionMethodAsync);
            }
        }

        public ICommand SeeAllCommand
        {
            get
            {
                return new Command(SeeAllActionMethodAsync);
            }
        }

        public ICommand SeeAllFavoritesCommand
        {
            get
            {
                return new Command(SeeAllFavoritesActionMethodAsync);
            }
        }

        /// <summary>
        /// Sets both lists to empty so the message handlers and section builder can read them
        /// before any fetch.
        /// </summary>
        public MainPageViewModel()
        {
            currentRecipeList = new List<RecipeDisplay>();
            favoriteRecipeList = new List<RecipeDisplay>();
        }

        /// <summary>
        /// Any exception is reported without rethrowing. The finally block still hides the busy
        /// indicator and builds the carousels, so the page is assembled from whatever fields were
        /// set before the failure.
        /// </summary>
        public async Task FetchRecipeMainPageAPIData()
        {
            try
            {
                // The same busy indicator is switched off in finally, whatever happens.
                await ShowOrHideBusyIndicator(true);

                // Parameters are the parsed banner id, the customer's member id, 0 and 40. The
                // same values are rebuilt wherever favorites are re-read.
                var favoritePostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40);
                // Each read goes through the caching service by key with futureMinutes 7 and
                // failOnEmpty true. The settings and categories are kept in fields for the later
                // assembly.
                recipeAppSetting = await recipeCachingService.GetAsync<RecipeApplicationSetting>("RecipeApplicationSettings", futureMinutes: 7, failOnEmpty:true);
                recipeCategoryListResult = await recipeCachingService.GetAsync<RecipeCategoryListResult>("RecipeCategory", futureMinutes: 7, failOnEmpty: true);
                var favoriteRecipes = await recipeCachingService.GetAsync<RecipeListResult>("ListRecipeFavorites", futureMinutes: 7, failOnEmpty: true, data: favoritePostData);
                // A null result or null Recipes gives an empty list. Otherwise only the first six
                // converted recipes are kept, and the setter then flags them as favorites.
                FavoriteRecipeList = favoriteRecipes?.Recipes == null ? new List<RecipeDisplay>() : ConvertRecipesToRecipesDisplays(favoriteRecipes?.Recipes).Take(6).ToList();
                // When this read returns null, RecipeOTM keeps its earlier value.
                var recp = await recipeCachingService.GetAsync<Recipe>("ListRecipeOfTheMonth", futureMinutes: 7, failOnEmpty: true);
                if (recp != null)
                {
                    RecipeOTM = new RecipeDisplay(recp);
                }
                // Takes the ids of the first min(limit, count) categories. For example, a limit of
                // 4 with 10 categories gives the first 4 ids, and with 2 categories gives both.
                List<string> listRecipeCategoryIdList = recipeCategoryListResult.Items.Any() ? recipeCategoryListResult.Items.GetRange(0, Math.Min(recipeAppSetting.NumCategoriesToShowRecipeHomepage, recipeCategoryListResult.Items.Count)).Select(o => o.CategoryID).ToList() : new List<string>();
                favoritePostData.CategoryOrFilter = listRecipeCategoryIdList ?? new List<string>();
                // The full recipe list read here is the source that AssembleRecipeCategorySections
                // filters by category.
                var listRecipes = await recipeCachingService.GetAsync<RecipeListResult>("ListRecipe", futureMinutes: 7, failOnEmpty: true);
                currentRecipeList = listRecipes?.Recipes == null ? new List<RecipeDisplay>() : ConvertRecipesToRecipesDisplays(listRecipes?.Recipes);
                // TotalRecipes is a plain auto-property, so this value raises no change
                // notification.
                TotalRecipes = listRecipes == null ? 0 : listRecipes.TotalCount;
                // Publishes the converted list with the list itself as sender under the message
                // GetRecipeList.
                MessagingCenter.Send(currentRecipeList, "GetRecipeList");
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
                // The assembly sets bound properties, so it runs directly when already on the main
                // thread and is posted to it otherwise.
                if (MainThread.IsMainThread)
                {
                    AssembleCarousels();    
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        AssembleCarousels();
                    });

                }
            }
        }

        /// <summary>
        /// Registers two handlers keyed on this instance. UnSubscribeMessagingCentres removes them
        /// by the same message names.
        /// </summary>
        public void SubscribeMessagingCentres()
        {
            // Called when another page changes a recipe's favorite state. It copies the flag onto
            // matching recipes shown here, then re-reads the favorites.
            MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshFavoriteList", async (RecipeDisplay sender) =>
            {
                if (sender != null)
                {
                    RecipeDisplay recipe = sender;
                    // The recipe of the month keeps its object and only receives the new flag.
                    if (recipe.RecipeId == RecipeOTM?.RecipeId)
                    {
                        RecipeOTM.RecipeFavorite = recipe.RecipeFavorite;
                    }
                    // Assumes HighlightedRecipeCategorySections has been built. Before a fetch it
                    // is null and this call throws inside the async handler.
                    HighlightedRecipeCategorySections.ForEach((RecipeCategoryDisplay categoryResult) =>
                    {
                        categoryResult.Recipes.Where((RecipeDisplay item) => item.RecipeId == recipe.RecipeId).ForEach((RecipeDisplay recp) =>
                        {
                            recp.RecipeFavorite = recipe.RecipeFavorite;
                        });
                    });
                    var favoriteRecipePostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40);
                    RecipeListResult result = await recipeCachingService.GetAsync<RecipeListResult>("ListRecipeFavorites", futureMinutes: 7, failOnEmpty: true, data: favoriteRecipePostData);
                    // Unlike the fetch and tap paths, this refresh keeps every returned favorite
                    // instead of the first six.
                    FavoriteRecipeList = result?.Recipes == null ? new List<RecipeDisplay>() : ConvertRecipesToRecipesDisplays(result?.Recipes).ToList();
                }
            });
            // Called when a recipe's like or dislike changes elsewhere. It swaps the sender object
            // into the local lists and rebuilds the sections so they show it.
            MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshListForLikeDislike", (RecipeDisplay sender) =>
            {
                if (sender != null)
                {
                    RecipeDisplay recipe = sender;
                    if (recipe.RecipeId == RecipeOTM?.RecipeId)
                    {
                        // Here the whole object is replaced rather than one flag copied. The
                        // setter raises a change event for the new instance.
                        RecipeOTM = recipe;
                    }
                    // Only recipes already in currentRecipeList trigger a rebuild. For example, a
                    // sender whose RecipeId matches the third entry replaces that entry and
                    // regroups every section.
                    if (currentRecipeList.Any((RecipeDisplay x) => x.RecipeId.Equals(recipe.RecipeId)))
                    {
                        int num = currentRecipeList.FindIndex((RecipeDisplay x) => x.RecipeId.Equals(recipe.RecipeId));
                        if (num >= 0)
                        {
                            currentRecipeList[num] = recipe;
                            AssembleRecipeCategorySections();
                        }
                    }
                }
            });
        }

        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshFavoriteList");
            MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshListForLikeDislike");
        }

        /// <summary>
        /// A null list hides the favorites area. Otherwise every entry is forced to favorite and
        /// the area shows only when at least one entry exists.
        /// </summary>
        private void UpdateFavouriteVisible()
        {
            if(favoriteRecipeList != null)
            {
                // The loop iterates over a copy of the list, but the objects are shared, so the
                // flags change on the originals.
                favoriteRecipeList.ToList().ForEach((RecipeDisplay recipe) =>
                {
                    recipe.RecipeFavorite = true;
                });
                IsFavoriteVisible = favoriteRecipeList.Count > 0;
            }
            else
            {
                IsFavoriteVisible = false;
            }

        }

        //Setup initial carousels to be shown on Recipe Tile List page
        private void AssembleCarousels()
        {
            // Buttons are built before the sections. Both read recipeCategoryListResult and report
            // their own failures, so a failed button build does not stop the sections.
            AssembleCategoryButtonData();
            AssembleRecipeCategorySections();
        }

        //Setup Recipe category buttoncarousel
        private void AssembleCategoryButtonData()
        {
            // On any exception the button carousel keeps its previous value.
            try
            {
                // Assemble a "All" button manually in addition to the rest which come from API
                var recipeCategoryButtons = new List<RecipeCategoryDisplay>();
                // The All button is built locally from translated strings and the image name
                // allrecipecategory, and it always sits first.
                var allCategory = new RecipeCategory
                {
                    CategoryID = TranslateExtension.ProvideValue("RecipeCategoryButtonAll"),
                    CategoryName = 
                    TranslateExtension.ProvideValue("RecipeCategoryAllTitle"),
                    CategoryImageURL = "allrecipecategory"
                };
                // The all flag marks this entry as the All button, unlike the ones built from the
                // API.
                var allCategoryButton = new RecipeCategoryDisplay(allCategory, all: true);
                recipeCategoryButtons.Add(allCategoryButton);

                var allRecipeCategories = new List<RecipeCategory>();
                // Null Items are replaced with an empty list on the shared result. The later Items
                // reads then see an empty list.
                if (recipeCategoryListResult.Items == null)
                {
                    recipeCategoryListResult.Items = new List<RecipeCategory>();
                }
                //For highlighting shopcat only for carousel
                if (recipeCategoryListResult.Items == null)
                {
                    recipeCategoryListResult.Items = new List<RecipeCategory>();
                }
                foreach (var category in recipeCategoryListResult.Items)
                {
                    // The comparison ignores case by upper-casing both sides. Null categories or
                    // type names give null, which never matches.
                    if (category?.CategoryTypeName?.ToUpper() == TranslateExtension.ProvideValue("RecipeCategoryCarouselCategoryType").ToUpper())
                    {
                        allRecipeCategories.Add(category);
                    }
                }
                // At most five API categories follow All. For example, eight matching categories
                // give All plus the first five, six buttons in total.
                var numCategories = allRecipeCategories.Count <= 5 ? allRecipeCategories.Count : 5;

                foreach (RecipeCategory category in allRecipeCategories.GetRange(0, numCategories))
                {
                    RecipeCategoryDisplay categoryButton = new RecipeCategoryDisplay(category);
                    recipeCategoryButtons.Add(categoryButton);
                }
                // Assigned only after the list is complete, so bindings see one change with the
                // finished buttons.
                RecipeCategoryCarouselDisplays = recipeCategoryButtons;
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
        }

        //Setup carousels
        private void AssembleRecipeCategorySections()
        {
            // On any exception the section properties keep their previous values.
            try
            {
                var tempHighlightedRecipeCategorySections = new List<RecipeCategoryDisplay>();

                //Normal overall list of recipe shopping categories set up for carousel to be shown on recipe tile list page
                if (recipeCategoryListResult.Items == null)
                {
                    recipeCategoryListResult.Items = new List<RecipeCategory>();
                }
                // The loop walks every category but stops adding once the settings limit is
                // reached. For example, a limit of 3 with 5 categories builds sections for the
                // first three.
                foreach (var category in recipeCategoryListResult.Items)
                {
                    var listNumber = tempHighlightedRecipeCategorySections.Count;
                    if (listNumber < recipeAppSetting.NumCategoriesToShowRecipeHomepage)
                    {
                        // A null result from RecipesFromList becomes an empty list, so a category
                        // with no recipes still gets a section.
                        var recipes = RecipeCategoryDisplay.RecipesFromList(category.CategoryID, currentRecipeList) ?? new List<RecipeDisplay>();
                        // Each section shows at most six recipes. For example, nine matches keep
                        // the first six in list order.
                        if (recipes.Count > 6)
                        {
                            recipes = recipes.GetRange(0, 6);
                        }
                        var recipeCategoryWithRecipes = new RecipeCategoryDisplay(category, recipes);
                        tempHighlightedRecipeCategorySections.Add(recipeCategoryWithRecipes);
                    }
                }
                // Going through the property raises notifications for the derived First, Remaining
                // and Show properties.
                HighlightedRecipeCategorySections = tempHighlightedRecipeCategorySections;

                // With zero sections, First and Remaining keep their previous values.
                if (HighlightedRecipeCategorySections?.Count > 0)
                {
                    FirstHighlightedRecipeCategorySection = HighlightedRecipeCategorySections[0];

                    // The first section is never filtered here and relies on
                    // ShowFirstHighlightedRecipeCategorySection instead. The rest drop sections
                    // flagged ShouldHideInCarouselBecauseEmpty. For example, sections A, B and C,
                    // with B empty, leave only C in Remaining.
                    RemainingHighlightedRecipeCategorySections = HighlightedRecipeCategorySections.GetRange(1, HighlightedRecipeCategorySections.Count - 1).Where(x => !x.ShouldHideInCarouselBecauseEmpty).ToList();
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
        }

        //callback for generic button or type action
        private async void GenericActionMethodAsync(object param)
        {
            // A true result from elm.SetClicked under this handler's name ends the call early.
            // ClickDone in finally releases the name so the next tap works.
            if (elm.SetClicked(nameof(GenericActionMethodAsync)))
            {
                return;
            }
            try
            {
                var genericParam = Convert.ToString(param);

                // Only the value back does anything: it pops the top popup page. Other parameters
                // pass through silently.
                if (genericParam == "back")
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethodAsync));
            }
        }

        //callback for category button click
        private async void CategoryClickActionMethodAsync(object param)
        {
            // The same repeat-tap guard as the other handlers, keyed by this method's name.
            if (elm.SetClicked(nameof(CategoryClickActionMethodAsync)))
            {
                return;
            }
            try
            {
                // A parameter that is not a RecipeCategoryDisplay becomes null, and the next line
                // throws into the catch, where it is reported.
                var categoryButton = param as RecipeCategoryDisplay;
                RecipeCategoryView recipeCategory = new RecipeCategoryView(categoryButton.Original);
                recipeCategory.ViewModel.GetCategoryTypesFromCategories(recipeCategoryListResult.Items, categoryButton.Original);
                // Recipes load before the page is pushed, so the popup opens with its content. A
                // failed load skips both the push and the analytics.
                await recipeCategory.ViewModel.LoadSpecificCategoryRecipes();
                await PopupNavigation.Instance.PushAsync(recipeCategory);
                // The analytics event is sent only after a successful push. It carries the
                // category name and the customer's CRC, member and store ids.
                var firebaseEvent = new Dictionary<string, string>
                {
                    { "category", categoryButton.CategoryName },
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                };
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_carousel, firebaseEvent);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
            finally
            {
                elm.ClickDone(nameof(CategoryClickActionMethodAsync));
            }
        }

        //callback for favorite heart tapped
        private async void FavoriteTappedCommandMethod(object param)
        {
            // The guard uses a literal string equal to the method name, matching the ClickDone
            // call in finally.
            if (elm.SetClicked("FavoriteTappedCommandMethod"))
            {
                return;
            }
            try
            {
                if (param is RecipeDisplay recipe)
                {
                    await ShowOrHideBusyIndicator(true);

                    var recipeFavorites = new SaveRecipeFavorites();
                    // The request carries the inverse of the current flag. isFavorite keeps that
                    // target state for the local update below.
                    recipeFavorites.RecipeFavorite = !recipe.RecipeFavorite;
                    var isFavorite = recipeFavorites.RecipeFavorite;
                    recipeFavorites.RecipeID = recipe.RecipeId;

                    //API call to cache-update favorites

                    if (await recipeService.SaveFavorites(recipeFavorites) == "Success")
                    {


                        // The recipe of the month is re-read from the cache, not toggled locally.
                        // Other recipes get the new flag in every highlighted section that holds
                        // them.
                        if (recipe.RecipeId == RecipeOTM?.RecipeId)
                        {
                            Recipe orRecipe = await recipeCachingService.GetAsync<Recipe>("ListRecipeOfTheMonth", futureMinutes: 7, failOnEmpty: true);
                            RecipeOTM = new RecipeDisplay(orRecipe);
                        }
                        else
                        {
                            HighlightedRecipeCategorySections.ForEach((RecipeCategoryDisplay categoryResult) =>
                            {
                                categoryResult.Recipes.Where((RecipeDisplay item) => item.RecipeId == recipe.RecipeId).ForEach((RecipeDisplay recp) =>
                                {
                                    recp.RecipeFavorite = isFavorite;
                                });
                            });
                        }
                        // Favorites are re-read after a successful save and trimmed to six, the
                        // same as the initial fetch.
                        var favoritePostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40);
                        var favorites = await recipeCachingService.GetAsync<RecipeListResult>("ListRecipeFavorites", futureMinutes: 7, failOnEmpty: true, data: favoritePostData);
                        FavoriteRecipeList = favorites?.Recipes == null ? new List<RecipeDisplay>() : ConvertRecipesToRecipesDisplays(favorites?.Recipes).Take(6).ToList();

                        // Tells other listeners to refresh their recommended recipes, using the
                        // string Favorite as sender.
                        MessagingCenter.Send("Favorite", "RefreshRecommendedRecipe");

                        var firebaseEvent = new Dictionary<string, string>
                        {
                            { "recipe ID", recipe.RecipeId },
                            { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                        };
						FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_favorite, firebaseEvent);
                    }
                    else
                    {
                        // Any reply other than Success leaves the local flags unchanged and shows
                        // an error toast.
                        await FailedToSaveFavorite();
                    }

                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                elm.ClickDone("FavoriteTappedCommandMethod");
                // The busy indicator is hidden here on every path, including a non-recipe
                // parameter that never showed it.
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Hides the busy indicator first, then picks the toast text by connectivity: a general
        /// failure text when online and the offline message when not.
        /// </summary>
        private async Task FailedToSaveFavorite()
        {
            await ShowOrHideBusyIndicator(false);
            if (CrossConnectivity.Current.IsConnected)
            {
                var str = TranslateExtension.ProvideValue("NotWorkingText");
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, str, ToastLength.Short, 24);
            }
            else
            {
                var str2 = TranslateExtension.ProvideValue("InternetOfflineMessage");
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, str2, ToastLength.Short, 24);
            }
        }

        //callback for recipe tile tap
        private async void RecipeClickActionMethodAsync(object param)
        {
            // The same repeat-tap guard, keyed by this method's name.
            if (elm.SetClicked(nameof(RecipeClickActionMethodAsync)))
            {
                return;
            }
            try
            {
                if (param is RecipeDisplay recipe)
                {
                    SingleRecipeDetailView readView = new SingleRecipeDetailView(recipe);
                    // The detail page is pushed only when its data load returns true. A false
                    // result is treated as a connectivity failure and shows the offline toast
                    // instead.
                    if (await readView.SetCategoriesAndFetchRecipeAPIData(recipeCategoryListResult.Items))
                    {

                        await PopupNavigation.Instance.PushAsync(readView);
                        var firebaseEvent = new Dictionary<string, string>
                        {
                            { "recipe ID", recipe?.RecipeId },
                            { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                        };
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_recipedetail, firebaseEvent);
                    }
                    else
                    {
                        await ShowOrHideBusyIndicator(false);
                        var failedDueToInternet = TranslateExtension.ProvideValue("InternetOfflineMessage");
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, failedDueToInternet, ToastLength.Short, 24);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                elm.ClickDone(nameof(RecipeClickActionMethodAsync));
            }
        }

        //callback for see all button
        private async void SeeAllActionMethodAsync(object param)
        {
            if (elm.SetClicked(nameof(SeeAllActionMethodAsync)))
            {
                return;
            }
            try
            {
                // Only a RecipeCategory parameter opens a page. Other types, including
                // RecipeCategoryDisplay, do nothing.
                if (param is RecipeCategory)
                {
                    var category = param as RecipeCategory;
                    RecipeCategoryView recipeCategory = new RecipeCategoryView(category);
                    recipeCategory.ViewModel.GetCategoryTypesFromCategories(recipeCategoryListResult.Items, category);
                    await recipeCategory.ViewModel.LoadSpecificCategoryRecipes();
                    await PopupNavigation.Instance.PushAsync(recipeCategory);

                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
            finally
            {
                elm.ClickDone(nameof(SeeAllActionMethodAsync));
            }
        }

        //callback for see all favorite button
        private async void SeeAllFavoritesActionMethodAsync(object param)
        {
            if (elm.SetClicked(nameof(SeeAllFavoritesActionMethodAsync)))
            {
                return;
            }
            try
            {
                // Opens the category page without a category and passes null as the selected
                // category when setting up its category types.
                RecipeCategoryView recipeCategory = new RecipeCategoryView();
                recipeCategory.ViewModel.GetCategoryTypesFromCategories(recipeCategoryListResult.Items, null);
                // The favorites mode flag is set before the load call, so it is already set when
                // loading runs.
                recipeCategory.ViewModel.IsFavoriteRecipes = true;
                await recipeCategory.ViewModel.LoadSpecificCategoryRecipes();
                await PopupNavigation.Instance.PushAsync(recipeCategory);

            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
            finally
            {
                elm.ClickDone(nameof(SeeAllFavoritesActionMethodAsync));
            }
        }
    }
}
