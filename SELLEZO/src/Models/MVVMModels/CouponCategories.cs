/*
 * Lists 22 coupon categories with implicit values 0 (Baby) to 21 (POSValidation), so inserting a
 * member renumbers every later one.
 */
namespace SELLEZO.Models.MVVMModels
{
    public enum CouponCategories
    {
        Baby,
        Beauty,
        Beverage,
        Beverages,
        Deli,
        Dairy,
        Frozen,
        Grocery,
        Health,
        Household,
        PackagedMeat,
        PetCare,
        Snacks,
        eBoxTops,
        Brands,
        LocalCoupons,
        Bakery,
        General,
        HealthCare,
        Meat,
        Pantry,
        POSValidation
    }
}
