/*
 * Shared base for recipe view models, giving each instance its own ClickRegulator on top of
 * SSLViewModel.
 */
using SELLEZO.Helpers;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels.Recipes
{
    public class RecipeBaseViewModel : SSLViewModel
    {
        protected readonly ClickRegulator ClickRegulator = new ClickRegulator();

        public RecipeBaseViewModel()
        {
        }
    }
}
