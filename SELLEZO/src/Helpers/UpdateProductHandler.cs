/*
 * Batches shopping-list quantity changes and sends them to the list service in the background.
 * Callers queue products through Add on the shared Instance. A timer snapshots and clears the
 * queue under a lock, then calls UpdateProduct for each product in turn. Successes are written to
 * the cache and failures are reported. After each non-empty batch a "RefreshHomeRecommendations"
 * message is sent, whatever the results.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using SELLEZO.Enums;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using Xamarin.Forms;

namespace SELLEZO.Helpers
{
    public class UpdateProductHandler
    {
        readonly ISSLListOrganizerService sslService;
        readonly Timer updateTimer;
        List<ProductDisplay> queuedProducts;
        readonly object lockObject;
        private readonly ISSLCachingService cacheService;

        static UpdateProductHandler _Instance;
        /// <summary>
        /// Created lazily on first access, which also starts the timer.
        /// </summary>
        public static UpdateProductHandler Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UpdateProductHandler();
                }
                return _Instance;
            }
        }

        UpdateProductHandler()
        {
            lockObject = new object();
            sslService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            // The interval is in milliseconds, so the queue is flushed about every two seconds for
            // the life of the singleton.
            updateTimer = new Timer(2000);
            updateTimer.Enabled = true;
            updateTimer.Start();
            updateTimer.Elapsed += UpdateTimer_Elapsed;
            queuedProducts = new List<ProductDisplay>();
            cacheService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
        }

        private async void UpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (queuedProducts.Count > 0)
                {
                    List<ProductDisplay> queuedCopy;
                    // Copying and clearing under the lock means products added during the awaited
                    // calls wait for the next tick instead of being lost or sent twice. A new tick
                    // can start while a slow batch is still awaiting, but each queued product is
                    // taken by only one tick.
                    lock (queuedProducts)
                    {
                        queuedCopy = new List<ProductDisplay>(queuedProducts);
                        queuedProducts.Clear();
                    }
                    foreach (var product in queuedCopy)
                    {
                        bool success = await sslService.UpdateProduct(product.ShoppingListId.ToString(), product.Product, product.Quantity.ToString(), ProductUpdateType.Quantity);
                        if (!success)
                            ErrorHelper.ReportError(new Exception("Failed to update product :" + product.ProductId), false, "", "", false, nameof(UpdateTimer_Elapsed));
                        else
                            cacheService.UpdateProductQuantityInCache(product);

                    }
                    MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");

                }

            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, nameof(UpdateTimer_Elapsed));
            }
        }

        public void Add(ProductDisplay product)
        {
            // Removing first keeps one entry per product, as judged by List.Contains on
            // ProductDisplay, so repeated changes within one interval send only the latest object.
            Remove(product);
            lock (queuedProducts)
                queuedProducts.Add(product);
        }

        public void Remove(ProductDisplay product)
        {
            lock (queuedProducts)
            {
                if (queuedProducts.Contains(product))
                    queuedProducts.Remove(product);
            }
        }
    }
}
