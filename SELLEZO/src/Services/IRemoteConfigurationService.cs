/*
 * Fetches and activates remote configuration and reads typed values by string key.
 */
using System.Threading.Tasks;

namespace SELLEZO.Services
{
    public interface IRemoteConfigurationService
    {
        Task FetchAndActivateAsync();
        Task<TInput> GetAsync<TInput>(string key);
    }
}
