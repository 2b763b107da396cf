/*
 * Models a bindable promo banner tile whose properties each raise a change notification, plus a
 * click command that routes a tap by its ActionDescription. A tap first passes the per-instance
 * ClickRegulator and may announce a mystery bonus over MessagingCenter. It then either opens the
 * weekly ad, asks the current MainPage to activate the promo, or hands off to
 * RewardsHelper.ExecutePromoAction. CouponObject holds serialized coupon JSON that GetCoupon turns
 * back into an EECoupon. The private _isBannerAPIBusy flag and the bindable IsBannerBusy bracket
 * activation calls, while hasClicked and a one-second delay hold each handled tap open a little
 * longer.
 */
using System;
using System.Windows.Input;
using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;
using SELLEZO.Views;
using Xamarin.Forms;

using Newtonsoft.Json;
using System.Threading.Tasks;
using SELLEZO.Settings;

namespace SELLEZO.Models.MVVMModels
{

    public class PromoBanner : NotifyPropertyChange
    {
        /// <summary>
        /// This is set after a dispatch and cleared about one second later. The ActionDescription
        /// dispatch runs only while it is false.
        /// </summary>
        private bool hasClicked = false;
        string _id;
        string _tileId;
        string _tileDescription;
        string _imageUrl;
        string _actionId;
        string _actionValue;
        string _actionDescription;
        string _actionId2;
        string _actionValue2;
        string _actionDescription2;
        string _couponObject;
        DateTime _startDateTime;
        DateTime _endDateTime;
        int _banner;
        int _rank;
        DateTime _createDateTime;
        DateTime _updateDateTime;
        bool _enabled;
        /// <summary>
        /// _isBannerBusy backs the bindable IsBannerBusy, which views can show during activation.
        /// _isBannerAPIBusy is the private, non-notifying guard that the two activation branches
        /// check.
        /// </summary>
        bool _isBannerBusy;
        bool _isBannerAPIBusy;

        /// <summary>
        /// Only MysteryBonus changes click handling. Every other value goes straight to the
        /// ActionDescription dispatch.
        /// </summary>
        public PromoTypes PromoType { get; set; }
        public ICommand PromoBannerClick { get; }

        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                // Setters here assign and notify without comparing old and new values, and they
                // pass the name as a literal, so a renamed property needs its literal updated too.
                NotifyPropertyChanged("Id");
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                NotifyPropertyChanged("ImageUrl");
            }
        }

        public string ActionId
        {
            get => _actionId;
            set
            {
                _actionId = value;
                NotifyPropertyChanged("ActionId");
            }
        }

        public string ActionValue
        {
            get => _actionValue;
            set
            {
                _actionValue = value;
                NotifyPropertyChanged("ActionValue");
            }
        }

        public string ActionDescription
        {
            get => _actionDescription;
            set
            {
                _actionDescription = value;
                NotifyPropertyChanged("ActionDescription");
            }
        }

        public string ActionId2
        {
            get => _actionId2;
            set
            {
                _actionId2 = value;
                NotifyPropertyChanged("ActionId2");
            }
        }

        public string ActionValue2
        {
            get => _actionValue2;
            set
            {
                _actionValue2 = value;
                NotifyPropertyChanged("ActionValue2");
            }
        }

        public string ActionDescription2
        {
            get => _actionDescription2;
            set
            {
                _actionDescription2 = value;
                NotifyPropertyChanged("ActionDescription2");
            }
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set
            {
                _startDateTime = value;
                NotifyPropertyChanged("StartDateTime");
            }
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set
            {
                _endDateTime = value;
                NotifyPropertyChanged("EndDateTime");
            }
        }

        public int Banner
        {
            get => _banner;
            set
            {
                _banner = value;
                NotifyPropertyChanged("Banner");
            }
        }

        public int Rank
        {
            get => _rank;
            set
            {
                _rank = value;
                NotifyPropertyChanged("Rank");
            }
        }

        public DateTime CreateDateTime
        {
            get => _createDateTime;
            set
            {
                _createDateTime = value;
                NotifyPropertyChanged("CreateDateTime");
            }
        }

        public DateTime UpdateDateTime
        {
            get => _updateDateTime;
            set
            {
                _updateDateTime = value;
                NotifyPropertyChanged("UpdateDateTime");
            }
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                NotifyPropertyChanged("Enabled");
            }
        }

        public bool IsBannerBusy
        {
            get => _isBannerBusy;
            set
            {
                _isBannerBusy = value;
                NotifyPropertyChanged("IsBannerBusy");
            }
        }

        public string TileId
        {
            get => _tileId;
            set
            {
                _tileId = value;
                NotifyPropertyChanged("TileId");
            }
        }

        public string TileDescription
        {
            get => _tileDescription;
            set
            {
                _tileDescription = value;
                NotifyPropertyChanged("TileDescription");
            }
        }

        /// <summary>
        /// This holds serialized coupon JSON. GetCoupon deserializes it afresh on each call, so
        /// nothing cached needs refreshing after a set.
        /// </summary>
        public string CouponObject
        {
            get => _couponObject;
            set
            {
                _couponObject = value;
                NotifyPropertyChanged("CouponObject");
            }
        }

        /// <summary>
        /// A regulator is created for each banner instance, and PromoBannerClicked keys it by its
        /// own method name.
        /// </summary>
        readonly protected ClickRegulator ClickRegulator = new ClickRegulator();

        public PromoBanner()
        {
            // The command parameter is typed PromoBanner. Routing reads this instance's own
            // properties, and the parameter only feeds log text and one analytics label.
            PromoBannerClick = new Command<PromoBanner>(async (item) => await PromoBannerClicked(item));
        }

        /// <summary>
        /// Returns a new EECoupon on every call. JSON that fails to deserialize is logged and
        /// yields null, so callers check for null.
        /// </summary>
        public EECoupon GetCoupon()
        {
            try
            {
                return JsonConvert.DeserializeObject<EECoupon>(CouponObject);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                return null;
            }
        }

        async Task PromoBannerClicked(PromoBanner obj)
        {
            // When SetClicked returns true, the tap is dropped at once. This return comes before
            // the try, so ClickDone is not called for it.
            if (ClickRegulator.SetClicked(nameof(PromoBannerClicked)))
                return;
            // A fresh RewardsHelper for each tap serves as the sender of the weekly-ad message and
            // as the runner of the fallback action.
            var rewardsHelper = new RewardsHelper();
            switch (PromoType)
            {
                // Sending the mystery-bonus message does not end the method, so the
                // ActionDescription dispatch below still runs for a MysteryBonus banner.
                case PromoTypes.MysteryBonus:
                    MessagingCenter.Send(this, "View_MysteryBonus_Main");
                    break;
            }
            try
            {
                if (!hasClicked)
                {
                    // Every comparison is case-insensitive and null-checked, so a null or
                    // unmatched ActionDescription falls through to the final else.
                    if (ActionDescription != null && (ActionDescription.Equals("DealOfTheWeek", StringComparison.OrdinalIgnoreCase) || ActionDescription.Equals("DealsOfTheWeek", StringComparison.OrdinalIgnoreCase)))
                        {
                            // The weekly-ad message goes out only when
                            // ApplicationSettings.WD_Address is non-null. The analytics event
                            // below is sent either way, with Rank as its label.
                            if (ApplicationSettings.WD_Address != null)
                                MessagingCenter.Send(rewardsHelper, "View_WeeklyAds", WeeklyAdFrom.DOTW.ToString());
                            try
                            {
                                FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_DOTW_WeeklyAd.ToString(), ActionDescription, Rank.ToString());
                            }
                            catch (Exception ex)
                            {
                                ErrorHelper.LoggingError(ex, "An error occured", "Failed to show Mystery Bonus.", "PromoBanner: " + obj?.ActionValue, nameof(PromoBannerClicked), true);
                            }
                        }
                        else if (ActionDescription != null && ActionDescription.Equals("ActivateOffer", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // Activation is skipped while a previous activation on this banner
                                // is still being awaited.
                                if (!_isBannerAPIBusy)
                                {
                                    IsBannerBusy = true;
                                    _isBannerAPIBusy = true;
                                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_dotw.ToString(), obj.ActionDescription, string.Empty);
                                    // Activation happens only when the app's MainPage is a
                                    // MainPage instance. Otherwise this branch only sends the
                                    // analytics event.
                                    if (Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage mainPage)
                                    {
                                        await mainPage.ActivatePromo(this);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorHelper.LoggingError(ex, SELLEZO.Localization.TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in adding item to Wallet.", "PromoBanner: " + obj?.ActionValue, nameof(PromoBannerClicked), true);
                            }
                            finally
                            {
                                // Both flags are cleared in finally, so an activation that throws
                                // doesn't leave the banner marked busy.
                                _isBannerAPIBusy = false;
                                IsBannerBusy = false;
                            }
                        }
                        else if (ActionDescription != null && (ActionDescription.Equals("CouponOfTheWeek", StringComparison.OrdinalIgnoreCase) || ActionDescription.Equals("CouponsOfTheWeek", StringComparison.OrdinalIgnoreCase) || ActionDescription.Equals("ActivateCoupon", StringComparison.OrdinalIgnoreCase)))
                        {
                            // This branch takes the same activation path as ActivateOffer, but it
                            // sends no analytics event.
                            try
                            {
                                if (!_isBannerAPIBusy)
                                {
                                    _isBannerAPIBusy = true;
                                    IsBannerBusy = true;
                                    if (Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage mainPage)
                                        await mainPage.ActivatePromo(this);
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorHelper.LoggingError(ex, SELLEZO.Localization.TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in adding item to Wallet.", "PromoBanner: " + obj?.ActionValue, nameof(PromoBannerClicked), true);
                            }
                            finally
                            {
                                _isBannerAPIBusy = false;
                                IsBannerBusy = false;
                            }
                        }
                        else
                        {
                            // Any other ActionDescription, including null, is delegated to
                            // ExecutePromoAction with "PromoBanner" as the source label.
                            await rewardsHelper.ExecutePromoAction(this, "PromoBanner");
                        }

                    // This is set only after the chosen branch finishes, including any awaited
                    // activation.
                    hasClicked = true;
                }
                // The one-second wait delays the finally, and therefore ClickDone, until a second
                // after the action ends. hasClicked is reset on a thread-pool task just before
                // that.
                await Task.Delay(1000);
                await Task.Run(() => { hasClicked = false; });
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try blocks, such as those thrown by
                // ExecutePromoAction, are logged here.
                ErrorHelper.LoggingError(ex, SELLEZO.Localization.TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in promobanner.", "PromoBanner: " + obj?.ActionValue);
            }
            finally
            {
                // This releases the regulator entry taken by SetClicked, and it runs only after
                // the one-second delay.
                ClickRegulator.ClickDone(nameof(PromoBannerClicked));
            }
        }

        public override string ToString()
        {
            return $"Id: {Id} , ActionId : {ActionId} , ActionValue : {ActionValue}";
        }
    }
}
