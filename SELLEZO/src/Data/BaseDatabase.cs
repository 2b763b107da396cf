/*
 * Shares one SQLite connection among all the database classes that derive from it. The connection
 * is built on first use from the platform's ISQLite implementation, resolved through the
 * Xamarin.Forms DependencyService. Every caller gets it through GetDatabaseConnectionAsync, which
 * runs Initialize to create the app's tables before handing the connection out, so subclasses can
 * query without setting up any schema.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using SELLEZO.Models;
using SELLEZO.Services;

using SQLite;

namespace SELLEZO.Data
{
    public abstract class BaseDatabase
    {
        public const string DatabaseFileName = "WalletDatabaseModelSQLite.db3";

        /// <summary>
        /// Set only after every CreateTableAsync call in Initialize has completed, so if one of
        /// them fails the flag stays false and the next call runs Initialize again.
        /// </summary>
        private static bool _isInitialized;

        /// <summary>
        /// Lazy defers resolving the platform service until the first access and, in its default
        /// thread-safe mode, builds the connection only once.
        /// </summary>
        private static readonly Lazy<SQLiteAsyncConnection> _databaseConnectionHolder =
            new Lazy<SQLiteAsyncConnection>(() =>
                DependencyService.Get<ISQLite>().GetConnection());

        private static SQLiteAsyncConnection DatabaseConnection
            => _databaseConnectionHolder.Value;

        protected static async ValueTask<SQLiteAsyncConnection> GetDatabaseConnectionAsync()
        {
            if (!_isInitialized)
            {
                await Initialize().ConfigureAwait(false);
            }

            return DatabaseConnection;
        }

        private static async Task Initialize()
        {
            // CreateTableAsync builds each table from its model's attributes when the table is
            // missing and adds new columns to an existing one, so running it against an existing
            // database keeps the stored rows.
            await DatabaseConnection.CreateTableAsync<AppUpdateLoginSettings>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<WalletItemModel>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<PromoBannerModel>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<CouponCategoryModel>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<WalletPointModel>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<ClippedSavingsModel>().ConfigureAwait(false);
            await DatabaseConnection.CreateTableAsync<DealsModel>().ConfigureAwait(false); // This is for new Deals Catalog
            // SSL Tutorial popup
            await DatabaseConnection.CreateTableAsync<AppInfoModel>().ConfigureAwait(false);

            await DatabaseConnection.CreateTableAsync<InboxNotification>().ConfigureAwait(false);

            _isInitialized = true;
        }
    }
}
