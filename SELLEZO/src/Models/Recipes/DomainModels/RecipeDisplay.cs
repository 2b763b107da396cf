/*
 * Wraps a Recipe for data binding and mostly forwards its fields. Writable members write through
 * to the Recipe and raise notifications. Likes and Dislikes also announce the dependent
 * RatingDisplay. It adds derived display values: the total time in hours or minutes, a thumbnail
 * URL with a placeholder, and the dietary categories that carry an image.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;

namespace SELLEZO.Models.Recipes.DomainModels
{
    public class RecipeDisplay : ObservableObject
    {
        public RecipeDisplay(Recipe recipe)
        {
            Recipe = recipe;
        }
        public Recipe Recipe
        {
            get; set;
        }
        public string RecipeId => Recipe.RecipeId;
        public string RecipeName => Recipe.RecipeName;
        public bool IsActive => Recipe.IsActive;
        public string DateAdded => Recipe.DateAdded;
        public string PrepareTimeMins => Recipe.PrepareTimeMins;
        public string CookTimeMins => Recipe.CookTimeMins;
        public string TotalTimeMins => Recipe.TotalTimeMins;
        public string TotalTimeDisplay
        {
            get
            {
                // Null or non-numeric text leaves num at 0, giving "0" plus the minute suffix.
                int.TryParse(TotalTimeMins, out int num);
                // Exactly 60 minutes stays in minutes because the test is strictly greater.
                if (num > 60)
                {
                    // num / 60 is integer division, so the value is already truncated before
                    // Round: 150 gives 2 and 61 gives 1.
                    var hour = Math.Round((decimal)(num / 60));
                    return hour + TranslateExtension.ProvideValue("RecipeTemplateTimeHour");
                }
                return num + TranslateExtension.ProvideValue("RecipeTemplateTimeMin");
            }
        }
        public int Servings => Recipe.Servings;
        public string NutritionInfo => Recipe.NutritionInfo;
        public bool IsFeaturedRecipe => Recipe.IsFeaturedRecipe;
        public string SetDateFeaturedRecipe => Recipe.SetDateFeaturedRecipe;
        public bool RecipeFavorite
        {
            get => Recipe.RecipeFavorite;
            set
            {
                Recipe.RecipeFavorite = value;
                NotifyPropertyChanged("RecipeFavorite");
            }
        }
        public bool? RecipeLike
        {
            get => Recipe.RecipeLike;
            set
            {
                Recipe.RecipeLike = value;
                NotifyPropertyChanged("RecipeLike");
            }
        }
        public List<RecipeCategory> RecipeDietaryCategoriesWithImage
        {
            get
            {
                // Returns null when RecipeCategories is null; the type name must equal "Dietary
                // Need" exactly, case included.
                var result = RecipeCategories?.FindAll(x => !string.IsNullOrEmpty(x.CategoryImageURL) &&
                                                            x.CategoryTypeName == "Dietary Need");
                return result;
            }
        }

        public List<RecipeCategory> RecipeCategories => Recipe.RecipeCategories;
        public List<RecipeImage> RecipeImages => Recipe.RecipeImages;

        public string RecipeImageThumbnail
        {
            get
            {
                var defaultImagePlaceholder = "https://via.placeholder.com/375x272";
                // Only the first image is used; its stored URL is relative and is prefixed with
                // the recipe image base URL.
                if (RecipeImages != null && RecipeImages.Count > 0)
                {
                    if (RecipeImages[0].RecipeImageURL != null)
                    {
                        return HTTPStrings.JALVIRIO.RECIPE_BASE_IMG_URL + RecipeImages[0].RecipeImageURL;
                    }
                    else
                        return defaultImagePlaceholder;
                }
                return defaultImagePlaceholder;
            }
        }

        public List<RecipeBanner> RecipeBanners => Recipe.RecipeBanners;
        public int Likes
        {
            get => Recipe.Likes;
            set
            {
                Recipe.Likes = value;
                NotifyPropertyChanged("Likes");
                // RatingDisplay reads Recipe.PercentageLike, which this setter does not recompute;
                // the notification only makes bindings read it again.
                NotifyPropertyChanged("RatingDisplay");
            }
        }
        public int Dislikes
        {
            get => Recipe.Dislikes;
            set
            {
                Recipe.Dislikes = value;
                NotifyPropertyChanged("Dislikes");
                NotifyPropertyChanged("RatingDisplay");
            }
        }
        public string RatingDisplay => Recipe.PercentageLike + "%";
        public RecipeDisplay Clone()
        {
            // Shallow copy: the clone shares the same Recipe, so favorite, like and count changes
            // made through either object show in both.
            return (RecipeDisplay)MemberwiseClone();
        }
    }
}
