namespace SELLEZO.Models.Recipes
{
    /// <summary>
    /// Like or unlike of one recipe, with who changed it.
    /// </summary>
    public class SaveRecipeLikes
    {
        public string RecipeId { get; set; }
        public bool IsLikeRecipe { get; set; }
        public string LastUpdatedBy { get; set; }
    }
}
