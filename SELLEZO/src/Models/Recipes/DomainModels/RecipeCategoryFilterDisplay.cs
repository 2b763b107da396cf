/*
 * Holds one selectable category inside a CategoryTypeDisplay filter group. The constructor copies
 * the type's ID and name from the parent. Every assignment to Selected raises
 * CategorySelectionChanged, which lets the parent refresh its selected count.
 */
using System;
using SELLEZO.Helpers;

namespace SELLEZO.Models.Recipes.DomainModels
{
    public class RecipeCategoryFilterDisplay : ObservableObject
    {
        private CategoryTypeDisplay parent;
        private string categoryID;
        private string categoryTypeID;
        private string categoryName;
        private bool locked;
        private bool selected;
        private bool isEnabled = true;
        public string CategoryID => categoryID;
        public string CategoryTypeID => categoryTypeID;
        public string CategoryName => categoryName;
        public bool Locked => locked;
        public bool Selected
        {
            get => selected;
            set
            {
                SetProperty(ref selected, value);
                // Raised after every assignment, whether or not the value changed, with null event
                // args.
                CategorySelectionChanged?.Invoke(this, null);
            }
        }
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }
        public string CategoryTypeName { get; set; }

        public event EventHandler CategorySelectionChanged;
        public RecipeCategoryFilterDisplay(CategoryTypeDisplay catType, string catName, string catID, bool locked = false)
        {
            parent = catType;
            categoryName = catName;
            categoryID = catID;
            // catType must not be null; its ID and name are copied once, so later changes on the
            // parent are not reflected.
            categoryTypeID = catType.CategoryTypeID;
            this.locked = locked;
            CategoryTypeName = catType.CategoryTypeName;
        }

        public RecipeCategoryFilterDisplay Clone()
        {
            // Shallow copy: the clone keeps the same parent and the handlers already attached to
            // CategorySelectionChanged.
            return (RecipeCategoryFilterDisplay)MemberwiseClone();
        }
    }
}
