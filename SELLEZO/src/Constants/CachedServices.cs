/*
 * Defines thirteen distinct string constants named after service calls. Because they are const,
 * each value is copied into every calling assembly at compile time, so changing a value needs all
 * of those callers rebuilt. No two values are equal, so each can be told apart by ordinal
 * comparison.
 */
namespace SELLEZO.Constants
{
    public class CachedServices
    {
        public const string GET_SHOPPINGLISTS = "GetShoppingLists";

        public const string GET_CATEGORIES = "GetCategories";

        public const string GET_SEARCHES = "GetSearches";

        public const string GET_FAVORTIES = "GetFavorites";

        public const string GET_SSLSETTINGS = "GetSSLSettings";

        public const string GET_SSLPRICETYPES = "GetSSLPriceTypes";

        public const string GET_MYUSUALS = "GetMyUsuals";

        public const string GET_MYDEALS = "GetMyDeals";

        public const string GET_COMPLEMENTS = "GetProductComplements";

        public const string GET_LIST_STARTER = "GetListStarter";

        public const string GET_LIST_STARTER_DETAILS = "GetListStarterDetails";

        public const string GET_REWARD_PROMOTIONS = "GetRewardsPromotions";

        public const string GET_WALLET_POINTS = "GetWalletPoints";
    }
}
