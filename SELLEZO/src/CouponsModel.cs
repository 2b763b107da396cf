/*
 * Describes the coupon data returned by the service. RootObject wraps a CouponsAvailableResult
 * with paging counts and a list of Coupon entries. Coupon derives from BaseViewModel so it can be
 * bound directly to views, and it adds a computed expiry color and three notifying UI properties
 * to the deserialized fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SELLEZO.Constants;
using SELLEZO.ViewModels;

namespace SELLEZO
{
    public class CouponsModel
    {
        public CouponsModel()
        {

        }

        public class Coupon : BaseViewModel
        {
            public string couponCode { get; set; }
            public string couponId { get; set; }
            //BUG-0170 added addition JSON properties
            public string disclaimer { get; set; }
            public string finePrint { get; set; }
            public string discountType { get; set; }
            /// <summary>
            /// Read by expbackgroundclf. DateTime.Subtract ignores Kind, so this value is compared
            /// as if it were UTC.
            /// </summary>
            public DateTime expires { get; set; }
            public string quantity { get; set; }
            // Original: imageURL2 - Common: imageURL
            //BUG-0170
            public string imageURL { get; set; }
            public string imageURL2 { get; set; }
            public string message { get; set; }
            // Common: This is new for all entities
            //BUG-0170
            public string title { get; set; }
            public string categoryLevel1 { get; set; }
            public string categoryLevel2 { get; set; }

            /// <summary>
            /// Image to display for the coupon
            /// </summary>
            public string DisplayImage { get; set; }

            /// <summary>
            /// Color radio button to text if expires in 3 days or less
            /// </summary>
            public string expbackgroundclf
            {
                get
                {
                    var timeleft = expires;

                    // TimeSpan.Days drops the partial day. With 3 days 20 hours left it gives 3
                    // and red; with 4 days 1 hour it gives 4 and black. An expired coupon gives
                    // zero or less and is also red.
                    TimeSpan span = timeleft.Subtract(DateTime.UtcNow);

                    int _daysremaining = span.Days;

                    if (_daysremaining <= 3)
                    {
                        return Themes.Global.Red;
                    }
                    else
                    {
                        return "#000000";
                    }
                }
            }

            /// <summary>
            /// IsNew, IsJustAdded and ActivateText store their values through SetProperty and then
            /// call NotifyPropertyChanged with their own name, so bound views are told of the
            /// change.
            /// </summary>
            private bool _isNew;
            public bool IsNew
            {
                get => _isNew;
                set
                {
                    SetProperty(ref _isNew, value);
                    NotifyPropertyChanged(nameof(IsNew));
                }
            }

            private bool _isJustAdded;
            public bool IsJustAdded
            {
                get => _isJustAdded;
                set
                {
                    SetProperty(ref _isJustAdded, value);
                    NotifyPropertyChanged(nameof(IsJustAdded));
                }
            }

            private string _activateText;
            public string ActivateText
            {
                get => _activateText;
                set
                {
                    SetProperty(ref _activateText, value);
                    NotifyPropertyChanged(nameof(ActivateText));
                }
            }

            /// <summary>
            /// Only code, id and title are included, as in "Coupon Code: A1, Coupon Id: 9, Title:
            /// Sale".
            /// </summary>
            public override string ToString()
            {
                return "Coupon Code: " + couponCode + ", Coupon Id: " + couponId + ", Title: " + title;
            }
        }

        public class CouponsAvailableResult
        {
            public int pageIndex { get; set; }
            /// <summary>
            /// The nullable counts stay null when the response omits them, while pageIndex is an
            /// int and defaults to 0.
            /// </summary>
            public int? totalAvailableRecords { get; set; }
            public int? returnedRecords { get; set; }
            public List<Coupon> coupons { get; set; }
        }

        public class RootObject
        {
            public CouponsAvailableResult CouponsAvailableResult { get; set; }
        }
    }
}
