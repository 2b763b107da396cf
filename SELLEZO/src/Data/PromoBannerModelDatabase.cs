/*
 * Defines the promo banner row and static helpers that read, upsert, replace and delete those rows
 * through the connection from GetDatabaseConnectionAsync. Reads return rows as stored, with no
 * ordering or date filtering, so callers must sort by Rank or check StartDateTime and EndDateTime
 * themselves. RefreshPromoBannerItems is the bulk path and swaps the whole table in one
 * transaction. SavePromoBannerItem and DeletePromoBannerItem each work on one row matched by Id.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SELLEZO.Helpers;

namespace SELLEZO.Data
{
    public class PromoBannerModel
    {
        /// <summary>
        /// Id is the primary key that InsertOrReplaceAsync and DeleteAsync match on.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }

        public string ImageUrl { get; set; }

        public string TileId { get; set; }

        public string TileDescription { get; set; }

        public string ActionDescription { get; set; }

        public string ActionId { get; set; }

        public string ActionValue { get; set; }

        public string ActionDescription2 { get; set; }

        public string ActionId2 { get; set; }

        public string ActionValue2 { get; set; }

        /// <summary>
        /// Dates and Rank are plain strings, so any SQL ordering on them would be textual: "10"
        /// sorts before "9".
        /// </summary>
        public string StartDateTime { get; set; }

        public string EndDateTime { get; set; }

        public string Banner { get; set; }

        public string Rank { get; set; }

        public bool Enabled { get; set; }

        public string Language { get; set; }

        public string CreateDateTime { get; set; }

        public string LastUpdateDateTime { get; set; }

        public string LastUpdatedUser { get; set; }
        public string EECouponObject { get; set; }

        public bool PersonalizedPromo { get; set; }
    }

    public abstract class PromoBannerModelDatabase : BaseDatabase
    {
        public static async System.Threading.Tasks.Task<List<PromoBannerModel>> GetAllPromoBannerItemsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            return await db.Table<PromoBannerModel>().ToListAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task<PromoBannerModel> GetPromoBannerItemAsync(string itemID)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Returns null when no row has that Id.
            return await db.Table<PromoBannerModel>().Where(x => x.Id.Equals(itemID)).FirstOrDefaultAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task SavePromoBannerItem(PromoBannerModel promoBannerItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.InsertOrReplaceAsync(promoBannerItem).ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task RefreshPromoBannerItems(List<PromoBannerModel> lstItems)
        {
            try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                // Delete and insert run in one transaction, so if InsertAll throws, the deletion
                // is rolled back and the old banners stay.
                await db.RunInTransactionAsync(tran =>
                {
                    tran.DeleteAll<PromoBannerModel>();
                    tran.InsertAll(lstItems, true);
                });
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller cannot tell a failed refresh
                // from a successful one.
                ErrorHelper.LoggingError(ex, "", "", "", "RefreshPromoBannerItems");
            }
        }

        public static async System.Threading.Tasks.Task DeletePromoBannerItem(PromoBannerModel promoBannerItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAsync(promoBannerItem).ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task DeleteAllPromoBannerItems()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<PromoBannerModel>();
        }

       
    }
}
