/*
 * Holds one recipe image path and resolves it to a full URL on each read. A path that already
 * starts with the recipe base address is kept, and a blank one becomes an empty string. Any other
 * path gets the base address prepended. Clone makes a shallow copy of the three string fields.
 */
using System;
using SELLEZO.Constants;

namespace SELLEZO.Models.Recipes
{
    public class RecipeImage
    {
        public string RecipeID { get; set; }
        public string RecipeImageID { get; set; }
        public string RecipeImageURL { get; set; }

        public string RecipeImageAbsoluteURL
        {
            get
            {
                if (!(RecipeImageURL ?? "").StartsWith(HTTPStrings.JALVIRIO.RECIPE_BASE_IMG_URL))
                {
                    if (!String.IsNullOrWhiteSpace(RecipeImageURL))
                        return HTTPStrings.JALVIRIO.RECIPE_BASE_IMG_URL + RecipeImageURL;
                    else
                        return string.Empty;
                }

                return RecipeImageURL;
            }
        }


        public RecipeImage Clone()
        {
            return (RecipeImage)this.MemberwiseClone();
        }
    }
}
