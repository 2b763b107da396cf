/*
 * Models one recipe ingredient for binding, with change notifications on name, unit, quantity and
 * selection. A nested result type wraps a list of ingredients as Items. The recipe ID, sequence
 * number and ingredient category fields are plain properties that raise no notification.
 */
using SELLEZO.Helpers;
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class Ingredients : ObservableObject
    {
        public string RecipeID { get; set; }
        public int ItemSeqNum { get; set; }
        private string itemName;
        public string ItemName
        {
            get { return itemName; }
            set
            {
                itemName = value;
                NotifyPropertyChanged(nameof(ItemName));
            }
        }

        private string itemUnitOfMeasure;
        public string ItemUnitOfMeasure
        {
            get
            {
                return itemUnitOfMeasure;
            }
            set
            {
                itemUnitOfMeasure = value;
                NotifyPropertyChanged(nameof(ItemUnitOfMeasure));
            }
        }

        private double itemQuantity;
        public double ItemQuantity
        {
            get { return itemQuantity; }
            set
            {
                itemQuantity = value;
                NotifyPropertyChanged(nameof(ItemQuantity));
            }
        }

        public string RecipeIngredientsCategoryName { get; set; }
        public string RecipeIngredientsCategoryID { get; set; }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Built on every read from quantity, unit and name, joined by single spaces: 1.5, cup and
        /// flour give 1.5 cup flour. A null unit leaves two spaces between the parts. ToString uses
        /// the current culture, so 1.5 can appear as 1,5. No notification is raised for this
        /// property when its parts change.
        /// </summary>
        public string IngredientsValue { get { return ItemQuantity.ToString() + " " + ItemUnitOfMeasure + " " + ItemName; } }
    }

    public class RecipeIngredientsListModel
    {
        public class RecipeIngredientsListModelResult
        {
            public List<Ingredients> Items { get; set; }
        }
    }
}
