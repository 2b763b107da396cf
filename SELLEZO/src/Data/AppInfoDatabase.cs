using System;
using System.Threading.Tasks;
using SQLite;

namespace SELLEZO.Data
{
    /// <summary>
    /// Keeps app-wide settings in a single-row AppInfoModel table, always written with ID 1.
    /// </summary>
    public class AppInfoDatabase : BaseDatabase
    {
        public async static Task<AppInfoModel> GetAllAppInfoAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Returns null while the table is still empty.
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            return appInfoObj;
        }

        public async static Task DeleteAllAppInfoAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Removes the settings row; the next Update call creates it again with ID 1.
            await db.DeleteAllAsync<AppInfoModel>();
        }

        public async static Task<string> GetSSLTutorialVersionAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            return appInfoObj?.CurrentSSLTutorialVersion;
        }

        public async static Task UpdateSSLTutorialVersionAsync(string SSLTutorialVer)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            if (appInfoObj == null)
            {
                // This implies that the table is empty, so initialize a new one
                appInfoObj = new AppInfoModel();
            }

            // NOTE: ALWAYS ensure that the primary key of this table is only 1 (one) and no more
            appInfoObj.ID = 1;

            // On a fresh row the other columns keep their defaults: the tooltip flag is true and
            // the other version is null.
            appInfoObj.CurrentSSLTutorialVersion = SSLTutorialVer;

            // InsertOrReplace on key 1 inserts the row on the first write and overwrites that same
            // row afterwards, so no second row is ever added.
            await db.InsertOrReplaceAsync(appInfoObj, typeof(AppInfoModel)).ConfigureAwait(false);
        }

        public async static Task UpdateSSLSearchTooltipAsync(bool showTooltip)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            if (appInfoObj == null)
            {
                // This implies that the table is empty, so initialize a new one
                appInfoObj = new AppInfoModel();
            }

            // NOTE: ALWAYS ensure that the primary key of this table is only 1 (one) and no more
            appInfoObj.ID = 1;

            // On a fresh row both tutorial versions stay null.
            appInfoObj.ShowSSLSearchTooltip = showTooltip;

            await db.InsertOrReplaceAsync(appInfoObj, typeof(AppInfoModel)).ConfigureAwait(false);
        }

        public async static Task<string> GetSavingsDCTutorialVersionAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            return appInfoObj?.CurrentSavingsDCTutorialVersion;
        }

        public async static Task UpdateSavingsDCTutorialVersionAsync(string SavingsTutorialVer)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            var appInfoObj = await db.Table<AppInfoModel>().FirstOrDefaultAsync().ConfigureAwait(false);
            if (appInfoObj == null)
            {
                // This implies that the table is empty, so initialize a new one
                appInfoObj = new AppInfoModel();
            }

            // NOTE: ALWAYS ensure that the primary key of this table is only 1 (one) and no more
            appInfoObj.ID = 1;

            appInfoObj.CurrentSavingsDCTutorialVersion = SavingsTutorialVer;

            await db.InsertOrReplaceAsync(appInfoObj, typeof(AppInfoModel)).ConfigureAwait(false);
        }
    }
}
