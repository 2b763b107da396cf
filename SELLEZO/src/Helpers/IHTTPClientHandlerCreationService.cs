/*
 * Declares one method that returns an HttpClientHandler, named GetInsecureHandler.
 */
using System.Net.Http;

namespace SELLEZO.Helpers
{
    public interface IHTTPClientHandlerCreationService
    {    
        HttpClientHandler GetInsecureHandler();
    }
}
