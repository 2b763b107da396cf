using SELLEZO.Data;
using SELLEZO.Models.StoreLocate;
using SELLEZO.Settings;

namespace SELLEZO.Services
{
    /// <summary>
    /// Reads what the app keeps on the device about the customer's store.
    /// </summary>
    public static class StorageService
    {
        /// <summary>
        /// The store saved in ApplicationSettings (its id and name), or null when no store is
        /// saved. The settings keep no division, so Division is null.
        /// </summary>
        public static SelectedStore GetSelectedStore()
        {
            if (string.IsNullOrEmpty(ApplicationSettings.UserStoreID))
            {
                return null;
            }
            return new SelectedStore
            {
                SiteNumber = ApplicationSettings.UserStoreID,
                SiteName = ApplicationSettings.WD_Name,
                StoreName = ApplicationSettings.WD_Name,
                SQLiteDBName = BaseDatabase.DatabaseFileName
            };
        }
    }
}
