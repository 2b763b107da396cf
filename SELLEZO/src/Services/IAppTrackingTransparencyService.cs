/*
 * Checks tracking authorization status, tells whether to prompt, and requests authorization
 * asynchronously as a bool.
 */
using System.Threading.Tasks;

namespace SELLEZO.Services
{
	public interface IAppTrackingTransparencyService
	{
		void CheckAuthorizationStatus();
        
        bool ShouldShowPrompt();

        Task<bool> GetATTAuthorization();
	}
}
