/*
 * Defines a stored wallet coupon row with display helpers, plus static helpers that read, upsert,
 * replace and delete those rows by ItemID. CheckedButtonImage, OfferSummaryWithQuantity and
 * IsCouponSourceRID derive display values from the stored strings without touching the database.
 * RefreshWalletItems swaps the whole table in one transaction, while SaveWalletItem and
 * DeleteWalletItem act on a single row matched by ItemID.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SELLEZO.Helpers;

namespace SELLEZO.Data
{
    public class WalletItemModel
    {
        /// <summary>
        /// Backing value for CheckedButtonImage; null means the unchecked default is shown.
        /// </summary>
        private string _checkedButtonImage = null;

        [PrimaryKey]
        public string ItemID { get; set; }

        public string ParentID { get; set; }

        public string SalePrice { get; set; }

        public string SaleDescription { get; set; }

        public string OriginalPrice { get; set; }

        public string OfferId { get; set; }

        public string OfferCode { get; set; }

        public string OfferType { get; set; }

        public string OfferSummary { get; set; }

        public string OfferImage { get; set; }

        public string Disclaimer { get; set; }

        public string ExpiryDate { get; set; }

        public string Category { get; set; }

        public bool Deleteable { get; set; }

        public bool Activated { get; set; }

        public string CouponSource { get; set; }

        public string ItemQuantity { get; set; }

        public string Crossout { get; set; }

        public string ItemName { get; set; }

        public string CheckedButtonImage
        {
            set
            {
                _checkedButtonImage = value;
            }

            get
            {
                // Null or empty falls back to "unchecked.png"; because the getter never returns
                // empty, that default is also what gets stored when the item is saved.
                if (string.IsNullOrEmpty(_checkedButtonImage))
                {
                    return "unchecked.png";
                }
                else
                {
                    return _checkedButtonImage;
                }
            }
        }

        public string OfferSummaryWithQuantity()
        {
            if (!string.IsNullOrEmpty(ItemQuantity))
            {
                // Convert.ToInt16 throws on non-numeric text or on values above 32767, so
                // ItemQuantity must hold a small integer.
                short quantity = Convert.ToInt16(ItemQuantity);

                // Only quantities above one are appended: OfferSummary "Buy 2" with quantity "3"
                // gives "Buy 2 - 3", while "1" or "0" gives the summary alone.
                if (quantity > 1)
                {
                    return OfferSummary + " - " + quantity.ToString();
                }
                else
                {
                    return OfferSummary;
                }
            }
            else
            {
                return OfferSummary;
            }
        }

        public bool IsCouponSourceRID()
        {
            if (!string.IsNullOrEmpty(CouponSource))
            {
                // Matching ignores case under the current culture, so "riq" counts; a null or
                // empty CouponSource returns false.
                if (CouponSource.Equals("RIQ", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }

    public abstract class WalletItemModelDatabase : BaseDatabase
    {
        public static async System.Threading.Tasks.Task<List<WalletItemModel>> GetAllWalletItemsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            return await db.Table<WalletItemModel>().ToListAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task<WalletItemModel> GetWalletItemAsync(string itemID)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Returns null when no row has that ItemID.
            return await db.Table<WalletItemModel>().Where(x => x.ItemID.Equals(itemID)).FirstOrDefaultAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task SaveWalletItem(WalletItemModel walletItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Upserts by ItemID, replacing any existing row with the same key.
            await db.InsertOrReplaceAsync(walletItem).ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task RefreshWalletItems(List<WalletItemModel> lstItems)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Delete and insert share one transaction, so a failing insert rolls back the
            // deletion; exceptions are not caught and reach the caller.
            await db.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<WalletItemModel>();
                tran.InsertAll(lstItems, true);
            });
        }

        public static async System.Threading.Tasks.Task DeleteWalletItem(WalletItemModel walletItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAsync(walletItem).ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task DeleteAllWalletItem()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<WalletItemModel>();
        }
    }
}
