/*
 * Recipe overview view model with no members beyond those of SSLViewModel.
 */
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels.Recipes
{
    public class RecipeOverviewViewModel : SSLViewModel
    {
        public RecipeOverviewViewModel()
        {
        }
    }
}
