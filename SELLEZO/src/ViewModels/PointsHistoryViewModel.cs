/*
 * Pages through a wallet's transactions in blocks of 20 and turns each one into a display row.
 * Each row gets signed points, a text color, a store or reason description, a dollar savings line
 * and a date. GetWalletTransactions does the work: the constructor loads offset 0, LoadMorePoints
 * advances _offset by 20, and pull-to-refresh resets _offset, count and isAllPointsLoaded before
 * reloading. Converted rows accumulate in AllPoints and are republished as a fresh
 * TransactionItems collection after every page. IsBusyPointsHistoryPage stops loads from
 * overlapping, and count tallies skipped results so the end of the list can be found by comparing
 * against the server total.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;

using SELLEZO.Models;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using Rg.Plugins.Popup.Services;
using SELLEZO.Models.EagleEye;

using System.Globalization;
using SELLEZO.Localization;
using SELLEZO.Services;

namespace SELLEZO.ViewModels
{
    public class PointsHistoryViewModel : BaseViewModel
    {

        /// <summary>
        /// Holds only the rows converted from the current page, before they are appended to
        /// AllPoints.
        /// </summary>
        private System.Collections.Generic.List<TransactionWithPoints> TP = new System.Collections.Generic.List<TransactionWithPoints>();
        public string UpdatedTimeText
        {
            get
            {
                // The date part is fixed to MM/dd/yyyy with the invariant culture, while the hh:mm
                // tt time follows the current culture. The text is rebuilt on every read.
                return "PointsHistoryAsOf".ProvideValue() + DateTime.Now.ToString(" MM/dd/yyyy ", CultureInfo.InvariantCulture) + "PointsHistoryAt".ProvideValue() + DateTime.Now.ToString(" hh:mm tt");
            }
        }


        private bool _isAnimation;
        public bool IsAnimation
        {
            get { return _isAnimation; }
            set
            {
                SetProperty(ref _isAnimation, value, nameof(IsAnimation));
            }
        }
        private bool _isMorePointsLoading;
        public bool IsMorePointsLoading
        {
            get { return _isMorePointsLoading; }
            set
            {
                _isMorePointsLoading = value;
                NotifyPropertyChanged("IsMorePointsLoading");
            }
        }
        private bool _isBusyPointsHistoryPage;
        public bool IsBusyPointsHistoryPage
        {
            get
            {
                return _isBusyPointsHistoryPage;
            }
            set
            {
                SetProperty(ref _isBusyPointsHistoryPage, value, nameof(IsBusyPointsHistoryPage));
            }
        }
        /// <summary>
        /// Starts true so the empty-state view stays hidden until a first load finds nothing.
        /// </summary>
        private bool _isPointsHistoryAvailable = true;

        public bool IsPointsHistoryAvailable
        {
            get
            {
                return _isPointsHistoryAvailable;
            }
            set
            {
                SetProperty(ref _isPointsHistoryAvailable, value, nameof(IsPointsHistoryAvailable));
            }
        }

        /// <summary>
        /// Offset of the last page requested. It is rolled back by one page size when that request
        /// fails or returns null results.
        /// </summary>
        private int _offset = 0;

        /// <summary>
        /// Accumulates converted rows across pages and is cleared whenever offset 0 is loaded.
        /// </summary>
        private System.Collections.Generic.List<TransactionWithPoints> AllPoints = new System.Collections.Generic.List<TransactionWithPoints>();
        private ObservableRangeCollection<TransactionWithPoints> _transactionitems = new ObservableRangeCollection<TransactionWithPoints>();
        public ObservableRangeCollection<TransactionWithPoints> TransactionItems
        {
            get
            {
                return _transactionitems;
            }
            set
            {
                SetProperty(ref _transactionitems, value, nameof(TransactionItems));
            }
        }


        public ICommand CloseCommand { get; private set; }
        public ICommand LoadMorePoints { get; private set; }

        public PointsHistoryViewModel()
        {
            try
            {
                CloseCommand = new Command(ExecuteCloseCommand);
                LoadMorePoints = new Xamarin.Forms.Command(ExecuteLoadMorePointsCommand);
                // Not awaited, so the first page loads in the background. Its exceptions are
                // handled by GetWalletTransactions' own catch, not by the catch here.
                GetWalletTransactions( 0, 20).ConfigureAwait(false);
                IsRefreshing = false;

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error loading points history.");
            }

        }

        private void ExecuteLoadMorePointsCommand()
        {
            // Advances only while rows remain and no load is running. For example, after the pages
            // at 0 and 20, the next call requests offset 40.
            if (!isAllPointsLoaded && !IsBusyPointsHistoryPage)
            {              
                _offset = _offset + 20;
                GetWalletTransactions( _offset).ConfigureAwait(false);
            }
        }
        private void ExecuteCloseCommand()
        {
            PopupNavigation.Instance.PopAsync(true);
            // Pops only the top popup and decrements a different shared counter from the one the
            // web-view popup uses.
            HTTPStrings.helpPagePopupCount--;
        }

        /// <summary>
        /// Shows eight placeholder rows marked IsBusy while the first page loads. Seven of them are
        /// the same instance, and the eighth uses a different filler text.
        /// </summary>
        private void GetSkeleton()
        {
            var xtext = "xxxxxxxx";
            var lstTransactions = new List<TransactionWithPoints>();

            var skeletonTransaction = new TransactionWithPoints
            {
                StrEarnedPoints = xtext,
                transDetails = xtext + "xxxx",
                Expires = xtext,
                IsBusy = true
            };

            for (var i = 0; i < 7; i++)
            {
                lstTransactions.Add(skeletonTransaction);
            }

            xtext = "66666666";

            lstTransactions.Add(new TransactionWithPoints
            {
                StrEarnedPoints = xtext,
                transDetails = xtext + "xxxx",
                Expires = xtext,
                IsBusy = true
            });

            TransactionItems = new ObservableRangeCollection<TransactionWithPoints>(lstTransactions);

            IsBusy = true;

        }

        /// <summary>
        /// Fetches up to size results starting at offset for the customer's wallet. Offset 0 clears
        /// AllPoints and shows skeleton rows unless refresh is true. The success and failure paths
        /// both clear all three busy flags.
        /// </summary>
        private async Task GetWalletTransactions( int offset = 0, int size = 20,bool refresh=false)
        {
            try
            {
                if (IsBusyPointsHistoryPage)
                    return;
                IsBusyPointsHistoryPage = true;
                IsMorePointsLoading = true;
                IsPointsHistoryAvailable = true;
                RestServices rs = new RestServices();
                if (offset == 0)
                {
                    AllPoints = new System.Collections.Generic.List<TransactionWithPoints>();
                    if (!refresh)
                        GetSkeleton();
                }

                EEWalletTransactions walletTransactions = null;


                walletTransactions = await new EagleEyeServices().GetWalletTransactions(
                    CustomerInfoHelper.Instance.GetCustomerWalletId(), size, offset);

                TP = new System.Collections.Generic.List<TransactionWithPoints>();

                // Signed value of the current result: positive for CREDIT or EARN, negative for
                // DEBIT or SPEND.
                double isEarned = 0;
                if (walletTransactions?.Results?.Count > 0)
                {
                    foreach (Result result in walletTransactions.Results)
                    {
                        try
                        {
                            var tp = new TransactionWithPoints
                            {
                                BurnedPoints = 0,
                                EarnedPoints = 0,
                                Event = result.Event,
                                Value = result.Value,
                                Source = result.Source,
                                BalancesBefore = result.BalancesBefore,
                                BalancesAfter = result.BalancesAfter,
                                DateCreated = result.DateCreated,
                                LastUpdated = result.LastUpdated,
                                TransactionDetails = result.TransactionDetails
                            };

                            // Zero-value results are skipped and added to count, as are EXPIRY
                            // results and results that throw during conversion.
                            if (result.Value != 0)
                            {


                                if (result.Event == "CREDIT" || result.Event == "EARN")
                                {
                                    isEarned = Convert.ToDouble(result.Value);
                                }
                                else if (result.Event == "DEBIT" || result.Event == "SPEND")
                                {
                                    isEarned = -Convert.ToDouble(result.Value);
                                }
                                else if (result.Event == "EXPIRY")
                                {
                                    count++;
                                    continue;
                                }


                                tp.EarnedPoints = isEarned;
                                // Positive points get a fixed dark color. Zero or negative points
                                // get the theme color.
                                if (tp.EarnedPoints > 0)
                                {
                                    tp.PtsTextColor = "#24125f";
                                }
                                else
                                {
                                    tp.PtsTextColor = ElveMex.ThemeColor;
                                }

                                var separators = new string[0];
                                if (result.TransactionDetails != null)
                                {
                                    // The first space-delimited token of the reason code selects
                                    // the description. For example, "2012 xyz" yields the token
                                    // "2012". The codes 2012 and 2006 select fixed localized
                                    // texts, and a null code leaves Value null.
                                    var Index = result.TransactionDetails.ReasonCode == null ? -1 : result.TransactionDetails.ReasonCode.IndexOf(" ");
                                    var Value = Index == -1 ? result.TransactionDetails.ReasonCode : result.TransactionDetails.ReasonCode.Substring(0, Index);

                                    if (Value == "2012")
                                        tp.transDetails = "PointsHistoryOnlineOrder".ProvideValue();
                                    else if (Value == "2006")
                                        tp.transDetails = "PointsHistorySurvey".ProvideValue();
                                    else
                                    {
                                        //set store id
                                        var test = result.TransactionDetails.Merchant_store_parent_id + " #" + result.TransactionDetails.Merchant_store_id;
                                        separators = test.Split(' ');
                                        // For one specific parent name, a positive value is
                                        // negated, divided by 100 and rounded to two decimals
                                        // through N2 formatting. For example, 250 becomes -2.5.
                                        if (separators[0] == "Shell")
                                        {
                                            tp.PtsTextColor = ElveMex.ThemeColor;
                                            if (tp.EarnedPoints > 0)
                                            {
                                                tp.EarnedPoints = tp.EarnedPoints * (-1);
                                                tp.EarnedPoints = tp.EarnedPoints / 100;
                                                var value = tp.EarnedPoints.ToString("N2");
                                                tp.EarnedPoints = Convert.ToDouble(value);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var comments = "";
                                    // Without transaction details, splitting an empty string gives
                                    // one empty token. That yields the description " ".
                                    separators = @comments.Split(" ");
                                }


                                // The points text shows the absolute value of isEarned for
                                // negative rows and EarnedPoints for others. In the adjusted case
                                // above, the text therefore shows "- 250", not 2.5.
                                if (tp.EarnedPoints < 0)
                                {
                                    double amtsaved = System.Math.Abs(isEarned);
                                    decimal decimalamtsaved = (decimal)amtsaved;
                                    tp.Savings = "- " + amtsaved.ToString() + "PointsHistoryPoints".ProvideValue();
                                    tp.StrEarnedPoints = tp.Savings;
                                }
                                else
                                {
                                    tp.StrEarnedPoints = "+" + tp.EarnedPoints.ToString() + "PointsHistoryPoints".ProvideValue();
                                }

                                // The token count picks the layout. One token goes through
                                // SetStore. Two tokens give the store name followed by "#id".
                                // Three or more put the third token before the second, so
                                // ["a","b","c"] becomes "a c b ".
                                if (separators.Count() == 1)
                                {
                                    var value = separators[0];
                                    tp.transDetails = SetStore(separators[0]) + " ";
                                }
                                if (separators.Count() == 2)
                                {
                                    var value = separators[0];
                                    var value1 = separators[1];
                                    tp.transDetails = SetStore(separators[0]) + " " + separators[1] + " ";
                                }
                                if (separators.Count() > 2)
                                {

                                    tp.transDetails = separators[0] + " " + separators[2] + " " + separators[1] + " ";
                                }

                                // When the parent id is empty, the reason code overrides the
                                // description. The two fixed codes map as above. Any other code
                                // shows the text after its first space, or the whole code when it
                                // has no space, because Index + 1 is then 0.
                                if (result.TransactionDetails != null && string.IsNullOrEmpty(result.TransactionDetails.Merchant_store_parent_id))
                                {
                                    var Index = result.TransactionDetails.ReasonCode.IndexOf(" ");
                                    var Value = Index == -1 ? result.TransactionDetails.ReasonCode : result.TransactionDetails.ReasonCode.Substring(0, Index);

                                    if (Value == "2012")
                                        tp.transDetails = "PointsHistoryOnlineOrder".ProvideValue();
                                    else if (Value == "2006")
                                        tp.transDetails = "PointsHistorySurvey".ProvideValue();
                                    else
                                    {
                                        tp.transDetails = result.TransactionDetails.ReasonCode.Substring(Index + 1);
                                    }
                                }


                                // Savings is the value divided by 100 and formatted as US dollars.
                                // For example, isEarned -150 gives the saved text plus "$1.50",
                                // and 150 gives the added text, "$1.50" and the in-savings text.
                                if (isEarned < 0)
                                {
                                    var amtsaved = Math.Abs(isEarned);
                                    decimal decimalamtsaved = (decimal)amtsaved;
                                    double Savings = amtsaved / 100;
                                    tp.Savings = "PointsHistorySavedText".ProvideValue() + Savings.ToString("C", CultureInfo.GetCultureInfo("en-US"));
                                }
                                else
                                {
                                    double Savings = isEarned / 100;
                                    tp.Savings = "PointsHistoryAdded".ProvideValue() + " " + Savings.ToString("C", CultureInfo.GetCultureInfo("en-US")) + "PointsHistoryInSavings".ProvideValue();
                                }
                                var cdate = result.DateCreated;
                                // Expires actually holds the creation date, formatted MM/dd/yyyy
                                // with the invariant culture.
                                tp.Expires = cdate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                                if (tp.Event != "EXPIRY")
                                {
                                    TP.Add(tp);
                                }
                                else
                                {
                                    count++;
                                    continue;
                                }

                            }
                            else
                            {
                                count++;
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.LoggingError(ex);
                            count++;
                            continue;
                        }
                    }
                    // Appends each row's savings text in parentheses to its points text, for
                    // example "+150" plus the localized points word plus " (…$1.50…)".
                    TP.ForEach(c =>
                    c.StrEarnedPoints = c.StrEarnedPoints + " (" + c.Savings + ")"
                     );

                AllPoints.AddRange(TP);
            
                TransactionItems = new ObservableRangeCollection<TransactionWithPoints>(AllPoints);
                NotifyPropertyChanged("TransactionItems");
                // End detection: the server total minus skipped results is compared with the rows
                // shown. For example, a total of 45 with 3 skipped and 42 shown marks everything
                // loaded, so LoadMorePoints stops requesting pages.
                var walletCount = walletTransactions.Total - count;
                if (walletCount <= TransactionItems.Count)
                {
                    isAllPointsLoaded = true;
                }

            }
                else if (offset > 0)
                {
                    // A later page with no rows: null Results rolls _offset back so the same page
                    // can be requested again, while an empty list marks the end.
                    if (walletTransactions?.Results == null)
                    {
                        if (_offset == offset)
                            _offset = offset - size;
                    }
                    else
                        isAllPointsLoaded = true;
                }
                else
                {
                    // A first page with no rows publishes an empty collection and switches on the
                    // empty-state view.
                    TransactionItems = new ObservableRangeCollection<TransactionWithPoints>();
                    NotifyPropertyChanged("TransactionItems");
                    IsPointsHistoryAvailable = false;
                }
                IsMorePointsLoading = false;
                IsBusy = false;
                IsBusyPointsHistoryPage = false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error loading points history.");
                ConnectivityHelper.DisplayToast("Failed to load Points History. Please try again.");
                // Rolls back only if no later request has moved _offset. For example, a failure at
                // offset 40 resets _offset to 20, so the next load-more asks for 40 again.
                if (offset > 0 && _offset == offset)
                    _offset = offset - size;
                IsMorePointsLoading = false;
                IsBusy = false;
                IsBusyPointsHistoryPage = false;
            }
        }


        public void OnNavigatedFrom()
        {
            // Forces a garbage collection when the page is left.
            GC.Collect();
        }



        /// <summary>
        /// Case-insensitive lookup of a few store keys to display names. Unknown keys are returned
        /// unchanged.
        /// </summary>
        public string SetStore(string store)
        {
            switch (store.ToLower())
            {
                case "mellevio":
                 return   "MelleVio"; 
                case "tormerio":
                    return "Tormerio";
                case "fenrelia":
                    return "Fresco y Más";
                default:
                    return store;
            }
        }
        /// <summary>
        /// Number of results skipped as zero-value, expiry or failed. It persists across pages and
        /// only pull-to-refresh resets it.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Set once the shown rows reach the adjusted server total. Only pull-to-refresh clears it.
        /// </summary>
        private bool isAllPointsLoaded = false;
        private bool _IsRefreshing;
        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
                SetProperty(ref _IsRefreshing, value, nameof(IsRefreshing));
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // A new Command is created on every read of this property.
                return new Command(ExecutePullToRefreshCommand);
            }
        }
        private async void ExecutePullToRefreshCommand()
        {
            try
            {
                // Clears IsRefreshing right away so the pull indicator stops, and IsAnimation
                // covers the reload instead. Passing refresh true skips the skeleton rows.
                IsRefreshing = false;
                IsAnimation = true;
                _offset = 0;

                isAllPointsLoaded = false;
                count = 0;
                await GetWalletTransactions(0, 20,true);

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in refreshing points history.");
            }
            finally
            {
                IsRefreshing = false;
                IsAnimation = false;

            }
        }

    }

}
