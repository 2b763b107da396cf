/*
 * Stores deal rows in SQLite through the BaseDatabase connection. It can read all deals or look
 * one up by weeklyAdId, add or remove deals, and replace the whole set at once. RefreshDeals does
 * the replacement inside one transaction, while AddMultipleDeal only adds to the rows already
 * stored.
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
    public class DealsModelDatabase : BaseDatabase
    {
        public async static Task<List<DealsModel>> GetAllDealsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var item = await db.Table<DealsModel>()
                                .ToListAsync().ConfigureAwait(false);
            return item;
        }

       
        public async static Task<DealsModel> GetDealAsync(string weeklyAdId)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Exact, case-sensitive match on weeklyAdId that returns null when no row matches.
            var item = await db.Table<DealsModel>()
                                .Where(x => x.weeklyAdId.Equals(weeklyAdId))
                                .FirstOrDefaultAsync()
                                .ConfigureAwait(false);
            return item;
        }
        
        public async static Task AddDeal(DealsModel deal)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            // InsertOrReplace overwrites any stored row that has the same primary key rather than
            // adding a second one.
            await db.InsertOrReplaceAsync(deal, typeof(DealsModel)).ConfigureAwait(false);
        }

        public async static Task AddMultipleDeal(List<DealsModel> deals)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            // The true argument runs all the inserts in one transaction, so the batch is added
            // completely or not at all; unlike AddDeal, a duplicate key makes the batch fail
            // instead of replacing the row.
            await db.InsertAllAsync(deals,true).ConfigureAwait(false);
        }

        public async static Task DeleteDeal(DealsModel deal)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            await db.DeleteAsync(deal).ConfigureAwait(false);
        }

        public async static Task DeleteDeals()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);

            await db.DeleteAllAsync<DealsModel>();
        }

        public async static Task RefreshDeals(List<DealsModel> deals)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Unlike RefreshCouponCategoryItems, nothing is caught here, so a failed delete or
            // insert rolls back and the exception reaches the caller.
            await db.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<DealsModel>();
                tran.InsertAll(deals, runInTransaction: true);
            });
        }
    }
}
