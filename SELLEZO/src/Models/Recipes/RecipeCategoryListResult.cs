/*
 * Wraps a list of recipe categories returned as Items.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class RecipeCategoryListResult
    {
        public List<RecipeCategory> Items { get; set; }
    }
}
