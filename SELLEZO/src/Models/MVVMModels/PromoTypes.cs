/*
 * Names two promotion kinds: BOGO at 0 and MysteryBonus at 1.
 */
namespace SELLEZO.Models.MVVMModels
{

    public enum PromoTypes
    {
        BOGO,
        MysteryBonus
    }
}
