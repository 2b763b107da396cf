/*
 * Generic async store of items of type T, keyed by string id; add, update and delete return a
 * bool, and listing can force a refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SELLEZO.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
