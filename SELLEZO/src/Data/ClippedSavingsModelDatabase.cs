using System.Collections.Generic;
using System.Threading.Tasks;

namespace SELLEZO.Data
{
    /// <summary>
    /// The locally kept clipped savings, one ClippedSavingsModel row per CampaignID.
    /// </summary>
    public abstract class ClippedSavingsModelDatabase : BaseDatabase
    {
        public async static Task<List<ClippedSavingsModel>> GetAllClippedSavingsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            return await db.Table<ClippedSavingsModel>().ToListAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Replaces any stored row with the same CampaignID.
        /// </summary>
        public async static Task AddClippedSavingsItem(ClippedSavingsModel item)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.InsertOrReplaceAsync(item).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds the rows in one transaction, each replacing a stored row with the same CampaignID.
        /// </summary>
        public async static Task AddMultipleClippedSavingsItem(List<ClippedSavingsModel> items)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.InsertAllAsync(items, "OR REPLACE", true).ConfigureAwait(false);
        }

        public async static Task UpdateClippedSavingsItem(ClippedSavingsModel item)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.UpdateAsync(item).ConfigureAwait(false);
        }

        /// <summary>
        /// Clearing and inserting share one transaction, so a failed insert keeps the previous rows
        /// and the error reaches the caller.
        /// </summary>
        public async static Task RefreshClippedSavings(List<ClippedSavingsModel> items)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<ClippedSavingsModel>();
                tran.InsertAll(items, runInTransaction: true);
            });
        }

        public async static Task DeleteClippedSavingsItem(ClippedSavingsModel item)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAsync(item).ConfigureAwait(false);
        }

        public async static Task DeleteAllClippedSavings()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<ClippedSavingsModel>().ConfigureAwait(false);
        }
    }
}
