namespace SELLEZO.Helpers
{
    /// <summary>
    /// Fixed values shared by the shopping list code.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Ids of the shopping list price types; Default is the one used when a product's own
        /// price type is not in the list.
        /// </summary>
        public enum PricingType
        {
            Default = 1
        }
    }
}
