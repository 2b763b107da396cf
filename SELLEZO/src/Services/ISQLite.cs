/*
 * Supplies the SQLiteAsyncConnection used for sqlite-net database access.
 */
using SQLite;

namespace SELLEZO.Services
{
    public interface ISQLite
    {
        SQLiteAsyncConnection GetConnection();
    }
}
