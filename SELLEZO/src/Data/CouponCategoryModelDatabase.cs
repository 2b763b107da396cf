/*
 * Reads and writes coupon category rows through the shared connection from BaseDatabase. Each
 * method first awaits that connection, so the tables exist before any query. Lookups, saves and
 * deletes act on one row at a time, while RefreshCouponCategoryItems replaces the whole table with
 * a new list inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;

using SELLEZO.Models;
using SELLEZO.Services;
using SELLEZO.Helpers;

using SQLite;

namespace SELLEZO.Data
{
    /// <summary>
    /// Abstract and holding only static members, so it is used without ever being instantiated.
    /// </summary>
    public abstract class CouponCategoryModelDatabase : BaseDatabase
    {
        public async static Task<List<CouponCategoryModel>> GetAllCouponCategoryItemsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var item = await db.Table<CouponCategoryModel>().ToListAsync().ConfigureAwait(false);
            return item;
        }

        public async static Task<CouponCategoryModel> GetCouponCategoryItemAsync(string itemName)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Both sides are lowercased, so a search for "food" matches a stored "Food";
            // sqlite-net turns ToLower in this Where into SQL lower(), so the comparison runs in
            // the database.
            var item = await db.Table<CouponCategoryModel>()
                                .Where(x => x.Name.ToLower() == itemName.ToLower())
                                .FirstOrDefaultAsync().ConfigureAwait(false);
            return item;
        }

        public async static Task SaveCouponCategoryItem(CouponCategoryModel CouponCategoryItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            // Because Name is the primary key, saving a category whose name already exists
            // replaces that row instead of adding a duplicate.
            await db.InsertOrReplaceAsync(CouponCategoryItem, typeof(CouponCategoryModel)).ConfigureAwait(false);
        }

        public async static Task RefreshCouponCategoryItems(List<CouponCategoryModel> lstItems)
        {
            try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                // The delete and the insert share one transaction, so if either fails it rolls
                // back and the previous categories stay in place.
                await db.RunInTransactionAsync(tran =>
                {
                    tran.DeleteAll<CouponCategoryModel>();

                    tran.InsertAll(lstItems, runInTransaction: true);
                });
            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is caught, including one raised while getting the
                // connection. It is logged and swallowed, so the caller sees a completed task even
                // when the refresh failed, while other exception types still propagate.
                ErrorHelper.LoggingError(ex, "", "", "", nameof(RefreshCouponCategoryItems), false);
            }
        }

        public async static Task DeleteCouponCategoryItem(CouponCategoryModel CouponCategoryItem)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            // DeleteAsync removes the row by the object's primary key, so only Name has to match
            // the stored row.
            await db.DeleteAsync(CouponCategoryItem).ConfigureAwait(false);
        }

        public async static Task DeleteAllCouponCategoryItems()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            await db.DeleteAllAsync<CouponCategoryModel>();
        }
    }
}
