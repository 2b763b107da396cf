/*
 * Calls the shopping list, list starter and product search web services for the current customer,
 * and turns their JSON replies into model objects or a success flag. Each public method follows
 * the same path. It checks the device connection, probes the target server's port, builds a
 * FlurlClient for a base URL (swapped through UpdateClientForQAEnv when HTTPStrings.source is
 * "qa"), sends one request with an API access header, and deserializes the body with
 * Newtonsoft.Json only on a success status. Member and store ids come from the shared
 * CustomerInfoHelper.Instance, so a customer must be set there before these calls return data.
 * Exceptions are not rethrown: each catch reports through ErrorHelper and returns the method's
 * default value (null, an empty object or false).
 */
using System;
using System.Collections.Generic;
using Flurl.Http;
using Newtonsoft.Json;
using NullValueHandling = Flurl.NullValueHandling;
using SELLEZO.Models.SmartShoppingList;
using System.Threading.Tasks;
using SELLEZO.Models.ListStarters;
using System.Net.Http;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Exceptions;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using System.Text;

namespace SELLEZO.Services
{
    public partial class RestServices
    {
        /// <summary>
        /// Fetches all shopping lists for the current store and member. It returns the deserialized
        /// list only when the server answers with a success status. Otherwise it returns null,
        /// including when the device is offline or either customer id is missing.
        /// </summary>
        public async Task<List<ShoppingList>> GetShoppingLists()
        {
            // Stays null on each path that does not succeed, so callers must read null as "no
            // lists available" and not expect an empty list.
            List<ShoppingList> shoppingLists = null;
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the base server on its configured port within the global timeout
                    // before any HTTP request is built, so an unreachable server fails fast
                    // instead of waiting on the request.
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        // Thrown inside the try so the ServerNotReachableException catch below
                        // logs it, reports it and returns null.
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    // With no connection the method returns at once, without probing, sending or
                    // reporting anything.
                    return shoppingLists;
                }

                // A new client is created on every call and bound to the SSL base URL; the
                // relative path below is appended to it.
                var req = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);
                // Only the exact string "qa" triggers the swap; the client returned by
                // UpdateClientForQAEnv replaces the original for the rest of the call.
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                var memberId = CustomerInfoHelper.Instance.GetCustomerMemberId();
                var storeId = CustomerInfoHelper.Instance.GetCustomerStoreId();
                // Both ids are required by the URL path; a null or empty member id or store id
                // stops the call before any request and yields null.
                if (string.IsNullOrEmpty(memberId))
                {
                    return shoppingLists;
                }
                if (string.IsNullOrEmpty(storeId))
                {
                    return shoppingLists;
                }

                // The path puts the store id before the member id, for example store "12" and
                // member "A7" give
                // ShoppingListService{JALVIRIO_ROUTE_ENV}/v1/shoppingList/list/12/A7. The ids are
                // read again from the helper here instead of using the checked locals.
                var request = await req.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}/v1/shoppingList/list/{CustomerInfoHelper.Instance.GetCustomerStoreId()}/{CustomerInfoHelper.Instance.GetCustomerMemberId()}")
                                      .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                                      .AllowHttpStatus()
                                      .GetAsync();

                // A non-success status ends in the else branch, and an HTTP error that Flurl
                // raises instead ends in the general catch. Either way the result is null.
                if (request.IsSuccessStatusCode)
                {
                    var Json = await request.Content.ReadAsStringAsync();
                    // A body of "[]" gives an empty list, while a literal "null" body gives null.
                    // Malformed JSON throws a JsonException, which the general catch turns into
                    // null.
                    shoppingLists = JsonConvert.DeserializeObject<List<ShoppingList>>(Json);
                    return shoppingLists;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return shoppingLists;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while deleting ShoppingList," + ex.ToString());
                // logException is passed as false here and in most catches of this class; the flag
                // is forwarded to ErrorHelper unchanged.
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetShoppingLists));
                return shoppingLists;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while deleting ShoppingList , in the method DeleteShoppingList -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetShoppingLists));
                return shoppingLists;
            }
            catch (Exception ex)
            {
                // Attaches the server and device identifiers to the exception's Data dictionary so
                // the report sent through ErrorHelper carries them.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetShoppingLists));
                return shoppingLists;
            }
        }

        /// <summary>
        /// Posts a query for list starters and returns the deserialized ListStarterResult, or null
        /// on any failure. Passing no listStarterID sends a null ListStarterID in the body.
        /// </summary>
        public async Task<ListStarterResult> GetListStarters(string listStarterID = null)
        {
            ListStarterResult ListStarters = null;
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return ListStarters;
                }

                // Unlike the shopping list calls, this request goes to the APIM base URL and uses
                // the APIM header key and token, although the reachability probe above checks the
                // SSL base URL.
                var req = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                // The body fixes PaginationLimit and PaginationOffset at 0 and takes BannerID from
                // the configured string. If BANNER_ID does not parse as an Int32, Int32.Parse
                // throws a FormatException that the general catch turns into null.
                var request = await req.Request($"Func-ListStarter-apis/Starters/GetListStarters")
                                       .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                       .AllowHttpStatus()
                                       .PostJsonAsync(new ListStarterPostData() { BannerID = Int32.Parse(HTTPStrings.JALVIRIO.BANNER_ID), PaginationLimit = 0, PaginationOffset = 0, ListStarterID = listStarterID })
                                       .ConfigureAwait(false);

                if (request.IsSuccessStatusCode)
                {
                    var Json = await request.Content.ReadAsStringAsync();
                    // Deserialization errors fall to the general catch and give null, the same as
                    // a failed request.
                    ListStarters = JsonConvert.DeserializeObject<ListStarterResult>(Json);
                    return ListStarters;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return ListStarters;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while get all Liststarters," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarters));
                return ListStarters;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while get all Liststarters , in the method GetListStartet -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarters));
                return ListStarters;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarters));
                return ListStarters;
            }
        }

        /// <summary>
        /// Fetches the products of one list starter for the current store. On success it returns
        /// the Products of the details result; otherwise it returns null.
        /// </summary>
        public async Task<List<Product>> GetListStarterDetails(string listStarterId)
        {
            List<Product> listStarterProducts = null;
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return listStarterProducts;
                }

                var req = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // The id goes into the path unescaped and the store id into the query, for example
                // id "5" and store "12" give .../v1/listStarter/details/5?store_id=12. No store id
                // check is made here, so an empty id sends store_id with no value.
                var request = await req.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}/v1/listStarter/details/{listStarterId}?store_id={CustomerInfoHelper.Instance.GetCustomerStoreId()}")
                                       .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                                       .AllowHttpStatus()
                                       .GetAsync();

                if (request.IsSuccessStatusCode)
                {
                    var Json = await request.Content.ReadAsStringAsync();
                    var listStarterDetailResult = JsonConvert.DeserializeObject<ListStarterDetailsResult>(Json);
                    // The null-conditional guards against a "null" body; a result whose Products
                    // is missing also returns null.
                    return listStarterDetailResult?.Products;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return listStarterProducts;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while get ListStarterDetails," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarterDetails));
                return listStarterProducts;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while get all Liststarters , in the method GetListStarterDetails -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarterDetails));
                return listStarterProducts;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetListStarterDetails));
                return listStarterProducts;
            }
        }

        /// <summary>
        /// Searches products by text for the current store, one page at a time. page and pageSize
        /// are passed to the server as given.
        /// </summary>
        public async Task<PagedProductSearchResult> ProductSearch(string query, int page, int pageSize)
        {
            // Starts from an empty result object rather than null, so each failure path hands back
            // an empty instance the caller can read without a null check.
            PagedProductSearchResult productSearchResults = new PagedProductSearchResult();
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Reachability and the request both use the product search base URL, with the
                    // same port constant as the shopping list server.
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return productSearchResults;
                }

                var req = new FlurlClient(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                }

                // The query is escaped with Uri.EscapeDataString, and a null query is sent as an
                // empty string. For example "milk & eggs" becomes "milk%20%26%20eggs", so the
                // ampersand cannot split off a new parameter.
                var request = await req.Request($"productsearch/GetProductSearch?&search={Uri.EscapeDataString(query ?? string.Empty)}&storeid={CustomerInfoHelper.Instance.GetCustomerStoreId()}&page={page}&pagesize={pageSize}")
                                      .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN)
                                      .AllowHttpStatus()
                                      .GetAsync();

                if (request.IsSuccessStatusCode)
                {
                    var Json = await request.Content.ReadAsStringAsync();
                    // On success the default empty object is replaced by whatever the body holds,
                    // which is null for a literal "null" body.
                    productSearchResults = JsonConvert.DeserializeObject<PagedProductSearchResult>(Json);
                    return productSearchResults;

                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return productSearchResults;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while deleting ShoppingList," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(ProductSearch));
                return productSearchResults;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while deleting ShoppingList , in the method DeleteShoppingList -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(ProductSearch));
                return productSearchResults;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                // Unlike the other catches in this class, this one passes logException: true to
                // ErrorHelper.
                ErrorHelper.ReportError(ex, logException: true, methodName: nameof(ProductSearch));
                return productSearchResults;
            }
        }

        /// <summary>
        /// Fetches the product categories from the product search service. It returns the
        /// deserialized list on success and the empty list created below on every other path.
        /// </summary>
        public async Task<List<Category>> GetCategories()
        {
            // Pre-created empty list that serves as the return value whenever the request is
            // skipped or fails.
            List<Category> categories = new List<Category>();
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return categories;
                }

                var req = new FlurlClient(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                }

                // This request carries no store or customer id, so it depends only on connectivity
                // and the product search token.
                var request = await req.Request($"productsearch/GetCategories")
                                      .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN)
                                      .AllowHttpStatus()
                                      .GetAsync();

                if (request.IsSuccessStatusCode)
                {
                    var Json = await request.Content.ReadAsStringAsync();
                    // Overwrites the empty default, so a "null" body makes the method return null
                    // despite the initialization above.
                    categories = JsonConvert.DeserializeObject<List<Category>>(Json);

                    return categories;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return categories;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while get gategories," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetCategories));
                return categories;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while get gategories , in the method GetCategories -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetCategories));
                return categories;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(GetCategories));
                return categories;
            }
        }

        /// <summary>
        /// Sends a sync request for the current member and store and reports only whether the
        /// server answered with a success status. The response body is not read.
        /// </summary>
        public async Task<bool> Sync()
        {
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    // Offline returns false without probing or reporting, the same value used for
                    // every other failure.
                    return false;
                }

                var req = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }


                // The store id must parse as an integer, for example "0012" parses to 12 and is
                // sent as store_id=12. A value like "abc" or an empty id makes the method return
                // false before any request.
                int storeId = 0;
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId))
                {
                    return false;
                }

                // The member id goes into the path with a trailing slash. Because storeId is an
                // int it is never null, so Flurl.NullValueHandling.Remove never drops the store_id
                // parameter.
                var request = await req.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}/v1/sync/{CustomerInfoHelper.Instance.GetCustomerMemberId()}/")
                                        .SetQueryParam("store_id", storeId, Flurl.NullValueHandling.Remove)
                                       .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                                       .AllowHttpStatus()
                                       .GetAsync();

                // true means only that the status was in the success range; no body content is
                // checked.
                if (request.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return false;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while sync," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(Sync));
                return false;
            }
            catch (ServerNotReachableException ex)
            {
                // Reports under the Sync method name whatever text the log line carries.
                System.Console.WriteLine("Server Not reachable while sync , in the method DeleteShoppingList -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(Sync));
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(Sync));
                return false;
            }
        }

        /// <summary>
        /// Posts one product as JSON to the update endpoint of the given shopping list for the
        /// current member and store. It returns true only on a success status and false on every
        /// failure path.
        /// </summary>
        public async Task<bool> UpdateProduct(string shopingListId, Product product)
        {
            try
            {
                //Bug fix for CAS-1401
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var reachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!reachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return false;
                }

                // The product is serialized with Newtonsoft default settings into a UTF-8
                // application/json body before the store id is validated, so this work also
                // happens on calls that then return false.
                var postData = JsonConvert.SerializeObject(product);
                var content = new StringContent(postData, Encoding.UTF8, "application/json");

                var req = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (HTTPStrings.source == "qa")
                {
                    req = UpdateClientForQAEnv(req, HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // Same store id rule as Sync: a value that does not parse as an int returns false
                // and no request is sent.
                int storeId = 0;
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId))
                {
                    return false;
                }

                // The list id and member id go into the path and the store id into the query, for
                // example list "L1", member "A7" and store 12 give
                // .../v1/product/update/L1/A7/?store_id=12.
                var request = await req.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}/v1/product/update/{shopingListId}/{CustomerInfoHelper.Instance.GetCustomerMemberId()}/")
                                        .SetQueryParam("store_id", storeId, Flurl.NullValueHandling.Remove)
                                       .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                                       .AllowHttpStatus()
                                       .PostAsync(content);

                // The response body is ignored; any status outside the success range maps to
                // false.
                if (request.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    //not a success status code, but status code issue https://flurl.dev/docs/post/
                    return false;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                System.Console.WriteLine("Internet Not available while updating Product," + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(UpdateProduct));
                return false;
            }
            catch (ServerNotReachableException ex)
            {
                System.Console.WriteLine("Server Not reachable while updating Product , in the method UpdateProduct -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(UpdateProduct));
                return false;
            }
            catch (Exception ex)
            {
                // Adds the same device context as the other general catches before the report,
                // then returns false.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, logException: false, methodName: nameof(UpdateProduct));
                return false;
            }
        }
    }
}
