/*
 * Logs analytics events by id, with no parameters, one named value, or a dictionary of name and
 * value pairs.
 */
using System.Collections.Generic;

namespace SELLEZO.Services
{
	public interface IAnalyticsService
	{
		void LogEvent(string eventId);
        void LogEvent(string eventId, string paramName, string eventValue);

        void LogEvent(string eventId, IDictionary<string, string> parameters);
    }
}
