/*
 * Gives shared code an async SQLite connection to a single database file in the app's personal
 * data folder.
 */
using System;
using System.IO;
using Xamarin.Forms;
using SQLite;
using SELLEZO.Services;
using SELLEZO.Droid.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.SQLite_Android))]
namespace SELLEZO.Droid.Services
{
    public class SQLite_Android : ISQLite
    {
        public SQLiteAsyncConnection GetConnection()
        {
            var sqliteFilename = "WalletDatabaseModelSQLite.db3";
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder
            string path = Path.Combine(documentsPath, sqliteFilename);

			// Every call opens a new connection object on the same file, so callers that keep
			// separate connections share one database.
			var conn = new SQLiteAsyncConnection(path);
			return conn;
        }
    }
}
