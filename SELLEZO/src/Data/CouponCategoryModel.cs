/*
 * SQLite row for a coupon category, where the name itself is the primary key.
 */
using SQLite;

namespace SELLEZO.Data
{
    public class CouponCategoryModel
    {
        [PrimaryKey]
        public string Name { get; set; }
    }
}
