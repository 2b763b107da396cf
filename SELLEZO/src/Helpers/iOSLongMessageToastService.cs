/*
 * Declares long and short alert calls, each taking one message string.
 */
namespace SELLEZO.Helpers
{
	public interface iOSLongMessageToastService
	{
		 void LongAlert(string message);
        void ShortAlert(string message);
	}
}
