/*
 * Supplies the texts and identifiers used for shopping lists, favourites, coupons, recipes and
 * product images. Members come in two kinds. Const strings are fixed English text or identifiers
 * that are compiled into each caller. Static fields are filled by TranslateExtension.ProvideValue
 * with a resource key. The static initializers run once, before the first read of a static field.
 * After that, each localized field keeps the text the lookup returned at that time unless some
 * code reassigns it.
 */
using SELLEZO.Localization;

namespace SELLEZO.Constants
{
    /// <summary>
    /// The class is not static, so it can be instantiated, but every member is static or const and
    /// is read through the type name.
    /// </summary>
    public class Strings
    {

        public static string VIEW = TranslateExtension.ProvideValue("ToastView");

        public static string GENERIC_ITEMS = TranslateExtension.ProvideValue("GenericItemsText");

        public static string GENERAL_ITEMS = TranslateExtension.ProvideValue("GeneralItems");

        public const string GENERAL_ITEMS_ICON = "genericitemicon.png";

        /// <summary>
        /// This uses the same resource key as GATEGORY_CHANGED, so the two start out with equal
        /// text.
        /// </summary>
        public static string PRODUCT_CATAGORY_UPDATED = TranslateExtension.ProvideValue("SSLChooseCategoryListViewSuccessToastMessage");

        /// <summary>
        /// This is fixed English text, unlike the localized NOTE_UPDATED.
        /// </summary>
        public const string PRODUCT_NOTE_UPDATED = "Product Note Updated!";

        public const string RECENT_SEARCHES = "Recent searches";

        public const string CATEGORY = "Category";

        public const string PRODUCT = "Product";

        public const string ALCOHOL = "Alcohol";

        public const string SHOPPINGLIST_UPDATED = "Shopping list updated!";

        public static string DUPLICATE_LIST = TranslateExtension.ProvideValue("SSLCreateDuplicateList");

        public const string DEFAULTLIST_CREATED = "Default list created";

        public const string UNCHECKALL = "Uncheck all";

        public const string ADHOC_ITEMS_ICON = "adhocproduct.png";

        public static string FAV_ITEMS = TranslateExtension.ProvideValue("FavItemsText");

        public static string FAVITEMS_REMOVED = TranslateExtension.ProvideValue("SSLFavRemoveToast");

        public const string LIST_ORDER = "ListOrder";

        public const string FILTER_SORT = "FilterAndSort";

        public const string SHOW_COUPONS = "ShowCoupons";

        public const string FAV_FILTER_SORT = "FavoriteFilterAndSort";

        public static string PRODUCT_EXIST = TranslateExtension.ProvideValue("ProductsExistToastMessage");

        public static string SHOPPING_LIST_EDITED = TranslateExtension.ProvideValue("ShoppingListNameEdited");

        public static string SHOPPING_LIST_CREATED = TranslateExtension.ProvideValue("ShoppingListCreatedMessage");

        public static string SHOPPING_LIST_CREATE_FAILED = TranslateExtension.ProvideValue("ShoppingListCreateFailedMessage");

        public const string SHOPPING_LIST_EDIT_FAILED = "There is an error when trying to edit shopping list name";

        public static string SHOPPING_LIST_DELETED = TranslateExtension.ProvideValue("ShoppingListDeleted");

        public const string SHOPPING_LIST_DELETE_FAILED = "There is an error when trying to delete list.";

        /// <summary>
        /// ITEM_ADDED and ITEMS_ADDED use separate keys for one item and for several items. The
        /// same singular and plural split applies to the removed messages and the failure messages
        /// below.
        /// </summary>
        public static string ITEM_ADDED = TranslateExtension.ProvideValue("SSLToastMessage1ItemAdded");

        public static string ITEMS_ADDED = TranslateExtension.ProvideValue("SSLToastMessage4ItemsAdded");
        
        public static string ITEM_UPDATED = TranslateExtension.ProvideValue("ShoppingListItemUpdated");

        public static string BUY_IT_AGAIN = TranslateExtension.ProvideValue("BuyItAgainViewHeaderLabel");

        public static string PICKED_FOR_YOU = TranslateExtension.ProvideValue("PickedForYouDealsViewHeaderLabel");

        public static string MAX_LISTS_HEADER = TranslateExtension.ProvideValue("MaxListHeader");
        /// <summary>
        /// The field numbers and key suffixes cross over: MAX_LISTS_MESSAGE2 loads "MaxListMessage"
        /// and MAX_LISTS_MESSAGE1 loads "MaxListMessage2". When editing, match by key, not by
        /// number.
        /// </summary>
        public static string MAX_LISTS_MESSAGE2 = TranslateExtension.ProvideValue("MaxListMessage");
        public static string MAX_LISTS_MESSAGE1 = TranslateExtension.ProvideValue("MaxListMessage2");


        public static string MAX_PRODUCTS_HEADER = TranslateExtension.ProvideValue("MaxProductsHeader");
        /// <summary>
        /// MESSAGE1 takes its text from the "LongListText" key rather than from a MaxProducts key.
        /// </summary>
        public static string MAX_PRODUCTS_MESSAGE1 = TranslateExtension.ProvideValue("LongListText");
        public static string MAX_PRODUCTS_MESSAGE2 = TranslateExtension.ProvideValue("MaxProductsMessage");

        public static string ITEM_REMOVED = TranslateExtension.ProvideValue("SSLToastMessage3ItemRemoved");

        public static string ITEMS_REMOVED = TranslateExtension.ProvideValue("SSLToastMessage2ItemsRemoved");

        /// <summary>
        /// These failure messages are const English strings and are not localized, while the
        /// matching success messages above are.
        /// </summary>
        public const string ITEM_ADDED_FAILED = "There is an error when trying to add item to shopping list.";

        public const string ITEMS_ADDED_FAILED = "There is an error when trying to add items to shopping list.";

        public const string ITEM_UPDATE_FAILED = "There is an error when trying to update item from shopping list.";

        public const string ITEM_REMOVE_FAILED = "There is an error when trying to remove item from shopping list.";

        public const string ITEMS_REMOVE_FAILED = "There is an error when trying to remove items from shopping list.";

        public static string NOTE_ADDED = TranslateExtension.ProvideValue("ShoppingListNoteAdded");

        public static string NOTE_UPDATED = TranslateExtension.ProvideValue("ShoppingListNoteUpdated");

        public static string NOTE_REMOVED = TranslateExtension.ProvideValue("ShoppingListNoteRemoved");

        public const string NOTE_ADD_FAILED = "There is an error when trying to add note to item.";

        public const string ERROR_OCCURED = "An error has occured.";

        public static string GATEGORY_CHANGED = TranslateExtension.ProvideValue("SSLChooseCategoryListViewSuccessToastMessage");

        public const string GATEGORY_CHANGE_FAILED = "There is an error when trying to change category to generic item.";

        public const string CANCEL = "Cancel";

        public const string SEARCH = "Search";

        public const string ADDGENERIC = "AddGeneric";

        public const string ADDFROMFAV = "AddFromFav";

        public const string SCAN = "Scan";

        public const string ADD = "Add";

        /// <summary>
        /// This one is lower case, unlike its neighbours, so an ordinal comparison against "Clear"
        /// fails.
        /// </summary>
        public const string CLEAR = "clear";

        /// <summary>
        /// These are identifiers, not display text; the localized header and message texts for the
        /// same limits are the MAX_LISTS_ and MAX_PRODUCTS_ fields above.
        /// </summary>
        public const string MAX_LISTS = "MaxSSLLists";

        public const string MAX_PRODUCTS = "MaxProductsInSSL";

        public const string SHOW_EXPIRATIONDATE = "ShowExpirationDate";

        public static string FAVITEM_ADDED = TranslateExtension.ProvideValue("FavAddedToastMessage");

        public static string FAVITEM_ADD_FAILED = TranslateExtension.ProvideValue("FavAddFailedMessage");

        /// <summary>
        /// This uses a different key from FAVITEMS_REMOVED ("SSLFavRemoveToast"), so the two
        /// removal texts can differ.
        /// </summary>
        public static string FAVITEM_REMOVED = TranslateExtension.ProvideValue("FavRemovedToastMessage");

        public static string FAVITEM_REMOVED_FAILED = TranslateExtension.ProvideValue("FavRemoveFailedMessage");

        public const string NUTRITION = "nutrition";

        public const string LIST_MODIFIED_DATES = "ListModifiedDates";

        public const string LIST_RECIPE = "ListRecipe";

        public const string RECIPE_APPLICATION_SETTINGS = "RecipeApplicationSettings";

        public const string LIST_OF_RECIPE_CATEGORY = "RecipeCategory";

        public const string LIST_OF_RECIPE_CATEGORY_TYPE = "RecipeCategoryType";

        public const string LIST_OF_RECIPE_STEPS = "RecipeSteps";

        public const string LIST_OF_RECIPE_INGREDIENTS = "RecipeIngredients";

        public const string RECIPE_CATEGORY_SORT = "RecipeCategorySort";

        public const string LIST_RECIPE_OF_THE_MONTH = "ListRecipeOfTheMonth";

        public const string LIST_RECIPE_FAVORITES = "ListRecipeFavorites";

        public const string LIST_SIMILAR_RECIPES = "ListSimilarRecipes";

        /// <summary>
        /// This has the same value as DIETARY_NEED, including the space, so comparing either one
        /// against a category type gives the same result.
        /// </summary>
        public const string RECIPE_DIETARY_NEED_CATEGORY_TYPE = "Dietary Need";

        public const string DIETARY_NEED = "Dietary Need";

        public static string COUPON_ADDED = TranslateExtension.ProvideValue("CouponAddedText");

        public static string DEAL_ADDED = TranslateExtension.ProvideValue("DealAddedText");

        public static string ADD_DEAL = TranslateExtension.ProvideValue("AddDealText");

        public static string DEAL_ADDED_SUCCESS_MESSAGE = TranslateExtension.ProvideValue("DealAddedToastMessage");

        public static string COUPON_ADDED_SUCCESS_MESSAGE = TranslateExtension.ProvideValue("CouponAddedToastMessage");

        public static string COUPON_ADDED_FALIURE_MESSAGE = TranslateExtension.ProvideValue("CouponActivateFailedMessage");

        public static string COUPON_HAS_ADDED_WALLET = TranslateExtension.ProvideValue("CouponAddedToWalletToastMessage");

        public static string INTERNET_OFFLINE_MESSAGE = TranslateExtension.ProvideValue("InternetOfflineMessage");

        public static string FULL_FILLED_DEAL_SUCCESS = TranslateExtension.ProvideValue("DealReqFulfilledMessage");

        public static string FULL_FILLED_COUPON_SUCCESS = TranslateExtension.ProvideValue("CouponReqFulfilledMessage");

        public static string FULL_FILLED_FAILURE = TranslateExtension.ProvideValue("CouponAndDealsAddMoreText");

        public static string ADD_COUPON = TranslateExtension.ProvideValue("AddCouponText");

        public static string ITEM_AND_COUPON_ADDED = TranslateExtension.ProvideValue("ItemAndCouponAddedToastMessage");

        public static string ITEM_AND_DEAL_ADDED = TranslateExtension.ProvideValue("ItemAndDealAddedToastMessage");


        /// <summary>
        /// These are the display forms of seven product image types. The block starting at
        /// NUTRIFACTSLABELIMAGE holds the same seven in camel case, in the same order.
        /// </summary>
        public const string NUTRI_FACTS_LABEL_IMAGE = "Nutrition Facts Label Image";

        public const string FRONT_IMAGE = "Front - Center - Elevated";

        public const string LEFT_IMAGE = "Front - Left - Elevated";

        /// <summary>
        /// The character before "Elevated" is an en dash, while FRONT_IMAGE and LEFT_IMAGE use a
        /// hyphen-minus, so an exact comparison needs that same character.
        /// </summary>
        public const string RIGHT_IMAGE = "Front - Right – Elevated";

        public const string INGREDIENTS_IMAGE = "Ingredients Image";

        public const string PLANOGRAM_FRONT = "Planogram Front";

        public const string ECOMMERCE = "Ecommerce";

        public const string NUTRIFACTSLABELIMAGE = "nutritionFactsLabelImage";

        public const string FRONTIMAGE = "frontCenterElevated";

        public const string LEFTIMAGE = "frontLeftElevated";

        public const string RIGHTIMAGE = "frontRightElevated";

        public const string INGREDIENTSIMAGE = "ingredientsImage";

        public const string PLANOGRAMFRONT = "planogramFront";

        /// <summary>
        /// This differs from ECOMMERCE only in letter case.
        /// </summary>
        public const string ECOMMERCEIMAGES = "ecommerce";

    }
}
