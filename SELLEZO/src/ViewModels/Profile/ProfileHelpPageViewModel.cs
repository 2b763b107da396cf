/*
 * Backs a help popup by turning an entry value and tap actions into FAQ lists and visibility
 * flags. The constructor picks English or Spanish texts by the current culture, then builds either
 * the rewards link list (when opened from "Rewards") or the main help tiles and help FAQs, and
 * wires the commands. ExecuteHelpActionCommand receives the Action strings stored on those tiles
 * and links, rebuilds the matching FAQ collection, sets the header and raises a Show flag.
 * ExecuteBackCommand lowers those flags one layer per call in a fixed order and closes popups once
 * no layer remains. Most texts come from TranslateExtension lookups keyed by property name, with
 * banner spliced between fragments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Messaging;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Profile;
using SELLEZO.Views.Help;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Profile
{
	public class ProfileHelpPageViewModel : BaseViewModel
	{
		/// <summary>
		/// Public field with no change notification. Within this class it is only read, by
		/// ExecuteBackCommand: when true, the last back step leaves the help view open instead of
		/// closing all popups.
		/// </summary>
		public bool IsHelpDialerTapped;
		/// <summary>
		/// Set once by the constructor from two translated fragments with banner between them.
		/// </summary>
		private string _earnPointsLabel;
		private string _headerLabel;
		/// <summary>
		/// This field and the next three are public. Writing to one of them directly skips
		/// NotifyPropertyChanged, so bound views only see changes made through the matching
		/// property.
		/// </summary>
		public ObservableCollection<Question> _helpFAQs;
		public ObservableCollection<HelpTiles> _helpTiles;
		public ObservableCollection<Question> _digitalCouponsFAQs;
		public ObservableCollection<FAQLinks> _rewardsFAQs;
		private ObservableCollection<RewardsFAQs> _earningRewardsFAQs;
		private ObservableCollection<RewardsFAQs> _usingRewardsFAQs;
		private ObservableCollection<RewardsFAQs> _gettingToKnowFAQs;
		/// <summary>
		/// Visibility flags. ShowHelpView gates every back step. The others each mark one layer
		/// that ExecuteHelpActionCommand or the constructor opened and that ExecuteBackCommand
		/// closes.
		/// </summary>
		private bool _showhelpview;
		private bool _showrewards;
		private bool _showDigitalCoupons;
		private bool _showEarningRewardsFAQs;
		private bool _showUsingRewardsFAQs;
		private bool _showGettingToKnowFAQs;
		private bool _showDigitalCouponsTutorial;
		private bool showListTutorial;
		private bool _showRewardsTutorial;
		private bool _showBackButton;

		/// <summary>
		/// Read on every access, so each concatenation with banner uses the current
		/// ElveMex.BannerName.
		/// </summary>
		public string banner
		{
			get { return ElveMex.BannerName; }
		}

		/// <summary>
		/// Constant image file name, the same on every read.
		/// </summary>
		public string RightTap
		{
			get => "chevright.png";
		}

		/// <summary>
		/// The setter always raises a change notification, even when the value is unchanged.
		/// </summary>
		public string EarnPointsLabel
		{
			get
			{
				return _earnPointsLabel;
			}

			set
			{
				_earnPointsLabel = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Set by ExecuteHelpActionCommand for the WeeklyAd, Rewards and three FAQ actions. The
		/// List and tutorial actions leave the previous header in place.
		/// </summary>
		public string HeaderLabel
		{
			get
			{
				return _headerLabel;
			}

			set
			{
				SetProperty(ref _headerLabel, value, nameof(HeaderLabel));
			}
		}

		/// <summary>
		/// Filled only by InitScreen, so it stays null when the view model is opened from
		/// "Rewards".
		/// </summary>
		public ObservableCollection<Question> HelpFAQs
		{
			get
			{
				return _helpFAQs;
			}

			set
			{
				_helpFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Filled only by InitScreen. Each tile's Action value is the key ExecuteHelpActionCommand
		/// switches on.
		/// </summary>
		public ObservableCollection<HelpTiles> HelpTiles
		{
			get
			{
				return _helpTiles;
			}

			set
			{
				_helpTiles = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Replaced with a new collection each time the WeeklyAd action runs DigitalCouponsScreen.
		/// </summary>
		public ObservableCollection<Question> DigitalCouponsFAQs
		{
			get
			{
				return _digitalCouponsFAQs;
			}

			set
			{
				_digitalCouponsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Filled only by RewardsScreen, which the constructor calls when itemFrom is "Rewards".
		/// </summary>
		public ObservableCollection<FAQLinks> RewardsFAQs
		{
			get
			{
				return _rewardsFAQs;
			}

			set
			{
				_rewardsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Rebuilt by EarningRewardsScreen on each EarningFAQs action before ShowEarningRewardsFAQs
		/// is raised.
		/// </summary>
		public ObservableCollection<RewardsFAQs> EarningRewardsFAQs
		{
			get
			{
				return _earningRewardsFAQs;
			}

			set
			{
				_earningRewardsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Rebuilt by UsingRewardsScreen on each UsingFAQs action.
		/// </summary>
		public ObservableCollection<RewardsFAQs> UsingRewardsFAQs
		{
			get
			{
				return _usingRewardsFAQs;
			}

			set
			{
				_usingRewardsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Rebuilt by GettingToKnowScreen on each GettingToKnowFAQs action.
		/// </summary>
		public ObservableCollection<RewardsFAQs> GettingToKnowFAQs
		{
			get
			{
				return _gettingToKnowFAQs;
			}

			set
			{
				_gettingToKnowFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Set true by the constructor whichever branch it takes. Only the final step of
		/// ExecuteBackCommand clears it, and while it is false back presses do nothing.
		/// </summary>
		public bool ShowHelpView
		{
			get
			{
				return _showhelpview;
			}

			set
			{
				_showhelpview = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Raised only by the constructor when itemFrom is "Rewards". Clearing it in
		/// ExecuteBackCommand also pops one popup.
		/// </summary>
		public bool ShowRewards
		{
			get
			{
				return _showrewards;
			}

			set
			{
				_showrewards = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Raised by the WeeklyAd action after the coupon FAQs are rebuilt, and cleared by a back
		/// press once no higher layer is open.
		/// </summary>
		public bool ShowDigitalCoupons
		{
			get
			{
				return _showDigitalCoupons;
			}

			set
			{
				_showDigitalCoupons = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Checked by ExecuteBackCommand after the tutorials and the getting-to-know list.
		/// </summary>
		public bool ShowEarningRewardsFAQs
		{
			get
			{
				return _showEarningRewardsFAQs;
			}

			set
			{
				_showEarningRewardsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The last FAQ sublist ExecuteBackCommand checks before the rewards and coupon layers.
		/// </summary>
		public bool ShowUsingRewardsFAQs
		{
			get
			{
				return _showUsingRewardsFAQs;
			}

			set
			{
				_showUsingRewardsFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Cleared by back before the earning and using lists, so if several are raised at once
		/// this one closes first.
		/// </summary>
		public bool ShowGettingToKnowFAQs
		{
			get
			{
				return _showGettingToKnowFAQs;
			}

			set
			{
				_showGettingToKnowFAQs = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Cleared either by back or by the close command with "StartSaving", which also clears
		/// ShowRewardsTutorial.
		/// </summary>
		public bool ShowDigitalCouponsTutorial
		{
			get
			{
				return _showDigitalCouponsTutorial;
			}

			set
			{
				_showDigitalCouponsTutorial = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Uses SetProperty like HeaderLabel. It is cleared by back or by the close command with
		/// "GotIt".
		/// </summary>
		public bool ShowListTutorial
		{
			get
			{
				return showListTutorial;
			}

			set
			{
				SetProperty(ref showListTutorial, value, nameof(ShowListTutorial));
			}
		}

		/// <summary>
		/// Raised by the RewardsTutorial action; the close command clears it together with the
		/// coupon tutorial.
		/// </summary>
		public bool ShowRewardsTutorial
		{
			get
			{
				return _showRewardsTutorial;
			}

			set
			{
				_showRewardsTutorial = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Set true by the constructor and after every help action. Nothing in this class sets it
		/// false.
		/// </summary>
		public bool ShowBackButton
		{
			get
			{
				return _showBackButton;
			}

			set
			{
				_showBackButton = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Unlike the translated properties below, these private texts are assembled once in the
		/// constructor from literals chosen by culture, with banner built in.
		/// </summary>
		private string HelpViewGettingToKnowFAQsAnswer1;
		private string HelpViewGettingToKnowFAQsAnswer3;
		/// <summary>
		/// Each translated property calls TranslateExtension.ProvideValue on every read, with its
		/// own name as the resource key. Renaming a property changes the key it looks up, so the
		/// resource must be renamed with it.
		/// </summary>
		public string HelpTilesViewRewardsTitle
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewRewardsTitle)); }
		}

		/// <summary>
		/// Before and After fragments are joined around banner in InitScreen's first tile
		/// description.
		/// </summary>
		public string HelpTilesViewRewardsBefore
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewRewardsBefore)); }
		}

		public string HelpTilesViewRewardsAfter
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewRewardsAfter)); }
		}

		public string HelpTilesViewWeeklyAdTitle
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewWeeklyAdTitle)); }
		}

		public string HelpTilesViewWeeklyAd
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewWeeklyAd)); }
		}

		public string HelpTilesViewShoppingListTitle
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewShoppingListTitle)); }
		}

		public string HelpTilesViewShoppingListBefore
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewShoppingListBefore)); }
		}

		public string HelpTilesViewShoppingListAfter
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpTilesViewShoppingListAfter)); }
		}

		/// <summary>
		/// Question fragments 51 and 52 are joined around banner to form the fourth help question.
		/// </summary>
		public string HelpViewHelpFAQsQuestion1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion1Text)); }
		}

		public string HelpViewHelpFAQsQuestion2Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion2Text)); }
		}

		public string HelpViewHelpFAQsQuestion3Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion3Text)); }
		}

		public string HelpViewHelpFAQsQuestion4Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion4Text)); }
		}

		public string HelpViewHelpFAQsQuestion51Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion51Text)); }
		}

		public string HelpViewHelpFAQsQuestion52Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsQuestion52Text)); }
		}

		/// <summary>
		/// The four Answer1 fragments take banner between each neighbouring pair, so banner appears
		/// three times in the first help answer.
		/// </summary>
		public string HelpViewHelpFAQsAnswer1Split1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer1Split1Text)); }
		}

		public string HelpViewHelpFAQsAnswer1Split2Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer1Split2Text)); }
		}

		public string HelpViewHelpFAQsAnswer1Split3Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer1Split3Text)); }
		}

		public string HelpViewHelpFAQsAnswer1Split4Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer1Split4Text)); }
		}

		public string HelpViewHelpFAQsAnswer2Split1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer2Split1Text)); }
		}

		public string HelpViewHelpFAQsAnswer2Split2Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer2Split2Text)); }
		}

		public string HelpViewHelpFAQsAnswer3Split1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer3Split1Text)); }
		}

		public string HelpViewHelpFAQsAnswer5Split1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer5Split1Text)); }
		}

		public string HelpViewHelpFAQsAnswer5Split2Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer5Split2Text)); }
		}

		public string HelpViewHelpFAQsAnswer4Split1Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer4Split1Text)); }
		}

		public string HelpViewHelpFAQsAnswer4Split2Text
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHelpFAQsAnswer4Split2Text)); }
		}

		/// <summary>
		/// Question4 and Question41 are joined around banner. Each coupon answer puts banner
		/// between its splits.
		/// </summary>
		public string HelpViewDigitalCouponsFAQsQuestion1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsQuestion1)); }
		}

		public string HelpViewDigitalCouponsFAQsQuestion2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsQuestion2)); }
		}

		public string HelpViewDigitalCouponsFAQsQuestion3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsQuestion3)); }
		}

		public string HelpViewDigitalCouponsFAQsQuestion4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsQuestion4)); }
		}

		public string HelpViewDigitalCouponsFAQsQuestion41
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsQuestion41)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer1Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer1Split1)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer1Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer1Split2)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer2Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer2Split1)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer2Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer2Split2)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer3Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer3Split1)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer3Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer3Split2)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer3Split3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer3Split3)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer4Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer4Split1)); }
		}

		public string HelpViewDigitalCouponsFAQsAnswer4Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewDigitalCouponsFAQsAnswer4Split2)); }
		}

		/// <summary>
		/// Question pairs such as 11 and 12 surround banner in GettingToKnowScreen.
		/// </summary>
		public string HelpViewGettingToKnowFAQsQuestion11
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion11)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion12
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion12)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion21
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion21)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion22
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion22)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion31
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion31)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion32
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion32)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion4)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion5
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion5)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion6
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion6)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion71
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion71)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion72
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion72)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion8
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion8)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion9
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion9)); }
		}

		public string HelpViewGettingToKnowFAQsQuestion10
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsQuestion10)); }
		}

		/// <summary>
		/// The four Answer2 splits take banner between each pair in the second getting-to-know
		/// entry.
		/// </summary>
		public string HelpViewGettingToKnowFAQsAnswer2Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer2Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer2Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer2Split2)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer2Split3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer2Split3)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer2Split4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer2Split4)); }
		}

		/// <summary>
		/// Shown after the rewards URL link in the third getting-to-know entry.
		/// </summary>
		public string HelpViewGettingToKnowFAQsAfterLinkText
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAfterLinkText)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer4Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer4Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer5Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer5Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer6Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer6Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer6Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer6Split2)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer6Split3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer6Split3)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer6Split4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer6Split4)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer7Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer7Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer7Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer7Split2)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer8Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer8Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer9Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer9Split1)); }
		}

		public string HelpViewGettingToKnowFAQsAnswer10Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewGettingToKnowFAQsAnswer10Split1)); }
		}

		/// <summary>
		/// Earning-rewards question pairs surround banner.
		/// </summary>
		public string HelpViewEarningRewardsFAQsQuestion11
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion11)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion12
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion12)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion21
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion21)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion22
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion22)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion31
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion31)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion32
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion32)); }
		}

		public string HelpViewEarningRewardsFAQsQuestion4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion4)); }
		}

		public string HelpViewEarningRewardsFAQsAnswer2Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsAnswer2Split1)); }
		}

		public string HelpViewEarningRewardsFAQsAnswer2Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsAnswer2Split2)); }
		}

		/// <summary>
		/// Not read by EarningRewardsScreen directly. The constructor places it either before the
		/// link (English) or after it (Spanish).
		/// </summary>
		public string HelpViewEarningRewardsFAQsAnswer3Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsAnswer3Split1)); }
		}

		public string HelpViewEarningRewardsFAQsAnswer4Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsAnswer4Split1)); }
		}

		/// <summary>
		/// Using-rewards question pairs 11 and 12 surround banner in UsingRewardsScreen.
		/// </summary>
		public string HelpViewUsingRewardsFAQsQuestion11
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion11)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion12
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion12)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion2)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion3)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion4
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion4)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion5
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion5)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion6
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion6)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion7
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion7)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion8
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion8)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion9
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion9)); }
		}

		public string HelpViewUsingRewardsFAQsQuestion10
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestion10)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo111
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo111)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo112
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo112)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo12
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo12)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo13
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo13)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo14
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo14)); }
		}

		public string HelpViewUsingRewardsFAQsQuestionNo15
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsQuestionNo15)); }
		}

		/// <summary>
		/// Each answer pair here takes banner between its first and second split.
		/// </summary>
		public string HelpViewUsingRewardsFAQsAnswer1Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer1Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer1Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer1Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer2Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer2Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer2Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer2Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer3Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer3Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer3Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer3Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer4Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer4Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer4Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer4Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer5Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer5Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer5Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer5Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer6Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer6Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer6Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer6Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer7Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer7Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer7Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer7Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer8Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer8Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer9Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer9Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer10Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer10Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer10Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer10Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer11Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer11Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer12Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer12Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer13Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer13Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer14Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer14Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer14Split2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer14Split2)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer14Split3
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer14Split3)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer15Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer15Split1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer15AfterLinkText1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer15AfterLinkText1)); }
		}

		public string HelpViewUsingRewardsFAQsAnswer15AfterLinkText2
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewUsingRewardsFAQsAnswer15AfterLinkText2)); }
		}

		public string HelpViewRewardsFAQsQuestion11
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion11)); }
		}

		public string HelpViewRewardsFAQsQuestion12
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion12)); }
		}

		public string HelpViewRewardsFAQsQuestion21
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion21)); }
		}

		public string HelpViewRewardsFAQsQuestion22
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion22)); }
		}

		public string HelpViewRewardsFAQsQuestion31
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion31)); }
		}

		public string HelpViewRewardsFAQsQuestion32
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewRewardsFAQsQuestion32)); }
		}

		/// <summary>
		/// Used by the constructor as the English link text for the third earning-rewards entry.
		/// </summary>
		public string HelpViewHereText
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewHereText)); }
		}

		/// <summary>
		/// Joined as Split1 + banner + Split2 into EarnPointsLabel.
		/// </summary>
		public string EarnPointsLabelTextSplit1
		{
			get { return TranslateExtension.ProvideValue(nameof(EarnPointsLabelTextSplit1)); }
		}

		public string EarnPointsLabelTextSplit2
		{
			get { return TranslateExtension.ProvideValue(nameof(EarnPointsLabelTextSplit2)); }
		}

		/// <summary>
		/// Culture-dependent pieces of the first and third earning-rewards entries, set only in the
		/// constructor.
		/// </summary>
		private string HelpViewEarningRewardsFAQsAnswer1;
		private string HelpViewEarningRewardsFAQsAnswer3;
		private string HelpViewEarningRewardsFAQsAnswer3LinkText;
		private string HelpViewEarningRewardsFAQsAnswer3AfterLink;

		/// <summary>
		/// Used for the fifth earning-rewards entry, the only one marked Attributed.
		/// </summary>
		public string HelpViewEarningRewardsFAQsQuestion5
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsQuestion5)); }
		}

		public string HelpViewEarningRewardsFAQsAnswer5Split1
		{
			get { return TranslateExtension.ProvideValue(nameof(HelpViewEarningRewardsFAQsAnswer5Split1)); }
		}

		/// <summary>
		/// Titles of the three rewards links and, on the matching FAQ action, the header text. The
		/// constructor sets them per culture with banner included.
		/// </summary>
		private string HelpViewRewardsFAQsQuestion1;
		private string HelpViewRewardsFAQsQuestion2;
		private string HelpViewRewardsFAQsQuestion3;

		/// <summary>
		/// Copied from JALVIRIO.ShortEmail when the view model is created.
		/// </summary>
		private string ShortEmail = HTTPStrings.JALVIRIO.ShortEmail;

		/// <summary>
		/// Assigned at the end of the constructor's try block. If an earlier step throws, the catch
		/// logs the error and these commands stay null.
		/// </summary>
		public ICommand HelpActionCommand { get; private set; }
		public ICommand RewardsFAQsLinkCommand { get; private set; }
		/// <summary>
		/// Unlike the other commands, this one has a public setter.
		/// </summary>
		public ICommand CloseTutorialModal { get; set; }
		public ICommand CallNowCommand { get; private set; }
		public ICommand BackCommand { get; private set; }

		/// <summary>
		/// itemFrom is compared exactly with "Rewards". Any other value, including null, builds the
		/// main help screen instead.
		/// </summary>
		public ProfileHelpPageViewModel(string itemFrom)
		{
			try
			{
				// CultureInfo.EnglishName reads like "Spanish (Mexico)" for Spanish cultures, so
				// any Spanish variant takes this branch and every other culture gets the English
				// texts.
				var currentCultureInfo = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
				if (currentCultureInfo.EnglishName.Contains("Spanish"))
				{
					// Spanish texts are literals built with banner rather than resource lookups.
					// This one puts banner in three places.
					HelpViewGettingToKnowFAQsAnswer1 = "Recompensas de " + banner + " (" + banner +
					                                   " Rewards) es un programa de lealtad que le permite ganar puntos en compras calificadas. Esos puntos se pueden utilizar para ahorrar en la compra de comestibles en cualquier tienda " +banner +".";
					// This text ends with an open parenthesis. GettingToKnowScreen shows
					// JALVIRIO.RewardsURL as link text right after it, followed by
					// HelpViewGettingToKnowFAQsAfterLinkText.
					HelpViewGettingToKnowFAQsAnswer3 = "Para convertirse en un cliente completamente inscrito, elegible para usar puntos para ahorros, usted debe completar su inscripción a través de la aplicación móvil de " +banner +", a través de nuestro sitio web (" ;
					// The Spanish earning answer inserts banner four times.
					HelpViewEarningRewardsFAQsAnswer1 = "Los puntos de recompensas de " + banner + " se ganan con compras calificadas en las tiendas " + banner +". Utilice su número de teléfono o el código de barras de recompensas en la aplicación móvil de " +banner +" al momento de pagar. Para acumular aún más puntos, busque artículos etiquetados \"Deal of the Week\" [Oferta de la semana], pulse para activar recompensas Boosters personalizadas y canjee cupones de Mystery Bonus en la aplicación. La compra de tarjetas de regalo selectas le permitirán acumular al menos 3 veces los puntos cada día.";
					// In Spanish the link comes first: Answer3 is a single space, the link text is
					// "Aquí", and the translated Split1 follows the link. In English, below,
					// Answer3 is Split1, the link text is HelpViewHereText and "." follows. The
					// entry reads as answer, link, after-link in both cases.
					HelpViewEarningRewardsFAQsAnswer3LinkText = "Aquí";
					HelpViewEarningRewardsFAQsAnswer3 = " ";
					HelpViewEarningRewardsFAQsAnswer3AfterLink = this.HelpViewEarningRewardsFAQsAnswer3Split1;
					// These three titles feed RewardsScreen and become the header when their FAQ
					// action runs.
					HelpViewRewardsFAQsQuestion1 = "Familiarícense con el programa de recompensas de " + banner;
					HelpViewRewardsFAQsQuestion2 = "Acumulación de puntos de recompensas de " + banner;
					HelpViewRewardsFAQsQuestion3 = "Uso de los puntos de recompensas de " + banner;
				}
				else
				{
					// English counterparts of the Spanish texts above, again with banner spliced
					// in.
					HelpViewGettingToKnowFAQsAnswer1 = banner + " rewards is a loyalty program that lets you earn points on qualifying purchases.Those points can then be used for savings on groceries in any " + banner + " store.";
					HelpViewGettingToKnowFAQsAnswer3 = "To become a fully registered customer, eligible to use points for savings, you must finish registration via the " + banner + " mobile app, through our website (" ;
					HelpViewEarningRewardsFAQsAnswer1 = banner + "  rewards points are earned on qualifying purchases in " + banner + " stores. Use your phone number or rewards barcode in the " + banner + "  mobile app at checkout. To earn even more points, look for items tagged \"Deal of the Week\", tap to activate personalized rewards Boosters and redeem Mystery Bonus coupons in the app. Purchasing select gift cards will earn you at least 3X points every day.";
					HelpViewEarningRewardsFAQsAnswer3 = this.HelpViewEarningRewardsFAQsAnswer3Split1;
					HelpViewEarningRewardsFAQsAnswer3LinkText = this.HelpViewHereText;
					HelpViewEarningRewardsFAQsAnswer3AfterLink = ".";
					HelpViewRewardsFAQsQuestion1 = "Getting to know " + banner + " rewards";
					HelpViewRewardsFAQsQuestion2 = "Earning " + banner + " rewards points";
					HelpViewRewardsFAQsQuestion3 = "Using " + banner + " rewards points";
				}

				// With banner "B", the label is the Split1 text, then "B", then the Split2 text,
				// all joined with no added spaces.
				EarnPointsLabel = EarnPointsLabelTextSplit1 + banner + EarnPointsLabelTextSplit2;

				// The rewards branch builds only the link list. HelpTiles and HelpFAQs stay null
				// because InitScreen is never called.
				if (itemFrom == "Rewards")
				{
					// ShowRewards is raised before RewardsScreen fills the list, so the list is
					// briefly null while the rewards layer is already visible.
					ShowRewards = true;
					RewardsScreen();
				}
				else
				{
					InitScreen();
				}

				// Set in both branches, so back navigation works whichever screen was built.
				ShowHelpView = true;
				ShowBackButton = true;
				HelpActionCommand = new Command<string>(ExecuteHelpActionCommand);
				// The bound parameter is passed as the URL to open.
				RewardsFAQsLinkCommand = new Command<string>(async link => await ExecuteRewardsFAQsLinkCommand(link));
				// The parameter chooses which tutorial flags ExcecuteCloseTutorialCommand clears.
				CloseTutorialModal = new Command<string>(x => ExcecuteCloseTutorialCommand(x));
				CallNowCommand = new Command(ExecuteCallNowCommand);
				BackCommand = new Command(ExecuteBackCommand);
			}
			catch (Exception ex)
			{
				// Only logs. The object keeps whatever state was set before the failure.
				ErrorHelper.LoggingError(ex);
			}
		}

		/// <summary>
		/// The action strings come from the tile and link Action values plus the tutorial actions.
		/// A null or unknown action matches no case, and ShowBackButton is still set true.
		/// </summary>
		public void ExecuteHelpActionCommand(string action)
		{
			try
			{
				switch (action)
				{
					case "WeeklyAd":
						// The header and the collection are set before the flag, so the section is
						// filled when it becomes visible.
						HeaderLabel = TranslateExtension.ProvideValue(nameof(HelpTilesViewWeeklyAdTitle));
						DigitalCouponsScreen();
						ShowDigitalCoupons = true;
						break;
					case "List":
						// Raises only the flag and builds no content.
						ShowListTutorial = true;
						break;
					case "Rewards":
						HeaderLabel = TranslateExtension.ProvideValue(nameof(HelpTilesViewRewardsTitle));
                        // Pushes a RewardsView popup with "Rewards" without awaiting it, and sets
                        // no Show flag in this view model.
                        PopupNavigation.Instance.PushAsync(new RewardsView("Rewards"));
						break;
					case "SavingsTutorial":
						ShowDigitalCouponsTutorial = true;
						break;
					case "RewardsTutorial":
						ShowRewardsTutorial = true;
						break;
					case "GettingToKnowFAQs":
						// Uses the culture-specific title field rather than a resource lookup, so
						// the header matches the link that was tapped.
						HeaderLabel = HelpViewRewardsFAQsQuestion1;
						GettingToKnowScreen();
						ShowGettingToKnowFAQs = true;
						break;
					case "EarningFAQs":
						HeaderLabel = HelpViewRewardsFAQsQuestion2;
						EarningRewardsScreen();
						ShowEarningRewardsFAQs = true;
						break;
					case "UsingFAQs":
						HeaderLabel = HelpViewRewardsFAQsQuestion3;
						UsingRewardsScreen();
						ShowUsingRewardsFAQs = true;
						break;
				}

				// Runs after every case, including the ones that set no header.
				ShowBackButton = true;
			}
			catch (Exception e)
			{
				ErrorHelper.LoggingError(e);
			}
		}

		/// <summary>
		/// Opens the given URL through Xamarin.Essentials, for example a FAQ entry's Link value.
		/// </summary>
		public async Task ExecuteRewardsFAQsLinkCommand(string link)
		{
			await Browser.OpenAsync(link);
		}

		/// <summary>
		/// Builds the three main tiles and four help FAQs. The Action strings on the tiles must
		/// match the cases in ExecuteHelpActionCommand, or tapping a tile does nothing but set
		/// ShowBackButton.
		/// </summary>
		public void InitScreen()
		{
			HelpTiles = new ObservableCollection<HelpTiles>(new List<HelpTiles>()
			{
				new HelpTiles()
				{
					// Reads the translated title and splices banner into the description.
					Title = HelpTilesViewRewardsTitle,
					Description = HelpTilesViewRewardsBefore + banner + HelpTilesViewRewardsAfter,
					Image = "rewardsIllustration.png",
					Action = "Rewards"
				},
				new HelpTiles()
				{
					Title = HelpTilesViewWeeklyAdTitle,
					Description = HelpTilesViewWeeklyAd,
					Image = "savingsIllustration.png",
					Action = "WeeklyAd"
				},
				new HelpTiles()
				{
					Title = HelpTilesViewShoppingListTitle,
					Description = HelpTilesViewShoppingListBefore + banner + HelpTilesViewShoppingListAfter,
					Image = "shoppingListIllustration.png",
					Action = "List"
				},
			});

			// Entries are added in display order and wrapped in a new ObservableCollection at the
			// end.
			var q = new List<Question>();

			// Joins four fragments with banner three times.
			q.Add(new Question()
			{
				QuestionText = HelpViewHelpFAQsQuestion1Text,
				Answer = HelpViewHelpFAQsAnswer1Split1Text + banner + HelpViewHelpFAQsAnswer1Split2Text + banner + HelpViewHelpFAQsAnswer1Split3Text + banner + HelpViewHelpFAQsAnswer1Split4Text
			});
			q.Add(new Question()
			{
				QuestionText = HelpViewHelpFAQsQuestion2Text,
				Answer = HelpViewHelpFAQsAnswer2Split1Text + banner + HelpViewHelpFAQsAnswer2Split2Text
			});
			q.Add(new Question()
			{
				QuestionText = HelpViewHelpFAQsQuestion3Text,
				Answer = HelpViewHelpFAQsAnswer3Split1Text
			});
			// The fourth entry uses the question and answer 5 fragments, each joined around
			// banner.
			q.Add(new Question()
			{
				QuestionText = HelpViewHelpFAQsQuestion51Text + banner + HelpViewHelpFAQsQuestion52Text,
				Answer = HelpViewHelpFAQsAnswer5Split1Text + banner + HelpViewHelpFAQsAnswer5Split2Text
			});

			// The whole collection is replaced, which raises a single property-change
			// notification.
			HelpFAQs = new ObservableCollection<Question>(q);
		}

		/// <summary>
		/// Builds three links. Their titles come from the culture-chosen fields, and their Action
		/// keys map to the three FAQ cases of ExecuteHelpActionCommand.
		/// </summary>
		public void RewardsScreen()
		{
			RewardsFAQs = new ObservableCollection<FAQLinks>(new List<FAQLinks>()
			{
				new FAQLinks()
				{
					Title = HelpViewRewardsFAQsQuestion1,
					Action = "GettingToKnowFAQs"
				},
				new FAQLinks()
				{
					Title = HelpViewRewardsFAQsQuestion2,
					Action = "EarningFAQs"
				},
				new FAQLinks()
				{
					Title = HelpViewRewardsFAQsQuestion3,
					Action = "UsingFAQs"
				},
			});
		}

		/// <summary>
		/// Replaces GettingToKnowFAQs with a new nine-entry list on each call. The entries mix
		/// constructor-built answers with translated fragments around banner.
		/// </summary>
		public void GettingToKnowScreen()
		{
			var a = new List<RewardsFAQs>();
			// The answer comes from the constructor field, so it follows the culture detected at
			// construction time.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion11 + banner + HelpViewGettingToKnowFAQsQuestion12,
				Answer = HelpViewGettingToKnowFAQsAnswer1
			});
			// Four answer splits with banner three times between them.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion21 + banner + HelpViewGettingToKnowFAQsQuestion22,
				Answer = HelpViewGettingToKnowFAQsAnswer2Split1 + banner + HelpViewGettingToKnowFAQsAnswer2Split2 +
				         banner + HelpViewGettingToKnowFAQsAnswer2Split3 + banner + HelpViewGettingToKnowFAQsAnswer2Split4

			});
			// LinkText and Link are both JALVIRIO.RewardsURL, so the URL itself is shown as the
			// link. Answer ends with " (" from the constructor, so the entry reads answer, URL,
			// then after-link text.
			a.Add(new RewardsFAQs()
			{
				LinkText = HTTPStrings.JALVIRIO.RewardsURL,
				AfterLinkText = HelpViewGettingToKnowFAQsAfterLinkText,
				Link = HTTPStrings.JALVIRIO.RewardsURL,
				QuestionText = HelpViewGettingToKnowFAQsQuestion31 + banner + HelpViewGettingToKnowFAQsQuestion32,
				Answer = HelpViewGettingToKnowFAQsAnswer3,
			});
			// Plain translated question and answer with no banner.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion4,
				Answer = HelpViewGettingToKnowFAQsAnswer4Split1
			});
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion5,
				Answer = HelpViewGettingToKnowFAQsAnswer5Split1
			});
			// Four answer splits joined with banner three times.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion6,
				Answer = HelpViewGettingToKnowFAQsAnswer6Split1 + banner + HelpViewGettingToKnowFAQsAnswer6Split2 +
				         banner + HelpViewGettingToKnowFAQsAnswer6Split3 + banner +
				         HelpViewGettingToKnowFAQsAnswer6Split4
			});
			// Banner appears in both the question and the answer.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion71 + banner + HelpViewGettingToKnowFAQsQuestion72,
				Answer = HelpViewGettingToKnowFAQsAnswer7Split1 + banner + HelpViewGettingToKnowFAQsAnswer7Split2
			});
			// The answer starts with banner and then the translated text.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion9,
				Answer =  banner + HelpViewGettingToKnowFAQsAnswer9Split1
			});
			// The last entry in the list, with no banner.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewGettingToKnowFAQsQuestion10,
				Answer = HelpViewGettingToKnowFAQsAnswer10Split1
			});

			// Assigned only after all entries are added, so bound views get one change
			// notification.
			GettingToKnowFAQs = new ObservableCollection<RewardsFAQs>(a);
		}

		/// <summary>
		/// Replaces UsingRewardsFAQs with six entries on each call; the first also splices banner
		/// into its question.
		/// </summary>
		public void UsingRewardsScreen()
		{
			UsingRewardsFAQs = new ObservableCollection<RewardsFAQs>(new List<RewardsFAQs>()
			{
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion11 + banner + HelpViewUsingRewardsFAQsQuestion12,
					Answer = HelpViewUsingRewardsFAQsAnswer1Split1 + banner + HelpViewUsingRewardsFAQsAnswer1Split2
				},
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion2,
					Answer = HelpViewUsingRewardsFAQsAnswer2Split1 + banner + HelpViewUsingRewardsFAQsAnswer2Split2
				},
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion3,
					Answer = HelpViewUsingRewardsFAQsAnswer3Split1 + banner + HelpViewUsingRewardsFAQsAnswer3Split2
				},
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion4,
					Answer = HelpViewUsingRewardsFAQsAnswer4Split1 + banner + HelpViewUsingRewardsFAQsAnswer4Split2
				},
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion9,
					Answer = HelpViewUsingRewardsFAQsAnswer9Split1
				},
				new RewardsFAQs()
				{
					QuestionText = HelpViewUsingRewardsFAQsQuestion10,
					Answer = HelpViewUsingRewardsFAQsAnswer10Split1 + banner + HelpViewUsingRewardsFAQsAnswer10Split2
				},
			});
		}

		/// <summary>
		/// Builds the five earning-rewards entries. The first and third depend on the constructor's
		/// culture fields.
		/// </summary>
		public void EarningRewardsScreen()
		{
			var a = new List<RewardsFAQs>();
			// The answer is the constructor-built literal.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewEarningRewardsFAQsQuestion11 + banner + HelpViewEarningRewardsFAQsQuestion12,
				Answer = HelpViewEarningRewardsFAQsAnswer1
			});
			// Example: with banner "B", the answer reads Split1, "B", Split2, the ShortEmail
			// value, then ".".
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewEarningRewardsFAQsQuestion21 + banner + HelpViewEarningRewardsFAQsQuestion22,
				Answer = HelpViewEarningRewardsFAQsAnswer2Split1 + banner + HelpViewEarningRewardsFAQsAnswer2Split2 + ShortEmail + "."
			});
			// The link goes to JALVIRIO.RewardsEligibleURL. Its text and the text around it come
			// from culture-dependent fields whose order differs between English and Spanish; see
			// the constructor.
			a.Add(new RewardsFAQs()
			{
				LinkText = HelpViewEarningRewardsFAQsAnswer3LinkText,
				Link = HTTPStrings.JALVIRIO.RewardsEligibleURL,
				AfterLinkText = HelpViewEarningRewardsFAQsAnswer3AfterLink,
				QuestionText = HelpViewEarningRewardsFAQsQuestion31 + banner + HelpViewEarningRewardsFAQsQuestion32,
				Answer = HelpViewEarningRewardsFAQsAnswer3,
			});
			// Translated question and answer with no banner.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewEarningRewardsFAQsQuestion4,
				Answer = HelpViewEarningRewardsFAQsAnswer4Split1
			});
			// Attributed is set only on this entry.
			a.Add(new RewardsFAQs()
			{
				QuestionText = HelpViewEarningRewardsFAQsQuestion5,
				Answer = HelpViewEarningRewardsFAQsAnswer5Split1,
				Attributed = true
			});

			// Replaces any list left from an earlier EarningFAQs action.
			EarningRewardsFAQs = new ObservableCollection<RewardsFAQs>(a);
		}

		/// <summary>
		/// Rebuilds four coupon FAQs each time the WeeklyAd action runs. Each answer puts banner
		/// between its splits.
		/// </summary>
		public void DigitalCouponsScreen()
		{
			var a = new List<Question>();
			// Answer splits 1 and 2 are joined around banner.
			a.Add(new Question()
			{
				QuestionText = HelpViewDigitalCouponsFAQsQuestion1,
				Answer = HelpViewDigitalCouponsFAQsAnswer1Split1 + banner + HelpViewDigitalCouponsFAQsAnswer1Split2
			});
			a.Add(new Question()
			{
				QuestionText = HelpViewDigitalCouponsFAQsQuestion2,
				Answer = HelpViewDigitalCouponsFAQsAnswer2Split1 + banner + HelpViewDigitalCouponsFAQsAnswer2Split2

			});
			// The third answer uses banner twice.
			a.Add(new Question()
			{
				QuestionText = HelpViewDigitalCouponsFAQsQuestion3,
				Answer = HelpViewDigitalCouponsFAQsAnswer3Split1+ banner + HelpViewDigitalCouponsFAQsAnswer3Split2  + banner + HelpViewDigitalCouponsFAQsAnswer3Split3

			});
			// Banner appears in both the question and the answer.
			a.Add(new Question()
			{
				QuestionText = HelpViewDigitalCouponsFAQsQuestion4 + banner + HelpViewDigitalCouponsFAQsQuestion41,
				Answer = HelpViewDigitalCouponsFAQsAnswer4Split1 + banner + HelpViewDigitalCouponsFAQsAnswer4Split2
			});

			// Assigned before the WeeklyAd case raises ShowDigitalCoupons.
			DigitalCouponsFAQs = new ObservableCollection<Question>(a);
		}

		/// <summary>
		/// Closes one layer per call: tutorials, then FAQ sublists, then rewards, then coupons,
		/// then the whole view. Example: opened from "Rewards" with the getting-to-know list shown.
		/// The first press clears ShowGettingToKnowFAQs. The second clears ShowRewards and pops one
		/// popup. The third, if IsHelpDialerTapped is false, clears ShowHelpView and pops every
		/// popup.
		/// </summary>
		public void ExecuteBackCommand()
		{
			try
			{
				// When the help view is already hidden, a back press does nothing.
				if (ShowHelpView)
				{
					// Tutorials are checked first, so a back press closes an open tutorial before
					// the section under it.
					if (ShowDigitalCouponsTutorial)
					{
						ShowDigitalCouponsTutorial = false;
						return;
					}
					if (ShowRewardsTutorial)
					{
						ShowRewardsTutorial = false;
						return;
					}
					if (ShowListTutorial)
					{
						ShowListTutorial = false;
						return;
					}
					// The three FAQ sublists are checked before ShowRewards, so back returns to
					// the link list before leaving the rewards layer.
					if (ShowGettingToKnowFAQs)
					{
						ShowGettingToKnowFAQs = false;
						return;
					}
					if (ShowEarningRewardsFAQs)
					{
						ShowEarningRewardsFAQs = false;
						return;
					}
					if (ShowUsingRewardsFAQs)
					{
						ShowUsingRewardsFAQs = false;
						return;
					}
					// Pops the top popup without awaiting it.
					if (ShowRewards)
					{
						ShowRewards = false;
						PopupNavigation.Instance.PopAsync();
						return;
					}
					// Coupons close without popping anything, leaving the main help view.
					if (ShowDigitalCoupons)
					{
						ShowDigitalCoupons = false;
						return;
					}

					// With the dialer flag set, the final step is skipped and the view stays open.
					if (!IsHelpDialerTapped)
					{
						ShowHelpView = false;
						PopupNavigation.Instance.PopAllAsync();
					}
				}
			}
			catch (Exception e)
			{
				ErrorHelper.LoggingError(e);
			}
		}

		/// <summary>
		/// "StartSaving" clears both the coupon and rewards tutorials through a chained assignment,
		/// "GotIt" clears the list tutorial, and any other value changes nothing.
		/// </summary>
		private void ExcecuteCloseTutorialCommand(string x)
		{
			if (x == "StartSaving")
				ShowDigitalCouponsTutorial = ShowRewardsTutorial = false;
			if (x == "GotIt")
				ShowListTutorial = false;
		}

		/// <summary>
		/// Sends the analytics event and dials only when the device can make calls. Otherwise it
		/// does nothing and records no event.
		/// </summary>
		private void ExecuteCallNowCommand()
		{
			try
			{
				// The dialer comes from Plugin.Messaging's CrossMessaging.
				var phoneDialer = CrossMessaging.Current.PhoneDialer;
				if (phoneDialer.CanMakePhoneCall)
				{
					// The event is sent before dialing, so it is recorded even if the call then
					// fails.
					FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_callnow, "");
					// Dials JALVIRIO.PhoneNumber and passes null as the second argument.
					phoneDialer.MakePhoneCall(HTTPStrings.JALVIRIO.PhoneNumber, null);
				}
			}
			catch (Exception e)
			{
				// A failure while dialing is logged and leaves every flag unchanged.
				ErrorHelper.LoggingError(e);
			}
		}
	}
}
