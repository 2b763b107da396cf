using System.Collections.Generic;
using System.Linq;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Turns recipe service results into display models.
    /// </summary>
    public static class RecipeModelConverter
    {
        /// <summary>
        /// One display model per recipe, in result order; a null result or recipe list gives an
        /// empty list.
        /// </summary>
        public static List<RecipeDisplay> ToRecommendedRecipeDisplayModel(RecipeListResult result)
        {
            if (result?.Recipes == null)
                return new List<RecipeDisplay>();

            return result.Recipes.Where(x => x != null).Select(x => new RecipeDisplay(x)).ToList();
        }
    }
}
