/*
 * Wraps a CategoryType as a bindable group of category filters. AddCategory creates
 * RecipeCategoryFilterDisplay children and skips IDs already present. It subscribes to each
 * child's selection event, so SelectedCategoriesCount is announced again whenever a child's
 * Selected is assigned. Clone copies the type shallowly and clones each child. It drops children
 * that lack a type name or a category name, and hooks the kept ones to the new copy.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using SELLEZO.Helpers;

namespace SELLEZO.Models.Recipes.DomainModels
{
    public class CategoryTypeDisplay : ObservableObject
    {
        private CategoryType model;
        /// <summary>
        /// Keeps the name of the first locked category added; later locked categories do not
        /// replace it.
        /// </summary>
        private string lockedRecipeCategory;
        private List<RecipeCategoryFilterDisplay> recipeCategoryDMs = new List<RecipeCategoryFilterDisplay>();
        private bool isCategoryPreSelected;
        private RecipeCategoryFilterDisplay preSelectedCatergory;
        public string CategoryTypeID => model.CategoryTypeID;
        public string CategoryTypeName => model.CategoryTypeName;
        /// <summary>
        /// Computed from the children on each read, independent of lockedRecipeCategory.
        /// </summary>
        public bool IsLocked => RecipeCategoryDMs.Any(x => x.Locked);
        public string LockedRecipeCategory => lockedRecipeCategory;
        public List<RecipeCategoryFilterDisplay> RecipeCategoryDMs
        {
            get => recipeCategoryDMs;
            set => SetProperty(ref recipeCategoryDMs, value);
        }
        /// <summary>
        /// Counted afresh on every read; bindings learn of changes only through
        /// UpdateSelectedCategoryCount.
        /// </summary>
        public int SelectedCategoriesCount => RecipeCategoryDMs.FindAll(x => x.Selected).Count;
        public bool IsCategoryPreSelected
        {
            get => isCategoryPreSelected;
            set => SetProperty(ref isCategoryPreSelected, value);
        }
        public RecipeCategoryFilterDisplay PreSelectedCatergory
        {
            get => preSelectedCatergory;
            set => SetProperty(ref preSelectedCatergory, value);
        }

        // Create a CategoryTypeDisplay from some CategoryType model
        public CategoryTypeDisplay(CategoryType catModel)
        {
            model = catModel;
        }

        // Add a category filter to this type unless one with the same ID exists
        public void AddCategory(string categoryName, string categoryID, bool isLocked = false)
        {
            var category = RecipeCategoryDMs.Find(x => x.CategoryID == categoryID);
            // A match whose ID is null does not count as existing, so calls with a null categoryID
            // add a new entry each time.
            if (category is null || category.CategoryID is null)
            {
                if (isLocked && lockedRecipeCategory is null)
                {
                    lockedRecipeCategory = categoryName;
                }
                var newCatMod = new RecipeCategoryFilterDisplay(this, categoryName, categoryID, isLocked);
                // This subscription is what makes the parent re-announce SelectedCategoriesCount
                // when the child's Selected is set.
                newCatMod.CategorySelectionChanged += UpdateSelectedCategoryCount;
                RecipeCategoryDMs.Add(newCatMod);
                // Adding to the list in place raises nothing through SetProperty, so the change is
                // announced by hand.
                NotifyPropertyChanged("RecipeCategoryDMs");
            }
        }

        /// <summary>
        /// Handler for every child's CategorySelectionChanged; it ignores sender and args and only
        /// re-announces the count.
        /// </summary>
        public void UpdateSelectedCategoryCount(object sender, EventArgs e)
        {
            NotifyPropertyChanged("SelectedCategoriesCount");
        }

        public CategoryTypeDisplay Clone()
        {
            var newCategoryDMs = new List<RecipeCategoryFilterDisplay>();
            // MemberwiseClone shares model, lockedRecipeCategory and, at first, the same list
            // object; the list is swapped at the end so the original's list is not changed.
            var clonedCategoryType = (CategoryTypeDisplay)MemberwiseClone();

            foreach (RecipeCategoryFilterDisplay cat in recipeCategoryDMs)
            {
                var clonedRecipeCategoryFilterDisplay = cat.Clone();
                // Children with a blank type name or blank category name are left out of the copy.
                if (!string.IsNullOrWhiteSpace(clonedRecipeCategoryFilterDisplay.CategoryTypeName) &&
                    !string.IsNullOrWhiteSpace(clonedRecipeCategoryFilterDisplay.CategoryName))
                {
                    clonedRecipeCategoryFilterDisplay.CategorySelectionChanged += clonedCategoryType.UpdateSelectedCategoryCount;
                    newCategoryDMs.Add(clonedRecipeCategoryFilterDisplay);
                }
            }
            // Assigning through the property raises a change notification on the copy.
            clonedCategoryType.RecipeCategoryDMs = newCategoryDMs;

            return clonedCategoryType;
        }
    }
}
