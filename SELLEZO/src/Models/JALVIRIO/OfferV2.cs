namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// One of the customer's recent offers in a version 2 (new-account) response. The app reads
    /// none of its fields.
    /// </summary>
    public class OfferV2
    {
    }
}
