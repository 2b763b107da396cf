/*
 * Carries one member's favorite flag for a recipe, with the time it was recorded.
 */
using System;
namespace SELLEZO.Models.Recipes
{
    public class SaveRecipeFavorites
    {
        public string RecipeID { get; set; }
        public string MemberID { get; set; }
        public DateTime RecipeFavoritesDate { get; set; }
        public bool RecipeFavorite { get; set; }
    }
}
