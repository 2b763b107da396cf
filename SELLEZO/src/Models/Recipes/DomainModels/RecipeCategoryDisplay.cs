/*
 * Presents a RecipeCategory together with its recipes. The constructor picks an icon from the
 * category. It uses the image URL in "All" mode and the thumbnail otherwise, and falls back to a
 * placeholder when the choice is empty. It then copies the given recipes into an observable
 * collection. RecipesFromList is a static filter that returns clones of the recipes tagged with a
 * given category ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SELLEZO.Helpers;

namespace SELLEZO.Models.Recipes.DomainModels
{
    public class RecipeCategoryDisplay : ObservableObject
    {
        public RecipeCategory Original { get => original; set => SetProperty(ref original, value); }
        public string CategoryName => Original.CategoryName;
        public ObservableCollection<RecipeDisplay> Recipes
        {
            get => recipes; set
            {
                SetProperty(ref recipes, value);
                // The empty flag depends on Recipes, so it is announced again when the collection
                // is replaced; adding items to the existing collection does not raise it.
                NotifyPropertyChanged("ShouldHideInCarouselBecauseEmpty");
            }
        }
        /// <summary>
        /// Throws if Recipes has been set to null.
        /// </summary>
        public bool ShouldHideInCarouselBecauseEmpty => Recipes.Count == 0;
        public string Icon { get; set; }

        private RecipeCategory original;
        private bool isLibraryAsset = false;
        private ObservableCollection<RecipeDisplay> recipes = new ObservableCollection<RecipeDisplay>();
        public RecipeCategoryDisplay(RecipeCategory recipeCat, List<RecipeDisplay> recipes = null,
            bool all = false)
        {
            Original = recipeCat;
            // The "All" button names a bundled image in CategoryImageURL, like a library asset.
            this.isLibraryAsset = all;
            // Reads the backing field, which the Original assignment just above has filled;
            // recipeCat must not be null.
            Icon = this.isLibraryAsset ? this.original.CategoryImageURL : this.original.CategoryImageThumbnail;
            Icon = String.IsNullOrEmpty(Icon) ? "https://via.placeholder.com/80" : Icon;
            // Copies the caller's list into a new collection, so later changes to that list do not
            // show here.
            Recipes = recipes == null ? new ObservableCollection<RecipeDisplay>() : new ObservableCollection<RecipeDisplay>(recipes);
        }

        /// <summary>
        /// Keeps a recipe when any of its categories has the given ID; for example, a recipe in
        /// categories A and B is returned for "A" and for "B".
        /// </summary>
        public static List<RecipeDisplay> RecipesFromList(string categoryID, List<RecipeDisplay> recipes)
        {
            try
            {
                List<RecipeDisplay> result = new List<RecipeDisplay>();

                recipes.ForEach((RecipeDisplay recipe) =>
                {
                    // A recipe whose RecipeCategories is null throws here; the catch then reports
                    // the error and the whole call returns null rather than a partial or empty
                    // list.
                    if (recipe.RecipeCategories.Exists(x => x.CategoryID == categoryID))
                    {
                        // The clone is shallow and shares the same Recipe object with the input.
                        result.Add(recipe.Clone());
                    }
                });

                return result;
            }
            catch (System.Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "RecipesFromList");
                return null;
            }
        }
    }
}
