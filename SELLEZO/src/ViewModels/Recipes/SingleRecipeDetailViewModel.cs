/*
 * Backs a recipe detail popup: it holds the shown recipe, its grouped ingredients, ordered steps,
 * dietary categories and up to six similar recipes, and handles like, dislike, favorite, share,
 * print and add-to-shopping-list actions. The constructor fills the rating fields and dietary
 * categories from the passed recipe, and Init must then be awaited to load ingredients, similar
 * recipes, steps and the most recently modified shopping list through the recipe and shopping-list
 * caching services. Favorite, like and dislike changes go to the recipe service first and only
 * update local state and send MessagingCenter notifications when it reports success. Share and
 * print build one text body and one HTML body from the same recipe, ingredient dictionary and step
 * list. Each command handler is bracketed by SetClicked and ClickDone calls keyed by the handler's
 * name, so a repeat tap returns while the first run is still in progress.
 */
using Flurl.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.Dependency;
using SELLEZO.Localization;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services;
using SELLEZO.Services.Recipes;
using SELLEZO.Services.Recipes.Caching;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.Recipes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Recipes
{
    public class SingleRecipeDetailViewModel : SSLViewModel
    {
        /// <summary>
        /// Shopping list with the latest modified date, chosen in Init; it stays null when the user
        /// has no lists or no date matches a list, and AddToShoppingListCommandMethod then shows
        /// the "no lists" toast instead of opening the picker.
        /// </summary>
        private ShoppingList selectedShoppingList;
        private int index;
        private bool isSimilarRecipesAvailable;
        /// <summary>
        /// Three states: true for liked, false for disliked, null when the user has not rated; the
        /// like and dislike branches compare against true and false, so null lets either action
        /// run.
        /// </summary>
        private bool? isLikedRecipe;
        private RecipeDisplay selectedRecipe;
        /// <summary>
        /// Ingredients grouped by category name, where ingredients without a category share the
        /// empty-string key; built by GetIngredientsAsync and read by the share and print builders.
        /// </summary>
        private Dictionary<string, List<Ingredients>> selectedRecipeIngradients;
        private List<RecipeDisplay> similarRecipeList;
        private int likes;
        private int dislikes;
        private bool isSpecialDietVisible;
        private bool isStepsAvailable;
        private string ratingDisplay;
        private bool isImagesIndicatorVisible;
        private List<RecipeCategory> specialDietCategorys;
        /// <summary>
        /// Platform services are resolved once per view model instance, when its fields are
        /// initialized.
        /// </summary>
        private IPDFGeneratorService pdfGeneratorService = DependencyService.Get<IPDFGeneratorService>();
        /// <summary>
        /// Format templates for the PDF HTML; each {0} is filled through string.Format, and
        /// htmlNewLine separates blocks.
        /// </summary>
        private string htmlParagraph = "<p>{0}</p>";
        private string htmlList = "<ul>{0}</ul>";
        private string htmlListItem = "<li>{0}</li>";
        private string htmlNewLine = "</br>";
        private IRecipeService recipeService = DependencyService.Get<IRecipeService>();
        private IRecipeCachingService recipeCacheService = DependencyService.Get<IRecipeCachingService>();
        private ISSLCachingService sslCachingService = DependencyService.Get<ISSLCachingService>();
        private ICommand genericCommand;
        /// <summary>
        /// Starts as an empty list rather than null, so the share and print builders see an empty
        /// step list when Init finds no steps.
        /// </summary>
        private List<Steps> steps = new List<Steps>();
        private List<Ingredients> ingredients = new List<Ingredients>();

        #region Message Names
        /// <summary>
        /// MessagingCenter message names this view model sends and listens to.
        /// </summary>
        private const string RefreshFavoriteList = "RefreshFavoriteList";
        private const string RefreshRecommendedRecipe = "RefreshRecommendedRecipe";
        private const string RefreshListForLikeDislike = "RefreshListForLikeDislike";
        #endregion

        /// <summary>
        /// Callback passed to the PDF generator; PrintCommandMethod attaches
        /// PDFCreatedResponseHandler before each generation and the handler detaches itself when
        /// called.
        /// </summary>
        public event PDFCreationHandler pdfCreationResponse;

        public List<Steps> Steps
        {
            get { return steps; }
            set
            {
                SetProperty(ref steps, value);
            }
        }

        public int Index
        {
            get { return index; }
            set
            {
                SetProperty(ref index, value);
            }
        }

        public bool IsSimilarRecipesAvailable
        {
            get { return isSimilarRecipesAvailable; }
            set
            {
                SetProperty(ref isSimilarRecipesAvailable, value);
            }
        }

        public bool? IsLikedRecipe
        {
            get { return isLikedRecipe; }
            set
            {
                SetProperty(ref isLikedRecipe, value);
            }
        }

        public RecipeDisplay SelectedRecipe
        {
            get { return selectedRecipe; }
            set
            {
                SetProperty(ref selectedRecipe, value);
            }
        }

        /// <summary>
        /// Raises a change notification for this property again after SetProperty, so bindings are
        /// notified in addition to whatever SetProperty itself raises.
        /// </summary>
        public Dictionary<string, List<Ingredients>> SelectedRecipeIngradients
        {
            get { return selectedRecipeIngradients; }
            set
            {
                SetProperty(ref selectedRecipeIngradients, value);                
                NotifyPropertyChanged(nameof(SelectedRecipeIngradients));
            }
        }

        public List<Ingredients> Ingredients
        {
            get { return ingredients; }
            set
            {
                SetProperty(ref ingredients, value);
            }
        }

        public List<RecipeDisplay> SimilarRecipeList
        {
            get { return similarRecipeList; }
            set
            {
                SetProperty(ref similarRecipeList, value);
            }
        }

        public int Likes
        {
            get { return likes; }
            set
            {
                SetProperty(ref likes, value);
            }
        }

        public int Dislikes
        {
            get { return dislikes; }
            set
            {
                SetProperty(ref dislikes, value);
            }
        }

        public bool IsSpecialDietVisible
        {
            get { return isSpecialDietVisible; }
            set
            {
                SetProperty(ref isSpecialDietVisible, value);
            }
        }

        public bool IsStepsAvailable
        {
            get { return isStepsAvailable; }
            set
            {
                SetProperty(ref isStepsAvailable, value);
            }
        }

        public string RatingDisplay
        {
            get { return ratingDisplay; }
            set
            {
                SetProperty(ref ratingDisplay, value);
            }
        }

        public bool IsImagesIndicatorVisible
        {
            get { return isImagesIndicatorVisible; }
            set
            {
                SetProperty(ref isImagesIndicatorVisible, value);
            }
        }

        public List<RecipeCategory> SpecialDietCategorys
        {
            get { return specialDietCategorys; }
            set
            {
                SetProperty(ref specialDietCategorys, value);
            }
        }

        /// <summary>
        /// Category list supplied from outside; it is passed on to the similar-recipe detail view
        /// and the "see all" category view, and is not filled here.
        /// </summary>
        public List<RecipeCategory> RecipesCategories { get; set; }

        /// <summary>
        /// Unlike the other commands, this one is created once and cached in its field; the others
        /// build a new Command on every get.
        /// </summary>
        public ICommand GenericCommand
        {
            get
            {
                return genericCommand ?? (genericCommand = new Command<object>(GenericActionMethodAsync));
            }
        }

        public ICommand ShareCommand
        {
            get
            {
                return new Command<object>(ShareCommandMethod);
            }
        }

        public ICommand AddToShoppingListCommand
        {
            get
            {
                return new Command<object>(AddToShoppingListCommandMethod);
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return new Command<object>(PrintCommandMethod);
            }
        }

        public ICommand SeeAllCommand
        {
            get
            {
                return new Command(SeeAllCommandMethod);
            }
        }

        public ICommand RecipeClickCommand
        {
            get
            {
                return new Command<object>(ShowSimilarRecipeDetails);
            }
        }

        public ICommand FavoriteTappedCommand
        {
            get
            {
                return new Command<object>(FavouriteClickCommandMethod);
            }
        }

        /// <summary>
        /// Sets the bound property, then copies the rating and image fields from the recipe and
        /// picks out its dietary categories; Init still has to be awaited to load ingredients,
        /// steps and similar recipes.
        /// </summary>
        public SingleRecipeDetailViewModel(RecipeDisplay recipe)
        {
            SelectedRecipe = recipe;

            UpdateRecipeData(recipe);
            GetSpecialDiets();
        }

        /// <summary>
        /// Loads everything the popup needs besides the recipe itself, in the order ingredients,
        /// similar recipes, steps, shopping lists. It returns false only when ingredients or steps
        /// came back null and the device is offline; otherwise it hides the busy indicator and
        /// returns true, even if some lists are empty.
        /// </summary>
        public async Task<bool> Init()
        {
            await ShowOrHideBusyIndicator(true);
            SelectedRecipeIngradients = await GetIngredientsAsync();
            // The recipe ID is set on the same request object after construction, which is what
            // makes the service search for recipes similar to this one.
            RecipeListPostData data = new RecipeListPostData
                (int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest");
            data.RecipeID = selectedRecipe.RecipeId;

            var recipeListResult = await recipeService.GetSimilarRecipes(data);
            // Caps the list at six entries, for example 40 returned recipes become 6; a null
            // result or null Recipes collection gives an empty list instead of null.
            SimilarRecipeList = (recipeListResult?.Recipes is null ? new List<RecipeDisplay>() 
                : ConvertRecipesToRecipesDisplays(recipeListResult.Recipes).Take(6)).ToList();
            IsSimilarRecipesAvailable = (similarRecipeList is not null) && (similarRecipeList?.Count > 0)
                ? true : false;

            // Steps are read through the recipe caching service under the steps cache key and the
            // recipe ID.
            List<Steps> steps = await recipeCacheService.GetCollectionAsync<Steps>
                (HTTPStrings.CacheKeys.RecipeSteps, (int)CacheDuration.Never, true,
                selectedRecipe.RecipeId);

            // Loads the member's shopping lists so a default target list can be chosen for adding
            // ingredients.
            List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>
                (HTTPStrings.CacheKeys.GetShoppingLists, null,
                (int)CacheDuration.Never, false, CustomerInfoHelper.Instance.GetCustomerMemberId());

            if (shoppingLists?.Count > 0)
            {
                // Map from shopping-list ID string to its last modification time, used only to
                // choose the most recent list.
                Dictionary<string, DateTime> modifiedDates = await sslCachingService
                    .GetAsync<Dictionary<string, DateTime>>
                    (HTTPStrings.CacheKeys.ListModifiedDates,
                    (int)CacheDuration.Never, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                
                if (modifiedDates is not null && modifiedDates?.Count > 0)
                {
                    // Picks the key with the newest date; for example {"12": d1, "7": d2} with d2
                    // later than d1 gives "7", which is then matched against each list's Id
                    // converted to string.
                    string id = modifiedDates.OrderByDescending(x => x.Value).FirstOrDefault().Key;
                    selectedShoppingList = shoppingLists.FirstOrDefault(x=>x.Id.ToString().Equals(id));
                }
            }

            // Steps are sorted by StepID before display; the share and print output numbers them
            // 1, 2, 3 by this sorted position, not by StepID.
            if (steps?.Count > 0)
            {
                IsStepsAvailable = true;
                Steps = steps.OrderBy(x => x.StepID).ToList();
            }

            // A null result, unlike an empty one, is treated as a failed load, and is reported
            // only when there is no connection.
            if (selectedRecipeIngradients is null || steps is null)
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    return false;
                }
            }            

            await ShowOrHideBusyIndicator(false);
            return true;
        }

        /// <summary>
        /// Toggles the favorite flag of the tapped recipe, which can be the main recipe or one of
        /// the similar recipes. The server is sent the negated flag first, and only on the exact
        /// reply "Success" is the local flag flipped, so a failed call leaves the UI unchanged.
        /// </summary>
        private async void FavouriteClickCommandMethod(object param)
        {
            if (elm.SetClicked(nameof(FavouriteClickCommandMethod))) return;
            try
            {
                RecipeDisplay recipeToFavorite = param as RecipeDisplay;
                if (recipeToFavorite is not null)
                {
                    await ShowOrHideBusyIndicator(true);

                    SaveRecipeFavorites data = new SaveRecipeFavorites();
                    data.RecipeFavorite = !recipeToFavorite.RecipeFavorite;
                    data.RecipeID = recipeToFavorite.RecipeId;
                    var response = await recipeService.SaveFavorites(data);
                    if (response == "Success")
                    {
                        recipeToFavorite.RecipeFavorite = !recipeToFavorite.RecipeFavorite;
                        // RecipeFavorite is changed on the instance in place, so SelectedRecipe's
                        // notification is raised by hand to refresh bindings that read through it.
                        NotifyPropertyChanged(nameof(SelectedRecipe));
                        // The tapped recipe is the message sender; subscribers registered for
                        // RecipeDisplay with these message names receive it, including this view
                        // model's own subscription in SubscribeMessagingCentres.
                        MessagingCenter.Send(recipeToFavorite, nameof(RefreshFavoriteList));
                        MessagingCenter.Send(recipeToFavorite, nameof(RefreshRecommendedRecipe));

                        // The analytics event carries the ID of the page's selected recipe, not of
                        // the tapped recipe passed in as the parameter.
                        Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                            {
                                { FirebaseParameter.RecipeID, selectedRecipe?.RecipeId},
                                {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                                {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                                {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                            };
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_favorite, dictionaryParameter);
                    }
                    else
                    {
                        await FailedToSaveFavorite();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(FavouriteClickCommandMethod));
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Hides the busy indicator and shows a generic error toast when online, or the offline
        /// message when there is no connection.
        /// </summary>
        private async Task FailedToSaveFavorite()
        {
            await ShowOrHideBusyIndicator(false);

            if (CrossConnectivity.Current.IsConnected)
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("NotWorkingText"));
            }
            else
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"));
            }
        }

        /// <summary>
        /// Keeps only categories whose type name is "Dietary Need", compared in upper case so the
        /// check ignores letter case; when the recipe has no categories, SpecialDietCategorys stays
        /// null and IsSpecialDietVisible keeps its false default.
        /// </summary>
        private void GetSpecialDiets()
        {
            if (selectedRecipe.RecipeCategories?.Count > 0)
            {
                SpecialDietCategorys = selectedRecipe.RecipeCategories
                    .Where(x => x.CategoryTypeName.ToUpper() == "Dietary Need".ToUpper()).ToList();
                IsSpecialDietVisible = SpecialDietCategorys is not null && SpecialDietCategorys.Count > 0 ? true : false;
            }
        }

        /// <summary>
        /// Opens a new detail popup for a tapped similar recipe; the view loads its data before
        /// being pushed, and when loading fails the offline toast is shown instead of navigating.
        /// </summary>
        private async void ShowSimilarRecipeDetails(object param)
        {
            if (elm.SetClicked(nameof(ShowSimilarRecipeDetails))) return;
            try
            {
                RecipeDisplay recipe = param as RecipeDisplay;
                if (recipe is not null)
                {
                    SingleRecipeDetailView view = new SingleRecipeDetailView(recipe);
                    if (await view.SetCategoriesAndFetchRecipeAPIData(RecipesCategories))
                    {
                        await PopupNavigation.Instance.PushAsync(view, true);
                    }
                    else
                    {
                        await ShowOrHideBusyIndicator(false);
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ShowSimilarRecipeDetails));
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Dispatches on the command parameter as a string: "back" closes the popup, "like" and
        /// "dislike" save a rating; any other value, including null, which Convert.ToString turns
        /// into an empty string, does nothing.
        /// </summary>
        private async void GenericActionMethodAsync(object param)
        {
            if (elm.SetClicked(nameof(GenericActionMethodAsync))) return;
            try
            {
                switch (Convert.ToString(param))
                {
                    case "back":

                        await PopupNavigation.Instance.PopAsync(true);

                        break;

                    case "like":

                        // Runs when the recipe is unrated or disliked; tapping like on an already
                        // liked recipe does nothing.
                        if (IsLikedRecipe != true)
                        {
                            await ShowOrHideBusyIndicator(true);

                            bool response = await recipeService.SaveRecipeLikes(selectedRecipe.RecipeId, true);
                            if (response)
                            {
                                // The new rating is set locally first, then
                                // GetLatestRecipeDataAndUpdateUI replaces the recipe with the
                                // server copy, whose RecipeLike, like and dislike counts overwrite
                                // these values.
                                IsLikedRecipe = true;
                                selectedRecipe.RecipeLike = true;
                                await GetLatestRecipeDataAndUpdateUI();
                                // SelectedRecipe is read after the refresh, so these messages
                                // carry the refreshed instance when the reload succeeded.
                                MessagingCenter.Send(SelectedRecipe, nameof(RefreshListForLikeDislike));
                                MessagingCenter.Send(SelectedRecipe, nameof(RefreshFavoriteList));

                                Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                                {
                                    { FirebaseParameter.RecipeID, selectedRecipe.RecipeId},
                                   { FirebaseParameter.RecipeRating , "Like"},
                                    {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                                    {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                                    {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                                };
                                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_rate, dictionaryParameter);
                            }
                            else
                            {
                                await FailedToSaveLikes();
                            }
                        }

                        break;

                    case "dislike":

                        // Runs when the recipe is unrated or liked; tapping dislike on an already
                        // disliked recipe does nothing.
                        if (IsLikedRecipe != false)
                        {
                            await ShowOrHideBusyIndicator(true);

                            bool response = await recipeService.SaveRecipeLikes(selectedRecipe.RecipeId, false);

                            if (response)
                            {
                                IsLikedRecipe = false;
                                selectedRecipe.RecipeLike = false;
                                await GetLatestRecipeDataAndUpdateUI();
                                MessagingCenter.Send(SelectedRecipe, nameof(RefreshListForLikeDislike));
                                MessagingCenter.Send(SelectedRecipe, nameof(RefreshFavoriteList));

                                Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                                {
                                    { FirebaseParameter.RecipeID, selectedRecipe.RecipeId},
                                   { FirebaseParameter.RecipeRating , "Dislike"},
                                    {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                                    {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                                    {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                                };
                                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_rate, dictionaryParameter);
                            }
                            else
                            {
                                await FailedToSaveLikes();
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethodAsync));
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Same fallback as FailedToSaveFavorite: hides the busy indicator and picks the error text
        /// by connectivity.
        /// </summary>
        private async Task FailedToSaveLikes()
        {
            await ShowOrHideBusyIndicator(false);

            if (CrossConnectivity.Current.IsConnected)
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("NotWorkingText"));
            }
            else
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"));
            }
        }

        /// <summary>
        /// Reloads this one recipe through the caching service, using the same request shape as the
        /// similar-recipes call with the recipe ID set, and applies the first result. When the
        /// result is null or has no recipes, the locally set values stay as they are.
        /// </summary>
        private async Task GetLatestRecipeDataAndUpdateUI()
        {
            RecipeListPostData data = new RecipeListPostData
                (int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest");
            data.RecipeID = selectedRecipe.RecipeId;

            var listRecipeResult = await recipeCacheService.GetAsync<RecipeListResult>
                (HTTPStrings.CacheKeys.ListRecipe,
                (int)CacheDuration.Never, true, data);
            if (listRecipeResult is not null)
            {
                if (listRecipeResult.Recipes?.Count > 0)
                {
                    UpdateRecipeData(new RecipeDisplay(listRecipeResult.Recipes.FirstOrDefault()));
                }
            }
        }

        /// <summary>
        /// Assigns the field directly rather than the SelectedRecipe property, so no SelectedRecipe
        /// notification is raised here; the rating fields are set through their properties and do
        /// notify.
        /// </summary>
        private void UpdateRecipeData(RecipeDisplay recipe)
        {
            selectedRecipe = recipe;
            IsLikedRecipe = selectedRecipe.RecipeLike;
            Likes = selectedRecipe.Likes;
            Dislikes = selectedRecipe.Dislikes;
            RatingDisplay = selectedRecipe.RatingDisplay;
            // The page indicator is shown only for two or more images: 1 image gives false, 3 give
            // true, and a null list gives false because the lifted comparison with null is false.
            IsImagesIndicatorVisible = selectedRecipe.RecipeImages?.Count > 1 ? true : false;
        }

        /// <summary>
        /// Builds the category view for all recipes similar to this one and waits for its recipes
        /// to load before pushing it, so the popup opens already filled.
        /// </summary>
        private async void SeeAllCommandMethod()
        {
            if (elm.SetClicked(nameof(SeeAllCommandMethod))) return;
            try
            {
                RecipeCategoryView view = new RecipeCategoryView(null, true);
                view.ViewModel.GetCategoryTypesFromCategories(RecipesCategories);
                view.ViewModel.SimilarRecipeId = selectedRecipe.RecipeId;

                await view.ViewModel.LoadSpecificCategoryRecipes();
                await PopupNavigation.Instance.PushAsync(view, true);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(SeeAllCommandMethod));
            }
        }

        /// <summary>
        /// Reads the ingredients from the cache and groups them by category after sorting by
        /// ItemSeqNum. For example items 1 "Sauce", 2 with no category and 3 "Sauce" give {"Sauce":
        /// [1, 3], "": [2]}. A null ingredient list returns null, which Init treats as a failed
        /// load.
        /// </summary>
        private async Task<Dictionary<string, List<Ingredients>>> GetIngredientsAsync()
        {
            Ingredients = await recipeCacheService.GetCollectionAsync<Ingredients>
                (HTTPStrings.CacheKeys.RecipeIngredients, (int)CacheDuration.Never, true, selectedRecipe.RecipeId);

            return Ingredients?.OrderBy(p => p.ItemSeqNum)
                             .GroupBy(x => x.RecipeIngredientsCategoryName ?? string.Empty)
                             .ToDictionary(gdc => gdc.Key, gdc => gdc is null ? null : gdc.ToList());
        }

        /// <summary>
        /// Opens the list picker popup only when Init found a default shopping list; the analytics
        /// event is sent in both cases.
        /// </summary>
        private async void AddToShoppingListCommandMethod(object param)
        {            
            if (elm.SetClicked(nameof(AddToShoppingListCommandMethod))) return;
            try
            {
                if (selectedShoppingList is null)
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("RecipeIngredientsAddToNoLists"), ToastLength.Long);
                }
                else
                {
                    // The picker gets this view model, so it can read the ingredients and report
                    // back through ShowToast.
                    await PopupNavigation.Instance.PushAsync(new RecipeAddToShopinglistView(this));
                }


                Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                        {
                            { FirebaseParameter.RecipeID, selectedRecipe?.RecipeId},
                            {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                            {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                            {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                        };
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_addtolist, dictionaryParameter);

            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(AddToShoppingListCommandMethod));
            }
        }

        /// <summary>
        /// Shares the recipe as plain text through the platform share sheet, using the recipe name
        /// as subject and title.
        /// </summary>
        private async void ShareCommandMethod(object param)
        {
            if (elm.SetClicked(nameof(ShareCommandMethod))) return;
            try
            {
                 var shareBody = GenerateRecipeText(selectedRecipe, selectedRecipeIngradients, Steps);

                await Share.RequestAsync(new ShareTextRequest
                {
                    Text = shareBody,
                    Subject = selectedRecipe.RecipeName,
                    Title = selectedRecipe.RecipeName
                });

                Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                        {
                            { FirebaseParameter.RecipeID, selectedRecipe?.RecipeId},
                            {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                            {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                            {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                        };
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_share, dictionaryParameter);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                elm.ClickDone(nameof(ShareCommandMethod));
            }
        }

        /// <summary>
        /// The order matters: AddRecipesInfoText replaces the body, while the other three append,
        /// so it must run first.
        /// </summary>
        private string GenerateRecipeText(RecipeDisplay recipe, Dictionary<string, List<Ingredients>> ingredients, List<Steps> steps)
        {
            var shareBody = string.Empty;

            AddRecipesInfoText(ref shareBody, recipe);
            AddIngredientsInfoText(ref shareBody, ingredients);
            AddStepsInfoText(ref shareBody, steps);
            AddNutritionInfoText(ref shareBody, recipe);

            return shareBody;
        }

        /// <summary>
        /// Always appended, even when the recipe's nutrition text is empty, so the heading appears
        /// in every shared text.
        /// </summary>
        private void AddNutritionInfoText(ref string body, RecipeDisplay recipe)
        {
            StringBuilder nutritionInfoText = new StringBuilder();
            nutritionInfoText.Append($"\n");
            nutritionInfoText.Append(TranslateExtension.ProvideValue("NutritionInfoText"));
            nutritionInfoText.Append($"\n{recipe.NutritionInfo}");

            body += nutritionInfoText.ToString();
        }

        private void AddStepsInfoText(ref string body, List<Steps> steps)
        {
            if (steps is not null && steps?.Count > 0)
            {
                StringBuilder stepsInfoText = new StringBuilder();
                stepsInfoText.Append($"\n");
                stepsInfoText.Append(TranslateExtension.ProvideValue("LetsMakeItText"));

                int counter = 1;
                foreach (var step in steps)
                {
                    stepsInfoText.Append($"\n{string.Format(TranslateExtension.ProvideValue("StepText"), counter)}");
                    stepsInfoText.Append($"\n{step.StepDescription}");
                    stepsInfoText.Append($"\n");
                    counter++;
                }

                body += stepsInfoText.ToString();
            }
        }

        /// <summary>
        /// A single group with a blank name is printed without a heading; otherwise each group is
        /// printed as "Name:" followed by its items and a blank line, so an uncategorized group
        /// next to named ones is printed under a bare ":".
        /// </summary>
        private void AddIngredientsInfoText(ref string body, Dictionary<string, List<Ingredients>> ingredients)
        {
            if (ingredients is not null && ingredients?.Count > 0)
            {
                StringBuilder ingredientsInfoText = new StringBuilder();
                ingredientsInfoText.Append($"\n");
                ingredientsInfoText.Append(TranslateExtension.ProvideValue("IngredientsText"));

                if (ingredients.Count == 1 && string.IsNullOrWhiteSpace(ingredients.FirstOrDefault().Key))
                {
                    AddIngredientsSection(ingredients.FirstOrDefault().Value, ingredientsInfoText);
                    ingredientsInfoText.Append($"\n");
                }
                else
                {
                    foreach (var key in ingredients)
                    {
                        ingredientsInfoText.Append(key.Key + ":");
                        AddIngredientsSection(key.Value, ingredientsInfoText);
                        ingredientsInfoText.Append($"\n");
                        ingredientsInfoText.Append($"\n");
                    }
                }
                body += ingredientsInfoText.ToString();
            }
        }

        private void AddIngredientsSection(List<Ingredients> ingredients, StringBuilder ingradientValues)
        {
            foreach (Ingredients item in ingredients.OrderBy(x => x.ItemSeqNum))
            {
                // Each item becomes a dash line of quantity, unit and name, for example "\n-2 cups
                // flour".
                ingradientValues.Append($"\n-{ string.Format("{0} {1} {2}", item.ItemQuantity, item.ItemUnitOfMeasure, item.ItemName)}");
            }
        }

        /// <summary>
        /// Header block with the name, like percentage, prep and cook times, servings and dietary
        /// list; it assigns rather than appends, so anything already in the body is discarded.
        /// </summary>
        private void AddRecipesInfoText(ref string body, RecipeDisplay recipe)
        {
            StringBuilder recipeInfoText = new StringBuilder();

            recipeInfoText.Append(recipe.RecipeName);
            recipeInfoText.Append($"\n{string.Format(TranslateExtension.ProvideValue("WouldMakeThisText"), recipe.Recipe.PercentageLike)}");

            recipeInfoText.Append($"\n");
            recipeInfoText.Append($"\n{string.Format("{0}: {1} {2}", TranslateExtension.ProvideValue("PrepTimeText"), recipe.PrepareTimeMins, TranslateExtension.ProvideValue("MinuteUOMText"))}");
            recipeInfoText.Append($"\n{string.Format("{0}: {1} {2}", TranslateExtension.ProvideValue("CookingTimeText"), recipe.CookTimeMins, TranslateExtension.ProvideValue("MinuteUOMText"))}");
            recipeInfoText.Append($"\n{string.Format("{0}: {1}", TranslateExtension.ProvideValue("ServingSizeText"), recipe.Servings)}");

            // The dietary list comes from this view model's SpecialDietCategorys field, not from
            // the recipe passed in.
            if (specialDietCategorys?.Count > 0)
            {
                recipeInfoText.Append($"\n{TranslateExtension.ProvideValue("SpecialDietsText")}");
                foreach (var specialDiet in specialDietCategorys)
                {
                    recipeInfoText.Append($"\n{specialDiet.CategoryName}");
                }
            }

            recipeInfoText.Append($"\n ");
            body = recipeInfoText.ToString();
        }

        /// <summary>
        /// Builds the recipe HTML and hands it to the platform PDF service. The busy indicator
        /// stays on until PDFCreatedResponseHandler runs or an exception occurs, and the print
        /// analytics event is sent as soon as generation is requested, whatever its outcome.
        /// </summary>
        private async void PrintCommandMethod(object obj)
        {
            if (elm.SetClicked(nameof(PrintCommandMethod))) return;
            try
            {
                await ShowOrHideBusyIndicator(true);

                var htmlBody = GeneratePDFTemplate(selectedRecipe, selectedRecipeIngradients, Steps);
                var fileName = "Recipe.pdf";

                pdfCreationResponse += PDFCreatedResponseHandler;
                // The delegate value is passed as it is at this moment, so the handler removing
                // itself from the event later does not change the delegate the service already
                // holds.
                pdfGeneratorService.CreatePDF(htmlBody, fileName, pdfCreationResponse);

                Dictionary<string, string> dictionaryParameter = new Dictionary<string, string>
                        {
                            { FirebaseParameter.RecipeID, selectedRecipe?.RecipeId},
                            {FirebaseParameter.CRC_ID, CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                            {FirebaseParameter.MEMBER_ID, CustomerInfoHelper.Instance.GetCustomerMemberId()},
                            {FirebaseParameter.STORE_ID, CustomerInfoHelper.Instance.GetCustomerStoreId()},
                        };
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_print, dictionaryParameter);

            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                elm.ClickDone(nameof(PrintCommandMethod));
            }
        }

        /// <summary>
        /// Wraps the same sections as the shared text in an HTML document with a small style block;
        /// as in the text version, AddRecipesInfo must run first because it replaces the body.
        /// </summary>
        private string GeneratePDFTemplate(RecipeDisplay recipe, Dictionary<string, List<Ingredients>> ingredients, List<Steps> steps)
        {
            string htmlText = "<html><style>p{margin:0;font-size:16;}ul{margin:0;font-size:16;}</style>";
            string body = string.Empty;

            AddRecipesInfo(ref body, recipe);
            AddIngredientsInfo(ref body, ingredients);
            AddStepsInfo(ref body, steps);
            AddNutritionInfo(ref body, recipe);

            body = $"<body>{body}</body>";
            return htmlText + body + "</html>";
        }

        private void AddNutritionInfo(ref string body, RecipeDisplay recipe)
        {
            StringBuilder nutritionInfo = new StringBuilder();
            nutritionInfo.Append(TranslateExtension.ProvideValue("NutritionInfoText"));
            nutritionInfo.Append(string.Format(htmlParagraph, recipe.NutritionInfo));

            body += nutritionInfo.ToString();
        }

        private void AddStepsInfo(ref string body, List<Steps> steps)
        {
            if (steps is not null && steps?.Count > 0)
            {
                StringBuilder stepsInfo = new StringBuilder();
                stepsInfo.Append(TranslateExtension.ProvideValue("LetsMakeItText"));

                int counter = 1;

                foreach (var step in steps)
                {
                    stepsInfo.Append(string.Format(htmlParagraph, string.Format(TranslateExtension.ProvideValue("StepText"), counter)));
                    stepsInfo.Append(string.Format(htmlParagraph, step.StepDescription));
                    stepsInfo.Append(htmlNewLine);
                    counter++;
                }

                body += stepsInfo.ToString();
            }
        }

        /// <summary>
        /// Same grouping rule as the text version: a single blank-named group is printed without a
        /// heading, otherwise each group name is followed by ":" and its item list.
        /// </summary>
        private void AddIngredientsInfo(ref string body, Dictionary<string, List<Ingredients>> ingredients)
        {
            if (ingredients is not null && ingredients?.Count > 0)
            {
                StringBuilder ingredientsInfo = new StringBuilder();
                ingredientsInfo.Append(TranslateExtension.ProvideValue("IngredientsText"));

                if (ingredients.Count == 1 && string.IsNullOrWhiteSpace(ingredients.FirstOrDefault().Key))
                {
                    AddIngredientsSectionForPDF(ingredients.FirstOrDefault().Value, ingredientsInfo);
                    ingredientsInfo.Append(htmlNewLine);
                }
                else
                {
                    foreach (var key in ingredients)
                    {
                        ingredientsInfo.Append(key.Key + ":");
                        AddIngredientsSectionForPDF(key.Value, ingredientsInfo);
                        ingredientsInfo.Append(htmlNewLine);
                    }
                }
                body += ingredientsInfo.ToString();
            }
        }

        /// <summary>
        /// Renders one group as a single list, for example "&lt;ul&gt;&lt;li&gt;2 cups
        /// flour&lt;/li&gt;&lt;/ul&gt;", with items sorted by ItemSeqNum.
        /// </summary>
        private void AddIngredientsSectionForPDF(List<Ingredients> ingredients, StringBuilder ingradientValues)
        {
            StringBuilder ingredientList = new StringBuilder();

            foreach (Ingredients item in ingredients.OrderBy(x => x.ItemSeqNum))
            {
                ingredientList.Append(string.Format(htmlListItem, $"{item.ItemQuantity} {item.ItemUnitOfMeasure} {item.ItemName}"));
            }

            ingradientValues.Append(string.Format(htmlList, ingredientList.ToString()));
        }

        /// <summary>
        /// HTML header block matching AddRecipesInfoText, with each line wrapped in a paragraph.
        /// </summary>
        private void AddRecipesInfo(ref string body, RecipeDisplay recipe)
        {
            StringBuilder recipeInfo = new StringBuilder();

            recipeInfo.Append($"<p>{recipe.RecipeName}</p>");
            recipeInfo.Append($"<p>{string.Format(TranslateExtension.ProvideValue("WouldMakeThisText"), recipe.Recipe.PercentageLike)}</p>");

            recipeInfo.Append(htmlNewLine);
            recipeInfo.Append(string.Format(htmlParagraph, $"{TranslateExtension.ProvideValue("PrepTimeText")}: {recipe.PrepareTimeMins} {TranslateExtension.ProvideValue("MinuteUOMText")}"));
            recipeInfo.Append(string.Format(htmlParagraph, $"{TranslateExtension.ProvideValue("CookingTimeText")}: {recipe.CookTimeMins} {TranslateExtension.ProvideValue("MinuteUOMText")}"));
            recipeInfo.Append(string.Format(htmlParagraph, $"{TranslateExtension.ProvideValue("ServingSizeText")}: {recipe.Servings}"));

            if (specialDietCategorys?.Count > 0)
            {
                recipeInfo.Append(string.Format(htmlParagraph, $"{TranslateExtension.ProvideValue("SpecialDietsText")}"));

                foreach (var specialDiet in specialDietCategorys)
                {
                    recipeInfo.Append(string.Format(htmlParagraph, $"{specialDiet.CategoryName}"));
                }
            }

            recipeInfo.Append(htmlNewLine);
            body = recipeInfo.ToString();
        }

        /// <summary>
        /// Called by the PDF service with the generation result. A boxed true prints the file by
        /// the same "Recipe.pdf" name used when creating it; any other value, including false or a
        /// non-bool, shows an error toast.
        /// </summary>
        async void PDFCreatedResponseHandler(object param)
        {
            try
            {
                pdfCreationResponse -= PDFCreatedResponseHandler;
                
                await ShowOrHideBusyIndicator(false);

                if (param is bool isCreated && isCreated)
                {
                    var fileName = "Recipe.pdf";
                    pdfGeneratorService.PrintPDF(fileName);
                }
                else
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long);
            }
        }

        /// <summary>
        /// Called after ingredients are added to a list. It stores the chosen list ID globally for
        /// the shopping-list screen, then picks the message: exactly 1 added item uses the singular
        /// text and any other count, 0 included, the plural one. On failure a null list ID gives
        /// the "no lists" message.
        /// </summary>
        public void ShowToast(bool isSuccess, string selectedShoppingListID, int added)
        {
            HTTPStrings.Global.SelectedShoppingListId = selectedShoppingListID;

            if (isSuccess)
            {
                if (added == 1)
                {
                    ShowActionToast(TranslateExtension.ProvideValue("RecipeIngredientsAddOnlyOneToListText"), ToastLength.Long, 100, Strings.VIEW);
                }
                else
                {
                    ShowActionToast(TranslateExtension.ProvideValue("RecipeIngredientsAddToListText"), ToastLength.Long, 100, Strings.VIEW);
                }
            }
            else
            {
                if (selectedShoppingListID is null)
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("RecipeIngredientsAddToNoLists"), ToastLength.Long);
                }
                else
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("RecipeIngredientsAddToListFailedText"), ToastLength.Long);
                }
            }
        }

        /// <summary>
        /// Runs the base toast action, then asks the shopping-list screen to load and show the
        /// selected list; the string is the sender and "ShowShoppingListDetail" the message name.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            MessagingCenter.Send("UpdateShoppingListToLoadList", "ShowShoppingListDetail");
        }

        /// <summary>
        /// Keeps the favorite hearts of the similar recipes in step when any RecipeDisplay-typed
        /// RefreshFavoriteList message arrives, including this view model's own like and dislike
        /// sends. It must be paired with UnSubscribeMessagingCentres.
        /// </summary>
        public void SubscribeMessagingCentres()
        {
            MessagingCenter.Subscribe<RecipeDisplay>
                (this, nameof(RefreshFavoriteList), (sender) =>
                {
                    if (sender is not null)
                    {
                        RecipeDisplay recipe = sender;

                        // This local variable shadows the selectedRecipe field; only the matching
                        // similar recipe is updated, and the page's main recipe is not touched.
                        RecipeDisplay selectedRecipe = SimilarRecipeList?.FirstOrDefault(x => x.RecipeId == recipe.RecipeId);
                        if (selectedRecipe is not null)
                        {
                            selectedRecipe.RecipeFavorite = recipe.RecipeFavorite;
                        }
                    }
                });
        }

        /// <summary>
        /// Removes only the RefreshFavoriteList subscription, the one SubscribeMessagingCentres
        /// adds.
        /// </summary>
        public void UnSubscribeMessagingCentres() => MessagingCenter.Unsubscribe<RecipeDisplay>(this, nameof(RefreshFavoriteList));
    }
}
