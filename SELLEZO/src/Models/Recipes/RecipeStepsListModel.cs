/*
 * Models one recipe step with its ID and description, and a nested result type that wraps the
 * steps as Items.
 */
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class Steps
    {
        public string RecipeID { get; set; }
        public int StepID { get; set; }
        public string StepDescription { get; set; }
    }

    public class RecipeStepsListModel
    {
        public class RecipeStepsListModelResult
        {
            public List<Steps> Items { get; set; }
        }
    }
}
