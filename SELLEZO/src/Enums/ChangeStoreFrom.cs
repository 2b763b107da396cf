using System.Collections.Generic;

namespace SELLEZO.Enums
{
    /// <summary>
    /// Records which screen started a store change, with None (0) as the default. Later values are
    /// implicit, so inserting a member renumbers every member after it.
    /// </summary>
    public enum ChangeStoreFrom
    {
        /// <summary>
        /// Default
        /// </summary>
        None = 0,

       //Savings
       SavingsNewStore,

       //Shopping List
       ListNewStore,

       //Home NewStore
       HomeNewStore,

       //Home Header
       HomeHeader,

       //Home Search
       HomeSearch,

       //Savings Barcode
       SavingsScan,

        //Weekly Add
       WeeklyAd,

        //Shopping List
       ListTab,

        //Promo Banner
        PromoBanner,

        //My Preferences
        MyPreferences,

        //Rewards Quick Promotion
        RewardsQP,

        //Other store change entry points
        ToggleStore,
        WalkintoStore,
        selectStoreVC,
        mFerizonMakeMyStoreMenu,
        LinkCardToStoreButtonTapped
    }
}
