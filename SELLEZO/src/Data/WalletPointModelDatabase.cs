/*
 * Stores the wallet points summary as plain string fields and offers static helpers to read,
 * replace and clear it. The model declares no primary key, and none of these helpers upsert a
 * single row; RefreshWalletPoints wipes the table and inserts the new list in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SELLEZO.Data
{
    public class WalletPointModel
    {
        public string TotalPoints { get; set; }

        public string SavingsStore { get; set; }

        public string SavingsCPG { get; set; }

        public string ExpiringPoints { get; set; }

        public string ExpiryDate { get; set; }

    }

    public abstract class WalletPointModelDatabase : BaseDatabase
    {
        public static async System.Threading.Tasks.Task<List<WalletPointModel>> GetAllWalletPointsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            return await db.Table<WalletPointModel>().ToListAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task<WalletPointModel> GetWalletPointsAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Returns the first stored row, or null when the table is empty; with no ordering,
            // which row comes first is not specified when several exist.
            return await db.Table<WalletPointModel>().FirstOrDefaultAsync().ConfigureAwait(false);
        }

        public static async System.Threading.Tasks.Task RefreshWalletPoints(List<WalletPointModel> lstItems)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // A failing insert rolls back the deletion, keeping the previous points.
            await db.RunInTransactionAsync(tran =>
            {
                tran.DeleteAll<WalletPointModel>();
                tran.InsertAll(lstItems, true);
            });
        }

        public static async System.Threading.Tasks.Task DeleteAllWalletPoints()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<WalletPointModel>();
        }


    }
}
