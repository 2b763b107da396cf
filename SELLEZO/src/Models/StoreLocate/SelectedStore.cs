namespace SELLEZO.Models.StoreLocate
{
    /// <summary>
    /// The customer's chosen store as the recipe services describe it: site, name, division and
    /// the local database the app keeps for it.
    /// </summary>
    public class SelectedStore
    {
        public string SiteName { get; set; }
        public string SiteNumber { get; set; }
        public string StoreName { get; set; }
        public string Division { get; set; }
        public string SQLiteDBName { get; set; }
    }
}
