/*
 * Request body for fetching list starters for a banner, with a page limit, an offset and a
 * list-starter ID.
 */
namespace SELLEZO.Models.ListStarters
{
    public class ListStarterPostData
    {
        public int BannerID { get; set; }
        public int PaginationLimit { get; set; }
        public int PaginationOffset { get; set; }
        public string ListStarterID { get; set; }
    }
}
