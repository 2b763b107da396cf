using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Records customer actions and customer attribute values as analytics events.
    /// </summary>
    public static class ApplicationStatistics
    {
        /// <summary>
        /// One event per action, with its value.
        /// </summary>
        public static void TrackAction(string action, string value)
        {
            Analytics.TrackEvent(action, new Dictionary<string, string> { { "Value", value } });
        }

        /// <summary>
        /// One event per attribute change, naming the table and attribute it belongs to.
        /// </summary>
        public static void TrackCustomerValueWithAttribute(string table, string attribute, string value)
        {
            Analytics.TrackEvent(table, new Dictionary<string, string> { { "Attribute", attribute }, { "Value", value } });
        }
    }
}
