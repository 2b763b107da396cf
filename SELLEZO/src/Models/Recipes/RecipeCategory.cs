/*
 * Describes one category tag on a recipe and the category type it belongs to, and resolves its
 * image URLs against the recipe image base address. CategoriesFrom walks the categories of a list
 * of displayed recipes and groups them by type into CategoryTypeDisplay objects. While doing so it
 * marks categories whose ID matches the given category as locked.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes.DomainModels;

namespace SELLEZO.Models.Recipes
{
    public class RecipeCategory
    {
        public string RecipeID { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryImageURL { get; set; }

        public string CategoryImageThumbnail
        {
            get
            {
                string imageURLBackup = CategoryImgBackupURL;
                // A null or empty URL falls back to the placeholder. A URL containing http
                // anywhere is taken as absolute. Anything else is appended to the recipe base
                // address, so cats/veg.png becomes the base address followed by cats/veg.png.
                string imageURL = String.IsNullOrEmpty(CategoryImageURL)
                    ? imageURLBackup
                    : 
                      CategoryImageURL.Contains("http")
                          ? CategoryImageURL //We have an absolute URL
                          : HTTPStrings.JALVIRIO.RECIPE_BASE_IMG_URL + CategoryImageURL; // We have a relative URL

                // Only the Dietary Need type goes through the validity check. Every other type
                // returns the resolved URL unchecked, including the placeholder.
                if (CategoryTypeName != "Dietary Need")
                    return imageURL;

                //Special Case for Dietary Needs. They will have an empty or invalid URL, so we replace here, rather than in the custom URI Image converter.
                if (URLValidityHelper.IsImageValidUrl(imageURL))
                {
                    return imageURL;
                }
                else
                {
                    // An invalid URL falls back to the same placeholder used for a missing URL.
                    return imageURLBackup;
                }
            }

        }

        public string CategoryTypeID { get; set; }
        public string CategoryTypeName { get; set; }
        public string CategoryTypeImageURL { get; set; }

        /// <summary>
        /// Unlike CategoryImageThumbnail, this always prefixes the base address, even to a URL that
        /// already contains http. A null, empty or whitespace value is returned unchanged.
        /// </summary>
        public string CategoryImageAbsoluteURL
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CategoryImageURL))
                    return HTTPStrings.JALVIRIO.RECIPE_BASE_IMG_URL + CategoryImageURL;
                else
                    return CategoryImageURL;
            }
        }

        /// <summary>
        /// Public, static and not readonly, so assigning it changes the fallback for every
        /// instance.
        /// </summary>
        public static string CategoryImgBackupURL = "https://via.placeholder.com/24x24";

        /// <summary>
        /// Makes a shallow copy, which shares no mutable state with the original because every
        /// instance property is a string.
        /// </summary>
        public RecipeCategory Clone()
        {
            return (RecipeCategory)this.MemberwiseClone();
        }

        /// <summary>
        /// Visits every category of every recipe in order. The first category seen with a given
        /// CategoryTypeID creates a new display group, and later categories of that type are added
        /// to it. A null recipes argument or a null RecipeCategories list throws, and the exception
        /// is reported and turned into a null return, so callers must handle null.
        /// </summary>
        public static List<CategoryTypeDisplay> CategoriesFrom(List<RecipeDisplay> recipes, RecipeCategory categoryToLock)
        {
            try
            {
                List<CategoryTypeDisplay> result = new List<CategoryTypeDisplay>();
                recipes.ForEach(recipe =>
                {
                    recipe.RecipeCategories.ForEach(cat =>
                    {
                        var existingCategoryType = result.Find(x => x.CategoryTypeID == cat.CategoryTypeID);
                        // A group whose CategoryTypeID is null can be found here but fails this
                        // check. So every category whose type ID matches such a group starts a new
                        // group of its own.
                        if (existingCategoryType != null && existingCategoryType.CategoryTypeID != null)
                        {
                            // With no category to lock, categoryToLock?.CategoryID is null. A
                            // category whose own CategoryID is null is therefore still added as
                            // locked.
                            if (cat.CategoryID == categoryToLock?.CategoryID)
                            {
                                existingCategoryType.AddCategory(cat.CategoryName, cat.CategoryID, isLocked: true);
                            }
                            else
                            {
                                existingCategoryType.AddCategory(cat.CategoryName, cat.CategoryID, isLocked: false);
                            }
                        }
                        else
                        {
                            // The new group takes this first category's type ID and name; the type
                            // image URL is not carried over.
                            var categoryType = new CategoryType() { CategoryTypeID = cat.CategoryTypeID, CategoryTypeName = cat.CategoryTypeName };
                            var newCategoryType = new CategoryTypeDisplay(categoryType);

                            if (cat.CategoryID == categoryToLock?.CategoryID)
                            {
                                newCategoryType.AddCategory(cat.CategoryName, cat.CategoryID, isLocked: true);
                            }
                            else
                            {
                                newCategoryType.AddCategory(cat.CategoryName, cat.CategoryID, isLocked: false);
                            }

                            result.Add(newCategoryType);
                        }
                    });
                });

                return result;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                return null;
            }
        }
        
    }
}
