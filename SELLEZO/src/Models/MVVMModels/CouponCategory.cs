/*
 * Bindable category entry for coupon lists, holding a display name, a CouponCategories value and
 * an image string.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models.MVVMModels
{
    public class CouponCategory : NotifyPropertyChange
    {
        private string _categoryName;
        public string CategoryName
        {
            get { return _categoryName; }
            // Each setter stores the value and then calls NotifyPropertyChanged with the property
            // name on every assignment, even when the new value equals the old one.
            set
            {
                _categoryName = value;
                NotifyPropertyChanged(nameof(CategoryName));
            }
        }
        private CouponCategories _categoryType;
        public CouponCategories CategoryType
        {
            get { return _categoryType; }
            set
            {
                _categoryType = value;
                NotifyPropertyChanged(nameof(CategoryType));
            }
        }

        private string _categoryImage;
        public string CategoryImage
        {
            get { return _categoryImage; }
            set
            {
                _categoryImage = value;
                NotifyPropertyChanged(nameof(CategoryImage));
            }
        }
    }
}
