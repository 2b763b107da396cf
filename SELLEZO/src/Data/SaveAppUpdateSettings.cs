/*
 * Keeps the app update login settings as one row: each insert forces ID to "1" so
 * InsertOrReplaceAsync overwrites the same row, and the delete clears it.
 */
using SQLite;
using System.Threading.Tasks;
using SELLEZO.Helpers;

namespace SELLEZO.Data
{
    public class SaveAppUpdateSettings : BaseDatabase
    {
        public static async Task<AppUpdateLoginSettings> GetAppUpdateSettingsAsync()
        {
            try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                return await db.Table<AppUpdateLoginSettings>().FirstOrDefaultAsync().ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {

                ErrorHelper.LoggingError(ex, "", "", "", "GetAppUpdateSettingsAsync");
                // Both an empty table and a failed read yield null, so callers must treat null as
                // no settings saved.
                return null;
            }
        }
        public static async Task InsertAppUpdateSettingsItem(AppUpdateLoginSettings appUpdateLoginSettings)
        {
            try
            {
                // Fixing the key makes a second save replace the first instead of adding a row;
                // the caller's object is changed too.
                appUpdateLoginSettings.ID = "1";

                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                await db.InsertOrReplaceAsync(appUpdateLoginSettings).ConfigureAwait(false);
            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is caught here; other exceptions reach the caller.
                ErrorHelper.LoggingError(ex, "", "", "", "InsertAppUpdateSettingsItem");
            }
        }


        public static async Task DeleteAppUpdateSettingsItem()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<AppUpdateLoginSettings>();
        }
    }
}
