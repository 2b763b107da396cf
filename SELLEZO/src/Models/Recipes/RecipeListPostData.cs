/*
 * Request body for a paged recipe list query for a banner and a member. It also carries a sort
 * order, a recipe ID, two category filter lists and a total-time value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class RecipeListPostData
    {
        public int BannerID { get; set; }
        public string MemberID { get; set; }
        public int PaginationLimit { get; set; }
        public int PaginationOffset { get; set; }
        public string SortOrder { get; set; }
        public string RecipeID { get; set; }
        public List<string> CategoryFilter { get; set; }
        public List<string> CategoryOrFilter { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays 0 unless assigned afterwards.
        /// </summary>
        public int TotalTimeMins { get; set; }

        public RecipeListPostData(int bannerID, string memberID,
            int recipesCount = 0, int paginationLimit = 40,
            string sortOrder = "newest", string recipeID = null,
            List<string> categoryFilter = null, List<string> categoryOrFilter = null)
        {
            this.BannerID = bannerID;
            this.MemberID = memberID;
            this.PaginationLimit = paginationLimit;
            // The offset is the number of recipes already loaded. With the default limit of 40, a
            // caller holding 80 recipes asks for items starting at offset 80.
            this.PaginationOffset = recipesCount;
            this.SortOrder = sortOrder;
            this.RecipeID = recipeID;
            this.CategoryFilter = categoryFilter;
            this.CategoryOrFilter = categoryOrFilter;
        }
    }
}
