using System.Threading.Tasks;

namespace SELLEZO.Services
{
    /// <summary>
    /// Store calls a page makes through an interface.
    /// </summary>
    public interface IStoreServices
    {
        /// <summary>
        /// Makes the given store the customer's store.
        /// </summary>
        Task MyStore(string newstoreId);
    }
}
