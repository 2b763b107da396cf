/*
 * Bindable coupon category entry: name, search link, and text and background colors held as
 * strings. Each setter goes through ObservableObject.SetProperty with its own backing field, which
 * is the only way this class writes its state.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models.Coupons
{
    public class CouponCategoryModel: ObservableObject
    {
        private string _CategoryName;
        private string _SearchLink;
        private string _MyTextColor;
        private string _MyBGColor;

        public string CategoryName { get => _CategoryName;
                                        set => SetProperty(ref _CategoryName, value);
        }
        public string SearchLink { get => _SearchLink;
                                        set => SetProperty(ref _SearchLink, value);
        }
        public string MyTextColor {
            get => _MyTextColor;
            set =>  SetProperty(ref _MyTextColor, value);
        }

        public string MyBGColor { get => _MyBGColor;
                                        set => SetProperty(ref _MyBGColor, value);
        }
    }
}
