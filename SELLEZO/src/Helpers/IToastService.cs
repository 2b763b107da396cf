/*
 * Declares long and short alerts, green and red toasts whose delay defaults to 2, and two async
 * calls returning a Task and a bool.
 */
using System.Threading.Tasks;

namespace SELLEZO.Helpers
{
	public interface IToastService
	{
		void LongAlert(string message);
        void ShortAlert(string message);
        void GreenToast(string message, double delay = 2);
        void RedToast(string message, double delay = 2);

        Task ReadAppUpdateSettings();

        Task<bool> IsTokenExits();

    }
}
