/*
 * Declares an app update check that returns the update kind with a uri, and an action that applies
 * it.
 */
using System.Threading.Tasks;

namespace SELLEZO.Helpers.AppUpdate
{
    public interface IAppUpdateService
    {
		Task<(AvailableUpdate condition , string uri)> CheckForUpdate();

       void UpdateApp(AvailableUpdate condition, string storeUrl);
    }
}
