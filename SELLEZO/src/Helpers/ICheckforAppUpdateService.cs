/*
 * Declares one call that acts on a given AvailableUpdate kind.
 */
using SELLEZO.Helpers.AppUpdate;

namespace SELLEZO.Helpers
{
    public interface ICheckforAppUpdateService
    {
        void CheckforAppUpdate(AvailableUpdate condition);        
    }
}
