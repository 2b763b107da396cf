namespace SELLEZO.Models.SmartShoppingList
{
    using System;
    /// <summary>
    /// Class FilterAndSort.
    /// </summary>
    [Serializable]
    public class FilterAndSort
    {
        /// <summary>
        /// Gets or sets the type of the sort.
        /// </summary>
        /// <value>The type of the sort.</value>
        public int SortType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide images].
        /// </summary>
        /// <value><c>true</c> if [hide images]; otherwise, <c>false</c>.</value>
        public bool HideImages { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide coupon images].
        /// </summary>
        /// <value><c>true</c> if [hide coupon images]; otherwise, <c>false</c>.</value>
        public bool HideCouponImages { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide checked items].
        /// </summary>
        /// <value><c>true</c> if [hide checked items]; otherwise, <c>false</c>.</value>
        public bool HideCheckedItems { get; set; }
    }
}
