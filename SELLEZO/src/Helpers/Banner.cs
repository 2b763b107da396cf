namespace SELLEZO.Helpers
{
    /// <summary>
    /// Values are set explicitly from 1 to 3, and declaration order differs from numeric order.
    /// </summary>
    public enum Banner
    {
        Qualadex = 2,
        MelleVio = 1,
        Tormerio = 3
    }
}
