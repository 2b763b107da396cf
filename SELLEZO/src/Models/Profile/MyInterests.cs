/*
 * Selectable interest: display name, API field name and whether it is selected.
 */
namespace SELLEZO.Models.Profile
{
    public class MyInterests
    {
        public string InterestName { get; set; }
        public string InterestAPIDataName { get; set; }
        public bool IsInterestItemSelected { get; set; }
    }
}
