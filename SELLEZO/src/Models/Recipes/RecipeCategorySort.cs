/*
 * Holds one integer sort type for recipe categories.
 */
using Newtonsoft.Json;

namespace SELLEZO.Models.Recipes
{
    public class RecipeCategorySort
    {
        public int SortType { get; set; }
    }
}
