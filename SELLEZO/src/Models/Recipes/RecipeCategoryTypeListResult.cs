/*
 * Defines a category type with an ID, a name and an image URL, plus a wrapper holding a list of
 * them as Items. Clone gives a copy that shares no mutable state, because every field is a string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class CategoryType
    {
        public string CategoryTypeID { get; set; }
        public string CategoryTypeName { get; set; }
        public string CategoryTypeImageURL { get; set; }

        public CategoryType Clone()
        {
            return (CategoryType)this.MemberwiseClone();
        }
    }

    public class RecipeCategoryTypeListResult
    {
        public List<CategoryType> Items { get; set; }
    }
}
