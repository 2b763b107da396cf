namespace SELLEZO.Models.SmartShoppingList
{
    using Helpers;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// User Product
    /// </summary>
    [Serializable]
    public class Product
    {
        public Product Clone()
        {
            // Shallow copy. Value fields and string references are copied, but the image lists,
            // the Images dictionary, Coupon, Offer and Price are shared with the original.
            // Changing one of them through the clone changes the original too.
            return (Product)MemberwiseClone();
        }
        /// <summary>
        /// Gets or sets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        [JsonProperty("id")]
        public string ProductId { get; set; }

        /// <summary>
        /// Same int key that ProductCouponCollection.ProductWDCodes uses to look up coupons.
        /// </summary>
        public int ProductWDCode { get; set; }

        public string TagLine1 { get; set; }

        public string TagLine2 { get; set; }

        public string POSDesc { get; set; }

        public string ProductDesc { get; set; }

        public string PrimaryUPC { get; set; }

        public string CatDesc { get; set; }

        public string SubcatDesc { get; set; }

        public string EnrichedDescription { get; set; }

        public List<ProductImages> NutriFactsLblImgs { get; set; }

        public string NutritionalThumbImage { get; set; }

        public string NutritionalImage { get; set; }

        public List<ProductImages> FrntCntrElevImgs { get; set; }

        public string FrontThumbImage { get; set; }

        public string FrontImage { get; set; }

        public List<ProductImages> FrntLftElevImgs { get; set; }

        public string LeftThumbImage { get; set; }

        public string LeftImage { get; set; }

        public List<ProductImages> FrntRghtElevImgs { get; set; }

        public string RightThumbImage { get; set; }

        public string RightImage { get; set; }

        public List<ProductImages> IngredImgs { get; set; }

        public string IngredientsThumbImage { get; set; }

        public string IngredientsImage { get; set; }

        public string Notes { get; set; }

        public int Quantity { get; set; }

        public bool IsAdhoc { get; set; }

        public Coupon Coupon { get; set; }

        public Offer Offer { get; set; }

        public bool IsAvailableInStore { get; set; }

        public ProductPrice Price { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// A double here, while ProductPrice.Size is an int, so converting between them may
        /// truncate.
        /// </summary>
        public double RetailSize { get; set; }

        public string RetailUOM { get; set; }

        // For syndigo data

        public string SyndProductName { get; set; }
        public string SyndProductDetails { get; set; }
        public string SyndLongItemDescription { get; set; }
        public string SyndExtendedSize { get; set; }
        public string SyndIngredients { get; set; }
        public string SyndWarnings { get; set; }

        // for UI binding
        public bool IsChecked { get; set; }


        public string Aisle { get; set; }

        public string AisleSide { get; set; }

        public bool? HasCoupons { get; set; }

        /// <summary>
        /// The JSON names contain underscores, and these attributes keep them bound. Renaming a C#
        /// property therefore does not change the serialized name.
        /// </summary>
        [JsonProperty("Price_Type")]
        public int PriceType { get; set; }

        [JsonProperty("Regular_Price")]
        public decimal RegularPrice { get; set; }

        [JsonProperty("Regular_Price_Multiple")]
        public decimal RegularPriceMultiple { get; set; }

        [JsonProperty("Promo_Price")]
        public decimal PromoPrice { get; set; }

        [JsonProperty("Promo_Price_Per_Unit")]
        public decimal PromoPricePerUnit { get; set; }

        [JsonProperty("Promo_Price_Multiple")]
        public decimal PromoPriceMultiple { get; set; }

        [JsonProperty("Promo_Enddate")]
        public DateTimeOffset? PromoEnddate { get; set; }
        /// <summary>
        /// Gets or sets the deal identifier.
        /// </summary>
        /// <value>The deal identifier.</value>
        public string DealId { get; set; }

        /// <summary>
        /// No initializer, so it stays null unless the JSON supplies it.
        /// </summary>
        public Dictionary<string, List<ProductImages>> Images { get; set; }
    }


    /// <summary>
    /// Class ShoppingList.
    /// </summary>
    [Serializable]
    public class ShoppingList : ObservableObject
    {
        /// <summary>
        /// These are auto-properties, so setting them raises no change notification despite the
        /// ObservableObject base. Edit through ShoppingListDisplay when the UI must update.
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<Product> Products { get; set; }
        /// <summary>
        /// Kept apart from Products. ShoppingListDisplay lists these after the regular products.
        /// </summary>
        public List<Product> AdhocProducts { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public string CreatedBy { get; set; }

        public string CustomerId { get; set; }

        public bool IsDelete { get; set; }
    }


    /// <summary>
    /// Class Coupon.
    /// </summary>
    [Serializable]
    public class Coupon
    {

        public Guid Id { get; set; }

        public string Description { get; set; }

        public string Code { get; set; }

        public int MinQuantity { get; set; }

        public int MaxQuantity { get; set; }

        public Uri Image { get; set; }

        public bool IsMultiUse { get; set; }

        public bool IsInWallet { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        /// <summary>
        /// A Guid here, while Product and ShoppingList hold CreatedBy as a string.
        /// </summary>
        public Guid CreatedBy { get; set; }
    }

    /// <summary>
    /// Class FavoriteList.
    /// </summary>
    [Serializable]
    public class FavoriteList
    {
        public Guid Id { get; set; }

        public List<Product> Favorites { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public Guid CreatedBy { get; set; }
    }

    /// <summary>
    /// Class ProductPrice.
    /// </summary>
    [Serializable]
    public class ProductPrice
    {

        public Guid Id { get; set; }

        public decimal Price { get; set; }

        public int Quantity { get; set; }

        public int Size { get; set; }

        public SizeType SizeType { get; set; }

        public bool IsFavorite { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public Guid CreatedBy { get; set; }
    }
    /// <summary>
    /// Class ShoppingListDisplay for view.
    /// </summary>
    public class ShoppingListDisplay : ObservableObject
    {
        private Enums.ShoppingListState listState;
        private Enums.ShoppingListState trashState;
        private List<ProductDisplay> productList;
        private Enums.ShoppingListSort listSort;
        private bool isFavorite;
        private bool isSelected;

        /// <summary>
        /// ShoppingList must be assigned before UpdateProductList, which reads Products and
        /// AdhocProducts through it. A null argument does not throw here, because those getters use
        /// ?. instead. Name, the dates, CustomerId and IsDelete would then throw
        /// NullReferenceException.
        /// </summary>
        public ShoppingListDisplay(ShoppingList shoppingListObj)
        {
            ShoppingList = shoppingListObj;
            UpdateProductList();
        }

        /// <summary>
        /// Gets or sets the shopping list object.
        /// </summary>
        /// <value>The shopping list.</value>
        public ShoppingList ShoppingList { get; set; }

        /// <summary>
        /// Gets or sets the list order to swap thru drag
        /// </summary>
        /// <value>The list order.</value>
        public int ListOrder { get; set; }

        /// <summary>
        /// Gets or sets the list state.
        /// </summary>
        /// <value>The list state.</value>
        public Enums.ShoppingListState ListState
        {
            get
            {
                return listState;
            }

            set
            {
                SetProperty(ref listState, value);
            }
        }

        /// <summary>
        /// Gets or sets the trash state.
        /// </summary>
        /// <value>The trash state.</value>
        public Enums.ShoppingListState TrashState
        {
            get
            {
                return trashState;
            }

            set
            {
                SetProperty(ref trashState, value);
            }
        }

        /// <summary>
        /// Gets or sets the product list.
        /// </summary>
        /// <value>The product list.</value>
        public List<ProductDisplay> ProductList
        {
            get
            {
                return productList;
            }

            set
            {
                SetProperty(ref productList, value);
            }
        }

        /// <summary>
        /// Gets or sets the list sort.
        /// </summary>
        /// <value>The list sort.</value>
        public Enums.ShoppingListSort ListSort
        {
            get
            {
                return listSort;
            }

            set
            {
                SetProperty(ref listSort, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is favorite.
        /// </summary>
        /// <value><c>true</c> if this instance is favorite; otherwise, <c>false</c>.</value>
        [JsonIgnore]
        public bool IsFavorite
        {
            get
            {
                return isFavorite;
            }

            set
            {
                // Unlike the other state properties, this bypasses SetProperty. It notifies on
                // every assignment, even when the value is unchanged.
                isFavorite = value;
                NotifyPropertyChanged("IsFavorite");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                SetProperty(ref isSelected, value);
            }
        }


        #region REGION: Properties for binding from 'ShoppingList' object.
        /// <summary>
        /// Gets or sets the ShoppingList Name
        /// </summary>
        /// <value>The ShoppingList name.</value>
        public string Name
        {
            get
            {
                return ShoppingList.Name;
            }

            set
            {
                // An assignment of the same value returns early, so no redundant PropertyChanged
                // reaches the binding.
                if (ShoppingList.Name == value)
                {
                    return;
                }
                ShoppingList.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the products.
        /// </summary>
        /// <value>The products.</value>
        public List<Product> Products
        {
            get
            {
                return ShoppingList?.Products;
            }
            set
            {
                // Requires a non-null ShoppingList, since only the getter guards against null.
                ShoppingList.Products = value;
                NotifyPropertyChanged("Products");
                // Reassigning the list is the only way to refresh ProductList. Adding to or
                // removing from the existing list in place leaves ProductList stale.
                UpdateProductList();
            }
        }

        /// <summary>
        /// Gets or sets the Adhoc Products.
        /// </summary>
        /// <value>The Adhoc Products.</value>
        public List<Product> AdhocProducts
        {
            get
            {
                return ShoppingList?.AdhocProducts;
            }
            set
            {
                ShoppingList.AdhocProducts = value;
                NotifyPropertyChanged("AdhocProducts");
                UpdateProductList();
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public DateTimeOffset CreatedDate
        {
            get
            {
                return ShoppingList.CreatedDate;
            }
            set
            {
                // This setter and the ones below notify even when the value is unchanged, and they
                // never rebuild ProductList.
                ShoppingList.CreatedDate = value;
                NotifyPropertyChanged("CreatedDate");
            }
        }

        /// <summary>
        /// Gets or sets the updated date.
        /// </summary>
        /// <value>The updated date.</value>
        public DateTimeOffset? UpdatedDate
        {
            get
            {
                return ShoppingList.UpdatedDate;
            }
            set
            {
                ShoppingList.UpdatedDate = value;
                NotifyPropertyChanged("UpdatedDate");
            }
        }

        /// <summary>
        /// Gets or sets the customer identifier.
        /// </summary>
        /// <value>The customer identifier.</value>
        public string CustomerId
        {
            get
            {
                return ShoppingList.CustomerId;
            }

            set
            {
                ShoppingList.CustomerId = value;
                NotifyPropertyChanged("CustomerId");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value><c>true</c> if this instance is deleted; otherwise, <c>false</c>.</value>
        public bool IsDelete
        {
            get
            {
                return ShoppingList.IsDelete;
            }

            set
            {
                ShoppingList.IsDelete = value;
                NotifyPropertyChanged("IsDelete");
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds ProductList from scratch with one new ProductDisplay per product: regular
        /// products first, then adhoc ones. Null lists are skipped, so the result is empty, never
        /// null. Earlier wrappers are discarded, so references held to them no longer match entries
        /// in ProductList.
        /// </summary>
        private void UpdateProductList()
        {
            productList = null;
            // Writes the field rather than the ProductList property. The single notification is
            // then raised only after the list is complete.
            productList = new List<ProductDisplay>();
            if (Products != null)
            {
                Products.ForEach(x =>
                {
                    productList.Add(new ProductDisplay(x));
                });
            }
            if (AdhocProducts != null)
            {
                AdhocProducts.ForEach(x =>
                {
                    productList.Add(new ProductDisplay(x));
                });
            }
            // Also raised from the constructor, before any outside handler can be attached.
            NotifyPropertyChanged("ProductList");
        }
    }
}
