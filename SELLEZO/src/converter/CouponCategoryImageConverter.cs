/*
 * Binding converter that maps a CouponCategory's name to an image file name through
 * GetCouponImage, treating a null value as a category with an empty name. ConvertBack always
 * throws NotSupportedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Models.MVVMModels;

namespace SELLEZO.converter
{
    public class CouponCategoryImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageSource = "couponshousehold.png";

            // A non-null value of any other type fails this cast with InvalidCastException.
            var CouponCategory = value == null ? new CouponCategory() { CategoryName = "" } : (CouponCategory)value;
            imageSource = ((CouponCategory)CouponCategory).CategoryName.GetCouponImage();

            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
