namespace SELLEZO.Models.Stores.MyStore1
{
    /// <summary>
    /// The customer's own store as the store service returns it; the same record as StoreRoot.
    /// </summary>
    public class MyStoreRoot : StoreRoot
    {
    }
}
