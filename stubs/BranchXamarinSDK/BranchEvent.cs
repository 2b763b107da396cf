// Stands in for BranchXamarinSDK.BranchEvent and BranchEventType (BranchXamarinSDK package).
using System.Collections.Generic;

namespace BranchXamarinSDK
{
    /// <summary>Standard events Branch knows by name.</summary>
    public enum BranchEventType
    {
        /// <summary>
        /// Only one standard event is defined here; the Branch package defines many more.
        /// </summary>
        COMPLETE_REGISTRATION
    }

    /// <summary>An analytics event sent through <see cref="Branch.SendEvent"/>.</summary>
    public class BranchEvent
    {
        public BranchEvent(string eventName)
        {
            EventName = eventName;
        }

        public BranchEvent(BranchEventType eventType)
        {
            EventName = eventType.ToString();
            IsStandardEvent = true;
        }

        public string EventName { get; }
        public bool IsStandardEvent { get; }
        public string Alias { get; private set; }
        public string Description { get; private set; }
        public string Coupon { get; private set; }
        public Dictionary<string, string> CustomData { get; } = new Dictionary<string, string>();

        public void SetAlias(string alias) => Alias = alias;
        public void SetDescription(string description) => Description = description;
        public void SetCoupon(string coupon) => Coupon = coupon;
        public void AddCustomData(string key, string value) => CustomData[key] = value;
    }
}
