using System;
namespace SELLEZO.Helpers.AppUpdate
{
    /// <summary>
    /// Type of available update: NONE, FLEXIBLE or IMMEDIATE.
    /// </summary>
    public enum AvailableUpdate
    {
        /// <summary>
        /// NONE is pinned to 0, so default(AvailableUpdate) means no update; FLEXIBLE is 1,
        /// IMMEDIATE is 2.
        /// </summary>
        NONE = 0,
        FLEXIBLE,
        IMMEDIATE
    }
}
