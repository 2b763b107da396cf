/*
 * Lists three banners with explicit values 1 to 3, so the default 0 matches no member.
 */
namespace SELLEZO.Models.JALVIRIO
{
    public enum Banner
    {
        DALMEVIA = 1,
        Qualadex = 2,
        Tormerio = 3
    }
}
