/*
 * Builds fixed lookup data on request: a map from state code to state name, and a two-item sample
 * inbox. Both methods create new collections on every call, so callers may change what they
 * receive without affecting later calls. The inbox timestamps are computed from the local clock at
 * the moment of the call.
 */
using SELLEZO.Models;
using System.Collections.Generic;
using System;

namespace SELLEZO.Constants
{
    public static class ListConstants
    {
        /// <summary>
        /// Returns 51 entries, the 50 states plus DC, keyed by two-letter upper-case codes. The
        /// default comparer is case-sensitive, so "FL" gives "Florida" while "fl" finds nothing.
        /// Add throws ArgumentException on a repeated key, so a duplicated line here would fail at
        /// the first call instead of overwriting the earlier entry.
        /// </summary>
        public static Dictionary<string, string> GetStates()
        {
            var statesDictionary = new Dictionary<string, string>();

            statesDictionary.Add("AL", "Alabama");
            statesDictionary.Add("AK", "Alaska");
            statesDictionary.Add("AZ", "Arizona");
            statesDictionary.Add("AR", "Arkansas");
            statesDictionary.Add("CA", "California");
            statesDictionary.Add("CO", "Colorado");
            statesDictionary.Add("CT", "Connecticut");
            statesDictionary.Add("DE", "Delaware");
            statesDictionary.Add("DC", "District of Columbia");
            statesDictionary.Add("FL", "Florida");
            statesDictionary.Add("GA", "Georgia");
            statesDictionary.Add("HI", "Hawaii");
            statesDictionary.Add("ID", "Idaho");
            statesDictionary.Add("IL", "Illinois");
            statesDictionary.Add("IN", "Indiana");
            statesDictionary.Add("IA", "Iowa");
            statesDictionary.Add("KS", "Kansas");
            statesDictionary.Add("KY", "Kentucky");
            statesDictionary.Add("LA", "Louisiana");
            statesDictionary.Add("ME", "Maine");
            statesDictionary.Add("MD", "Maryland");
            statesDictionary.Add("MA", "Massachusetts");
            statesDictionary.Add("MI", "Michigan");
            statesDictionary.Add("MN", "Minnesota");
            statesDictionary.Add("MS", "Mississippi");
            statesDictionary.Add("MO", "Missouri");
            statesDictionary.Add("MT", "Montana");
            statesDictionary.Add("NE", "Nebraska");
            statesDictionary.Add("NV", "Nevada");
            statesDictionary.Add("NH", "New Hampshire");
            statesDictionary.Add("NJ", "New Jersey");
            statesDictionary.Add("NM", "New Mexico");
            statesDictionary.Add("NY", "New York");
            statesDictionary.Add("NC", "North Carolina");
            statesDictionary.Add("ND", "North Dakota");
            statesDictionary.Add("OH", "Ohio");
            statesDictionary.Add("OK", "Oklahoma");
            statesDictionary.Add("OR", "Oregon");
            statesDictionary.Add("PA", "Pennsylvania");
            statesDictionary.Add("RI", "Rhode Island");
            statesDictionary.Add("SC", "South Carolina");
            statesDictionary.Add("SD", "South Dakota");
            statesDictionary.Add("TN", "Tennessee");
            statesDictionary.Add("TX", "Texas");
            statesDictionary.Add("UT", "Utah");
            statesDictionary.Add("VT", "Vermont");
            statesDictionary.Add("VA", "Virginia");
            statesDictionary.Add("WA", "Washington");
            statesDictionary.Add("WV", "West Virginia");
            statesDictionary.Add("WI", "Wisconsin");
            statesDictionary.Add("WY", "Wyoming");

            // Dictionary enumeration order is not specified, so sort by key or by value wherever a
            // list needs alphabetical order.
            return statesDictionary;
        }

        /// <summary>
        /// Each call reads DateTime.Now again, so the dates move with the clock. Called at 10:00 on
        /// day D, the first item gets ReceivedDate D 10:00 and EndDate D+3 09:59, and the second
        /// gets ReceivedDate D−2 10:00 and EndDate D+1 09:59, give or take the moments between the
        /// separate Now reads.
        /// </summary>
        public static List<InboxNotification> GetSampleInbox()
        {
            var sampleInbox = new List<InboxNotification>();

            // An unread item whose end falls one minute short of three days after the call.
            sampleInbox.Add(new InboxNotification()
            {
                Id = "NTg3OjExNDowOjJVcVVWbkE4N2txb1JzTUQ1VHVObVE",
                ContactKey = "Android8084",
                Description = "1. Tap to activate before checkout 👆 2. Swipe up & scan the rewards barcode 📱 3. Enjoy big savings! 🛒",
                Subject = "Multiply your points with a special Father's Day Mystery Bonus!",
                Title = "20x Mystery Bonus for Father's Day!",
                IsRead = false,
                ReceivedDate = DateTime.Now,
                EndDate = DateTime.Now.AddDays(3).AddMinutes(-1),
                ActionUrl = "https://mellevio.example/ViewMysteryBonus",
            });

            // Also unread, dated two days back and ending one minute short of one day ahead; both
            // items share the same ContactKey.
            sampleInbox.Add(new InboxNotification()
            {
                Id = "NDgzOjExNDowOk90Z1ZWNHJ3cFVLWDZibGRfb194VEE",
                ContactKey = "Android8084",
                Description = "Lucky you! Use yor Mystery Bonus to multiply your points at MelleVio!",
                Subject = "REWARDS",
                Title = "You scored 40x points!",
                IsRead = false,
                ReceivedDate = DateTime.Now.AddDays(-2),
                EndDate = DateTime.Now.AddDays(1).AddMinutes(-1),
                ActionUrl = "https://mellevio.example/points",
            });

            return sampleInbox;
        }
    }
}
