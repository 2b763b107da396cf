/*
 * Has one member, ListDetails, so its default value is ListDetails.
 */
namespace SELLEZO.Settings
{
    public enum SavingsFrom
    {
        ListDetails
    }
}
