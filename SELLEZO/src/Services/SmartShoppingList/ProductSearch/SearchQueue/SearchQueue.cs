/*
 * Debounces product searches for the smart shopping list. QueueSearch replaces any waiting request
 * with the newest one, and a 250 ms timer started in the constructor picks it up on a pool thread.
 * Each search sends an analytics event, fetches the first page of products, derives the most
 * common categories from them and raises SearchCompleted. Only one search runs at a time, because
 * a tick skips while IsQueryingAPI is set, and requests queued meanwhile wait for a later tick.
 * ProductSearchGetNextPagedResults fetches further pages on demand, appends them to the current
 * result and raises PagingUpdateCompleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;

namespace SELLEZO.Services.SmartShoppingList.ProductSearch.SearchQueue
{
    public class SearchQueue
    {
        readonly RestServices restService = new RestServices();
        readonly System.Timers.Timer SearchTimer;
        List<SearchRequest> QueuedSearches;
        /// <summary>
        /// Written from several threads: it is set under the queue lock when a search starts and
        /// cleared without the lock when that search ends or fails.
        /// </summary>
        public bool IsQueryingAPI;

        /// <summary>
        /// Raised with null when a first-page search fails.
        /// </summary>
        public event EventHandler<SearchResult> SearchCompleted;
        /// <summary>
        /// Raised with null when fetching a further page fails.
        /// </summary>
        public event EventHandler<SearchResult> PagingUpdateCompleted;

        /// <summary>
        /// These defaults hold until InitialiseSearchSettings overrides them: the number of top
        /// categories derived from results, and the number of products requested per page.
        /// </summary>
        int noOfCategoriesToShow = 3;
        int pageSize = 100;

        public SearchQueue()
        {
            restService = new RestServices();
            // The interval sets the debounce delay. A queued request is taken by the next free
            // tick, and a request replaced before then is never sent.
            SearchTimer = new System.Timers.Timer(250);
            SearchTimer.Enabled = true;
            SearchTimer.Start();
            // Elapsed is raised on thread-pool threads, so ticks can overlap each other and
            // QueueSearch; the queue lock in ProductSearch guards the pick.
            SearchTimer.Elapsed += SearchTimer_Elapsed;
            QueuedSearches = new List<SearchRequest>();
            IsQueryingAPI = false;
        }

        public void InitialiseSearchSettings(List<SSLSettings> settings)
        {
            try
            {
                // A missing settings list or a missing key leaves the current value. A value that
                // does not convert to an int throws and is reported, leaving that setting and any
                // later one unchanged.
                var keyValueObj = settings?.FirstOrDefault(x => x.SettingsKey == "NumOfSearchCategories");
                if (keyValueObj != null)
                {
                    noOfCategoriesToShow = Convert.ToInt32(keyValueObj.SettingsValue);
                }

                keyValueObj = settings?.FirstOrDefault(x => x.SettingsKey == "SearchResultsPageSize");
                if (keyValueObj != null)
                {
                    pageSize = Convert.ToInt32(keyValueObj.SettingsValue);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// True only when nothing is waiting and no first-page search is running. Paged fetches do
        /// not set IsQueryingAPI, so they are not tracked here.
        /// </summary>
        public bool IsAllSearchesCompleted()
        {
            return QueuedSearches.Count() == 0 && !IsQueryingAPI;
        }

        public async Task QueueSearch(SearchRequest query)
        {
            try
            {
                //one live search - always clear the queue; the new request goes in at once, so
                //no finishing search sees an empty queue in between. The lock keeps a timer tick
                //from picking and clearing the queue halfway through.
                lock (QueuedSearches)
                {
                    QueuedSearches.Clear();
                    QueuedSearches.Add(query);
                }
                // Completes synchronously; the search itself runs on a later timer tick.
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        async Task ProductSearch()
        {
            try
            {
                SearchRequest queryToSearch = null;
                // Ticks run on pool threads, so the check, the pick and the clear are made under
                // the lock that QueueSearch takes: no newer query is lost between pick and clear.
                lock (QueuedSearches)
                {
                    // While a search is running, a new query stays queued until the first tick
                    // after IsQueryingAPI is cleared.
                    if (!IsQueryingAPI && QueuedSearches.Count > 0)
                    {
                        IsQueryingAPI = true;
                        // The queue normally holds one request because QueueSearch clears it, but
                        // ordering by creation time still picks the newest if there are several.
                        queryToSearch = QueuedSearches.OrderByDescending(q => q.CreatedDate).First();

                        //always clear so that only items added in flight will be included
                        QueuedSearches.Clear();
                    }
                }

                // When nothing was picked, this tick does nothing.
                if (queryToSearch != null)
                {
                    //FIREBASE:ANALYTICS
                    var param = new Dictionary<string, string>
                    {
                        { "searchterm", queryToSearch.SearchTerm },
                        { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                        { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                        { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                    };
                    // The analytics event is sent before the product request, so every search
                    // taken from the queue is logged even if the fetch then fails.
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ItemSearch, param);

                    //Main Product Results
                    var products = await GetProducts(queryToSearch.SearchTerm, 1, pageSize);

                    // Categories come only from the first page of products; later pages reuse them
                    // unchanged.
                    PagedProductSearchResult categories = await AddCommonCategories(noOfCategoriesToShow, products);
                    var searchResult = new SearchResult(products, categories, queryToSearch.SearchTerm, 1);
                    // Cleared before the event is raised, so IsAllSearchesCompleted called from a
                    // handler can return true.
                    IsQueryingAPI = false;
                    OnSearchCompleted(searchResult);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by a SearchCompleted handler, frees the queue
                // and raises SearchCompleted with null. If the handler itself threw, it is invoked
                // a second time.
                ErrorHelper.ReportError(ex);
                IsQueryingAPI = false;
                OnSearchCompleted(null);
            }
        }

        public async Task ProductSearchGetNextPagedResults(SearchResult currentSearch)
        {
            try
            {
                // Stops without raising any event once the next page would pass the total page
                // count. On page 3 of 3, nextPage is 4, which is greater than 3, so nothing is
                // fetched.
                int nextPage = currentSearch.CurrentPage + 1;
                if (nextPage > currentSearch.ProductResults.TotalPageCount) { return; }

                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                //Main Product Results
                var newProducts = await restService.ProductSearch(currentSearch.SearchTerm, nextPage, pageSize);
                stopWatch.Stop();
                // The existing product list is extended in place, so the caller's currentSearch
                // also sees the added products, and the new SearchResult shares that same object.
                // A null page list from the service makes AddRange throw, which ends in the null
                // event.
                var products = currentSearch.ProductResults;
                products.Result.AddRange(newProducts.Result);

                // Carries over the first-page categories and records nextPage, so the next call
                // asks for the page after it.
                var result = new SearchResult(products, currentSearch.CategoryResults, currentSearch.SearchTerm, nextPage);
                OnGetPagedResultsComplete(result);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                OnGetPagedResultsComplete(null);
            }

        }

        /// <summary>
        /// Fetches one page of results for the term. Pages are numbered from 1, as ProductSearch
        /// passes 1 for the first page.
        /// </summary>
        async Task<PagedProductSearchResult> GetProducts(string searchTerm, int page, int resultsPerPage)
        {
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            var results = await restService.ProductSearch(searchTerm, page, resultsPerPage);
            stopWatch.Stop();

            return results;

        }

        void SearchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The tick returns at once and the search runs as an unawaited task. ProductSearch
            // handles its own exceptions.
            Task.Run(() =>
            {
                return ProductSearch();
            });
        }

        private void OnSearchCompleted(SearchResult e)
        {
            SearchCompleted?.Invoke(this, e);
        }

        private void OnGetPagedResultsComplete(SearchResult e)
        {
            PagingUpdateCompleted(this, e);
        }

        /// <summary>
        /// Drops waiting requests under the same lock. A search that is already running still
        /// completes and raises SearchCompleted.
        /// </summary>
        public void ClearSearchQueue()
        {
            lock (QueuedSearches)
            {
                QueuedSearches.Clear();
            }
        }
           
        /// <summary>
        /// Groups products that have a non-blank CatDesc by that description and keeps the largest
        /// groups. With counts Dairy 5, Bakery 3, Produce 3 and Frozen 1 and a limit of 3, it
        /// returns Dairy, Bakery and Produce. Ties keep first-seen order because OrderByDescending
        /// is stable. Each kept group becomes a ProductResult with the description in TagLine1 and
        /// ItemType Category. A null product list throws, and ProductSearch catches it.
        /// </summary>
        async Task<PagedProductSearchResult> AddCommonCategories(int numCategoriesToExtract, PagedProductSearchResult results)
        {
            PagedProductSearchResult categories = new PagedProductSearchResult();
            categories.Result = new List<ProductResult>();
            

            await Task.Run(
                () =>
                {
                    var topCats =
                    results.Result
                    .Where(r => !string.IsNullOrWhiteSpace(r.CatDesc))
                    .GroupBy(q => q.CatDesc)
                    .OrderByDescending(gp => gp.Count()).Take(numCategoriesToExtract)
                    .Select(g => g.Key).ToList();

                    foreach(var c in topCats)
                    {
                        categories.Result.Add(new ProductResult() { TagLine1 = c, ItemType="Category" });
                    }
                }
            );

            return categories;
        }
    }


    /// <summary>
    /// A search request stamped with the local time when it is created; the stamp decides which
    /// queued request is newest.
    /// </summary>
    public class SearchRequest
    {
        public readonly string SearchTerm;
        public readonly DateTimeOffset CreatedDate;

        public SearchRequest(string query)
        {
            SearchTerm = query;
            CreatedDate = DateTimeOffset.Now;
        }
    }

    /// <summary>
    /// Read-only fields holding the product list, the derived categories, the term and the page
    /// last loaded. The paging method reads these to ask for the next page.
    /// </summary>
    public class SearchResult
    {
        public readonly PagedProductSearchResult ProductResults;
        public readonly PagedProductSearchResult CategoryResults;
        public readonly string SearchTerm;
        public readonly int CurrentPage;

        public SearchResult(PagedProductSearchResult products,
            PagedProductSearchResult categories,
            string searchTerm,
            int currentPage)
        {
            ProductResults = products;
            CategoryResults = categories;
            SearchTerm = searchTerm;
            CurrentPage = currentPage;
        }
    }
}
