/*
 * Wraps several HTTP endpoints that delete shopping-list products, search product details, load
 * app settings and price types, fetch coupons by code, and load "usuals" and "deals"
 * recommendations. Every method follows the same sequence: check device connectivity, probe the
 * target server, build a Flurl client (swapped for a QA-adjusted one when the source is "qa"),
 * send a request with an access-token header, and deserialize the JSON body on a success status.
 * Failures never reach the caller; each method catches everything, reports it through ErrorHelper,
 * and returns a fallback value (false or an empty collection). The customer store id and member id
 * are read from the CustomerInfoHelper singleton on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Flurl.Http;
using Newtonsoft.Json;
using NullValueHandling = Flurl.NullValueHandling;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Settings;

namespace SELLEZO.Services
{
    public partial class RestServices 
    {
        /// <summary>
        /// Posts the given product ids as a JSON array to the shopping-list delete route for one
        /// list and the current member, and returns true only for a success status code. For
        /// example, with ids ["p1","p2"], list "L1", member "M7" and store "42", it posts
        /// ["p1","p2"] to ShoppingListService{route env}/v1/product/delete/L1/M7?store_id=42.
        /// </summary>
        public async Task<bool> DeleteProducts(List<string> productIds, string shoppingListId)
        {
            try
            {
                // No connection means an immediate false with no error report; the server probe
                // runs only when the device reports internet.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.SSL_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    // An unreachable server is turned into an exception on purpose so the
                    // dedicated catch below logs and reports it before returning false.
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                }
                else
                    return false;
                // Newtonsoft writes a List<string> as a plain JSON array, which becomes the
                // request body.
                var serializeProductIds = JsonConvert.SerializeObject(productIds);

                var content = new StringContent(serializeProductIds, Encoding.UTF8, "application/json");
                var client = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // In the QA source the client is replaced by whatever UpdateClientForQAEnv returns
                // for the same base URL, so every request below goes through that client.
                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                int storeid;
                // The store id must parse as an int; a null, empty or non-numeric value such as
                // "abc" makes TryParse fail, and the method returns false without sending
                // anything.
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeid))
                    return false;

                // The list id and member id are concatenated into the path as they are, so their
                // values go straight into the URL. NullValueHandling.Remove drops a query
                // parameter only when its value is null, and an int is never null, so store_id is
                // always sent.
                var result = await client.Request("ShoppingListService" + HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV + "/v1/product/delete" + "/" + shoppingListId + "/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                    .SetQueryParam("store_id", storeid, Flurl.NullValueHandling.Remove)
                    .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                    .PostAsync(content);

                // Any non-success response that comes back here gives false. An exception thrown
                // by the Flurl call falls through to the general catch, which also returns false.
                if (result.IsSuccessStatusCode) return true;

                return false;
            }
            catch (InternetNotAvailableException ex)
            {
                // These catch clauses sit before the general Exception catch because C# does not
                // allow a more specific catch after one that already handles its base type.
                Console.WriteLine("Internet Not available while Deleting Products," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "DeleteProducts");
                return false;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while removing favorites , in the method DeleteProducts -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "DeleteProducts");
                return false;
            }
            catch (Exception ex)
            {
                // Context is attached to the exception's Data dictionary before reporting, so the
                // report carries the server and device identifiers.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "DeleteProducts");
                return false;
            }
        }
       
       
        /// <summary>
        /// Posts the search criteria to the product-search GetProductDetails route and returns the
        /// deserialized paged result. If anything fails it returns the new, empty
        /// PagedProductSearchResult created at the start.
        /// </summary>
        public async Task<PagedProductSearchResult> GetProductDetails(SearchCriteria searchCriteria)
        {
            // Created before the try so that every return path, including each catch, can hand
            // back the same empty result object.
            var productSearchResults = new PagedProductSearchResult();
            try
            {
                // This method probes the product-search base URL, not the shopping-list one,
                // because its request goes to that host.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL + " is not reachable.");
                }
                else
                    return productSearchResults;

                // This overwrites StoreID on the caller's own SearchCriteria object, so the caller
                // will see the customer's store id in it after the call returns.
                searchCriteria.StoreID = ConvertTo.Int32(CustomerInfoHelper.Instance.GetCustomerStoreId());

                // The whole criteria object, including the store id just set, is serialized as the
                // JSON body.
                var searchCriteriaJson = JsonConvert.SerializeObject(searchCriteria);

                var content = new StringContent(searchCriteriaJson, Encoding.UTF8, "application/json");
                var client = new FlurlClient(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);

                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);

                // Product-search requests use the same header key as the shopping-list calls but
                // send the product-search access token as its value.
                var result = await client.Request("productsearch/GetProductDetails")
                    .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                    .PostAsync(content);

                if (result.IsSuccessStatusCode)
                {
                    var responseJson = await result.Content.ReadAsStringAsync();
                    // The body is deserialized directly into the return type; the empty fallback
                    // object is not used on this path.
                    var plannedProducts = JsonConvert.DeserializeObject<PagedProductSearchResult>(responseJson);
                    return plannedProducts;
                }
                // Reached for a non-success status code, so the caller gets an empty result rather
                // than an error.
                return productSearchResults;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while GetProductDetails," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetProductDetails");
                return productSearchResults;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while updating Product , in the method GetProductDetails -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetProductDetails");
                return productSearchResults;
            }
            catch (Exception ex)
            {
                // Reports with the same context keys as the other methods; the BaseServer value
                // comes from the shopping-list base URL constant.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetProductDetails");
                return productSearchResults;
            }
        }

        /// <summary>
        /// GETs the app-settings list from the shopping-list service and returns it as a list of
        /// SSLSettings. It sends no request body and does not depend on the customer's store or
        /// member id.
        /// </summary>
        public async Task<List<SSLSettings>> GetSSLSettings()
        {
            // The empty list is the fallback for no internet, a non-success status, and every
            // caught exception.
            var settingsList = new List<SSLSettings>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.SSL_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                }
                else
                    return settingsList;

                // Unlike DeleteProducts, there is no store-id check here, so the request is sent
                // whenever connectivity and the server probe succeed.
                var client = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // The route is built as ShoppingListService + route env + /v1/appsettings/list,
                // using the same route-env segment as the other shopping-list calls.
                var result = await client.Request("ShoppingListService" + HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV + "/v1/appsettings/list")
                   .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                   .GetAsync();

                if (result.IsSuccessStatusCode)
                {
                    var resultantString = await result.Content.ReadAsStringAsync();
                    // The fallback list is replaced by the deserialized one, so on success the
                    // returned list is the parsed server response.
                    settingsList = JsonConvert.DeserializeObject<List<SSLSettings>>(resultantString);
                    return settingsList;
                }

                return settingsList;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while Get SSL settings," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLSettings");
                return settingsList;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while Get GetSSlSettings , in the method GetSSlSettings -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLSettings");
                return settingsList;
            }
            catch (Exception ex)
            {
                // Context keys match the other methods so reports from all of these calls can be
                // grouped the same way.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLSettings");
                return settingsList;
            }
        }


        /// <summary>
        /// Asks the product-search service for the coupons that match a set of codes and returns
        /// them keyed by int, each key mapped to its list of ProductCoupon. An empty dictionary is
        /// returned when there is no internet, no store id, a non-success status, or any caught
        /// exception.
        /// </summary>
        public async Task<Dictionary<int, List<ProductCoupon>>> GetCouponsByWDCodes(List<int> wdCodes)
        {
            // The empty dictionary is the fallback on every path except a successful response.
            var productCoupons = new Dictionary<int, List<ProductCoupon>>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL + " is not reachable.");
                }
                else
                    return productCoupons;

                // The store id is sent as a string here and is not parsed to an int, unlike in the
                // delete and recommendation calls.
                var retailerStoreID = CustomerInfoHelper.Instance.GetCustomerStoreId();

                // A null, empty or whitespace-only store id stops the call before any request,
                // returning the empty dictionary.
                if (string.IsNullOrWhiteSpace(retailerStoreID)) return productCoupons;

                // Duplicates are removed only for a non-empty list. Distinct keeps first
                // occurrences in order, so [5,3,5,7] becomes [5,3,7]. A null list is left as null
                // and serialized as null in the request.
                if (wdCodes != null && wdCodes.Count > 0)
                {
                    wdCodes = wdCodes.Distinct().ToList();
                }

                // The anonymous object's property names become the JSON keys RetailerID,
                // RetailerStoreID and WDCodes, so renaming them changes the request contract.
                var request = new
                {
                    RetailerID = HTTPStrings.JALVIRIO.BANNER_ID,
                    RetailerStoreID = retailerStoreID,
                    WDCodes = wdCodes
                };
                string serializeRequest = JsonConvert.SerializeObject(request);

                var content = new StringContent(serializeRequest, Encoding.UTF8, "application/json");
                var client = new FlurlClient(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);

                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL);

                // The request goes to GetCouponsByList on the product-search host with the
                // product-search token, matching GetProductDetails.
                var result = await client.Request("productsearch/GetCouponsByList")
                    .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                    .PostAsync(content);

                if (result.IsSuccessStatusCode)
                {
                    var responseJson = await result.Content.ReadAsStringAsync();
                    var productCouponList = JsonConvert.DeserializeObject<ProductCouponCollection>(responseJson);
                    // The response is wrapped in a ProductCouponCollection, and only its
                    // ProductWDCodes dictionary is handed back to the caller.
                    return productCouponList.ProductWDCodes;
                }

                return productCoupons;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while GetCouponsByWDCodes," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetCouponsByWDCodes");
                return productCoupons;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons , in the method GetCouponsByWDCodes -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetCouponsByWDCodes");
                return productCoupons;
            }
            catch (Exception ex)
            {
                // Adds the same diagnostic keys as the other methods before reporting and
                // returning the empty dictionary.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetCouponsByWDCodes");
                return productCoupons;
            }
        }

        /// <summary>
        /// GETs the pricing-type list from the shopping-list service and returns it, with an empty
        /// list as the fallback on every failure path.
        /// </summary>
        public async Task<List<PriceType>> GetSSLPriceTypes()
        {
            // Declared before the try so each catch can return it.
            var priceTypes = new List<PriceType>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.SSL_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                }
                else
                    return priceTypes;

                var client = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // The path follows the shopping-list pattern: ShoppingListService + route env +
                // /v1/pricingType/list, authenticated with the shopping-list access token.
                var result = await client.Request("ShoppingListService" + HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV + "/v1/pricingType/list")
                   .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                   .GetAsync();

                if (result.IsSuccessStatusCode)
                {
                    var resultantString = await result.Content.ReadAsStringAsync();
                    // On success, the fallback list is replaced by the parsed server list.
                    priceTypes = JsonConvert.DeserializeObject<List<PriceType>>(resultantString);
                    return priceTypes;
                }

                return priceTypes;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while Get Price types," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLPriceTypes");
                return priceTypes;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while Get GetSSLPriceTypes , in the method GetSSLPriceTypes -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLPriceTypes");
                return priceTypes;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetSSLPriceTypes");
                return priceTypes;
            }
        }
        
        /// <summary>
        /// Loads the member's "usuals" from the Recommendations API on the APIM host and returns
        /// the product list from the paged response. It returns an empty list on every failure
        /// path.
        /// </summary>
        public async Task<List<ProductResult>> GetMyUsuals()
        {
            // The fallback list is shared by the offline return, the store-id guard, a non-success
            // status and all catches.
            var productResults = new List<ProductResult>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.APIM_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                }
                else
                    return productResults;

                var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.APIM_BASE_URL);

                // The parse serves only as a guard that the store id is numeric; the query string
                // below uses the raw string returned by GetCustomerStoreId, not the parsed value.
                int storeid;
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeid))
                    return productResults;

                // Store and member ids are placed into the query by string interpolation, for
                // example Recommendations/GetMyUsuals?StoreID=42&MemberID=M7. This host uses its
                // own APIM header key and token rather than the shopping-list ones.
                var result = await client.Request($"Recommendations/GetMyUsuals?StoreID={CustomerInfoHelper.Instance.GetCustomerStoreId()}&MemberID={CustomerInfoHelper.Instance.GetCustomerMemberId()}")
                    .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                    .GetAsync();

                if (result.IsSuccessStatusCode)
                {
                    var responseJson = await result.Content.ReadAsStringAsync();
                    var plannedProducts = JsonConvert.DeserializeObject<PagedProductSearchResult>(responseJson);
                    // The null-conditional and null-coalescing operators together mean a null
                    // payload, or a payload with a null Result, still yields a new empty list
                    // instead of null.
                    return plannedProducts?.Result ?? new List<ProductResult>();
                }
                return productResults;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while Getting MyUsuals," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyUsuals");
                return productResults;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while updating Product , in the method GetMyUsuals -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyUsuals");
                return productResults;
            }
            catch (Exception ex)
            {
                // Here BaseServer is the APIM base URL, the same host that was probed and called.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyUsuals");
                return productResults;
            }
        }
        /// <summary>
        /// Mirrors GetMyUsuals but calls the GetMyDeals route: same connectivity probe, store-id
        /// guard, header, paging wrapper and empty-list fallbacks.
        /// </summary>
        public async Task<List<ProductResult>> GetMyDeals()
        {
            var productResults = new List<ProductResult>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable =
                        await ConnectivityHelper.IsServerReachableAndRunning(
                            HTTPStrings.JALVIRIO.APIM_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (isServerReachable == false)
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                }
                else
                    return productResults;

                var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (HTTPStrings.source == "qa")
                    client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.APIM_BASE_URL);

                // A store id that does not parse as an int returns the empty list before any
                // request is made.
                int storeid;
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeid))
                    return productResults;

                // Builds the same query shape as GetMyUsuals, for example
                // Recommendations/GetMyDeals?StoreID=42&MemberID=M7, from the raw customer values.
                var result = await client.Request($"Recommendations/GetMyDeals?StoreID={CustomerInfoHelper.Instance.GetCustomerStoreId()}&MemberID={CustomerInfoHelper.Instance.GetCustomerMemberId()}")
                    .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)?.AllowHttpStatus()
                    .GetAsync();

                if (result.IsSuccessStatusCode)
                {
                    var responseJson = await result.Content.ReadAsStringAsync();
                    var plannedProducts = JsonConvert.DeserializeObject<PagedProductSearchResult>(responseJson);
                    // Only the Result list of the paged wrapper is returned; a null wrapper or
                    // null Result becomes a new empty list.
                    return plannedProducts?.Result ?? new List<ProductResult>();
                }
                return productResults;
            }
            catch (InternetNotAvailableException ex)
            {
                Console.WriteLine("Internet Not available while Getting MyDeals," + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyDeals");
                return productResults;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while updating Product , in the method GetMyDeals -  with parameters -" + ex.ToString());
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyDeals");
                return productResults;
            }
            catch (Exception ex)
            {
                // Reports with the APIM base URL as BaseServer, matching the host this method
                // called.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetMyDeals");
                return productResults;
            }
        }
    }
}
