using SELLEZO.Services;

namespace SELLEZO.Models.StoreLocate
{
    /// <summary>
    /// The store the recipe settings are asked for: the selected store, and the site and division
    /// last taken from it or from the defaults.
    /// </summary>
    public static class Storetraits
    {
        /// <summary>
        /// Division used when the store has none, or when USEWWDIVISIONID is set.
        /// </summary>
        public const string WESTERN_WASHINGTON_KEY = "WW";

        /// <summary>
        /// When true, recipe settings always use the Western Washington division and the default
        /// site.
        /// </summary>
        public static bool USEWWDIVISIONID = false;

        /// <summary>
        /// The customer's store as saved in the settings; null while none is saved.
        /// </summary>
        public static SelectedStore SELECTEDSTORE => StorageService.GetSelectedStore();

        public static string SITENAME { get; set; }
        public static string SITENUMBER { get; set; }
        public static string DIVISIONID { get; set; }
    }
}
