namespace SELLEZO.Helpers.Dependency
{
    /// <summary>
    /// Parameter names sent with Firebase analytics events.
    /// </summary>
    public static class FirebaseParameter
    {
        public const string RecipeID = "recipe_id";
        public const string RecipeRating = "recipe_rating";
        public const string CRC_ID = "crc_id";
        public const string MEMBER_ID = "member_id";
        public const string STORE_ID = "store_id";
    }
}
