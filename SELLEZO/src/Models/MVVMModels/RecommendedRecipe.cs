/*
 * Recipe card data for display. Only IsFavourite goes through SetProperty, so changes to the other
 * properties after binding raise no notification from these setters.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models.MVVMModels
{
    public class RecommendedRecipe : ObservableObject
    {
        private bool _isFavourite;
        public string RecipeId { get; set; }
        public string RecipeName { get; set; }
        public string TotalTimeDisplay { get; set; }
        public string RatingDisplay { get; set; }
        public string RecipeImageAbsoluteURL { get; set; }
        public bool IsFavourite
        {
            get
            {
                return _isFavourite;
            }
            set
            {
                SetProperty(ref _isFavourite, value);
            }
        }
    }
}
