/*
 * Member preference record: identity and banner, interest flags, email opt-ins, an online shopping
 * vendor and a baby club message switch. The property names are lower camelCase, so a serializer
 * that uses property names as keys writes them unchanged.
 */
namespace SELLEZO.Models.Profile
{
    public class CustomerPreference
    {
        public string memberId { get; set; }
        public string banner { get; set; }
        /// <summary>
        /// Each flag is a plain bool, so a new instance has every interest and email option false
        /// until set.
        /// </summary>
        public bool interestDairyFree { get; set; }
        public bool interestGlutenFree { get; set; }
        public bool interestGrilling { get; set; }
        public bool interestGroceryDelivery { get; set; }
        public bool interestHappyHour { get; set; }
        public bool interestKidsBaby { get; set; }
        public bool interestLowCarb { get; set; }
        public bool interestOrganic { get; set; }
        public bool interestPets { get; set; }
        public bool interestRecipes { get; set; }
        public bool interestSavings { get; set; }
        public bool interestVegan { get; set; }
        public bool interestVegetarian { get; set; }
        public bool emailWeeklyAds { get; set; }
        public bool emailWeekendSale { get; set; }
        public bool emailSurveys { get; set; }
        public bool emailBirthdays { get; set; }
        public string onlineShoppingVendor { get; set; }
        public bool disableBabyClubMessage { get; set; }
    }
}
