/*
 * Wraps seven calls to the shopping-list service's product and favorite endpoints in async methods
 * that report failures through ErrorHelper and hand back false or an empty list instead of
 * rethrowing. Each method runs the same sequence. It checks device connectivity and probes the
 * base server with a timeout. It then builds a FlurlClient on HTTPStrings.JALVIRIO.SSL_BASE_URL,
 * swapped through UpdateClientForQAEnv when HTTPStrings.source is "qa", and sends one request
 * carrying the access-token header. The member id from CustomerInfoHelper.Instance ends every
 * route, and some calls also need the customer's store id. Results collapse to a bool, or to a
 * list that is empty on failure, so callers cannot tell a failed call from an empty answer.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Settings;
using System;
using Newtonsoft.Json;
using Flurl.Http;


namespace SELLEZO.Services
{
    public partial class RestServices
    {
        
        /// <summary>
        /// Posts the given products as one JSON array to the addMultiple product route of a
        /// shopping list and returns true only when the server answers with a 2xx status. A false
        /// result covers being offline, a store id that does not parse as an integer, a non-success
        /// status and any exception. The offline and store id cases return without a request or a
        /// report.
        /// </summary>
        public async Task<bool> AddMultipleProductsToShoppingList(string shoppingListId, List<Product> products) {
            try
            {
                // When the device reports no connection, the method returns false straight away,
                // without probing the server or reporting an error.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the base server on its port with the shared timeout before any
                    // request is built. An unreachable server is turned into a
                    // ServerNotReachableException so that it lands in its own catch below and is
                    // logged and reported there.
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return false;
                }

                // The whole list goes in a single body, so the server receives every product in
                // one call; an empty list is sent as [] rather than skipped.
                var json = JsonConvert.SerializeObject(products);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                // A new client is created for each call and then replaced by whatever
                // UpdateClientForQAEnv returns when the configured source is exactly "qa". The
                // comparison is case-sensitive, so "QA" keeps the plain client.
                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                int storeId;
                // The store id is read as a string and must parse as an Int32: "42" or " 42" go
                // through, while null or "12a" make the method return false before any request.
                // This check runs after the reachability probe, so a probe still happens when the
                // store id is missing.
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId)) {
                    //Store Id is not available
                    return false;
                }

                // The shopping list id and member id are concatenated into the path as given. For
                // list "L1", member "M7" and store 42, the route after the service prefix is
                // /v1/product/addMultiple/L1/M7?store_id=42. The header key and token both come
                // from HTTPStrings.JALVIRIO.
                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/product/addMultiple/" + shoppingListId + "/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .SetQueryParam("store_id", storeId)
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .PostAsync(content);

                // Any 2xx status counts as success, and the response body is never read. Whether
                // Flurl hands back an error status or throws for it, the caller receives false; a
                // thrown one also passes through the general catch and is reported.
                if (response.IsSuccessStatusCode) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                // Logs to the console before reporting; the last argument to ReportError is this
                // method's name.
                Console.WriteLine("Internet Not available while creating ShoppingList," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "AddMultipleProductsToShoppingList");
                return false;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while updating ShoppingList , in the method AddMultipleProductsToShoppingList -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "AddMultipleProductsToShoppingList");
                return false;
            }
            catch (Exception ex)
            {
                // Before reporting, the base URL and the device token, device id and application
                // id from ApplicationSettings are added to the exception's Data dictionary. That
                // way they travel with the exception object handed to ErrorHelper.ReportError.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "AddMultipleProductsToShoppingList");
                return false;
            }



        }

        /// <summary>
        /// Follows the same sequence as AddMultipleProductsToShoppingList, but posts the products
        /// to the updateMultiple route of the shopping list. It returns true only for a 2xx answer;
        /// offline and an unparsable store id return false without a request or a report.
        /// </summary>
        public async Task<bool> UpdateMultipleProductsToShoppingList(string shoppingListId, List<Product> products)
        {
            try
            {
                // Offline again means an immediate false, with no probe and no report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return false;
                }

                var json = JsonConvert.SerializeObject(products);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                int storeId;
                // Same store id rule as the add call: the id must parse as an integer or the
                // method returns false, after the reachability probe has already run.
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId))
                {
                    //Store Id is not available
                    return false;
                }

                // For list "L1", member "M7" and store 42, the path ends in
                // /v1/product/updateMultiple/L1/M7?store_id=42, and the serialized products go in
                // the POST body.
                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/product/updateMultiple/" + shoppingListId + "/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .SetQueryParam("store_id", storeId)
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .PostAsync(content);

                // Only a 2xx status gives true; the body of the answer is ignored.
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while creating ShoppingList," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "UpdateMultipleProductsToShoppingList");
                return false;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while updating ShoppingList , in the method UpdateMultipleProductsToShoppingList -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "UpdateMultipleProductsToShoppingList");
                return false;
            }
            catch (Exception ex)
            {
                // Mirrors the add call: server and device context are attached to Data, and the
                // exception is reported under this method's name before false is returned.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "UpdateMultipleProductsToShoppingList");
                return false;
            }
        }

        /// <summary>
        /// Fetches the products of one shopping list for the current member. The list starts empty
        /// and is returned as it stands on every failure path, so offline, a non-success status and
        /// any exception all yield an empty list. Unlike the add and update calls, no store id is
        /// read or sent.
        /// </summary>
        public async Task<List<Product>> GetProducts(string shoppingListId)
        {
            // Created up front so that each catch block can return it. If deserialization throws,
            // the assignment below never happens and the caller gets this empty list.
            List<Product> productList = new List<Product>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    // Offline returns the still-empty list without a probe or a report.
                    return productList;
                }

                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // A GET to /v1/product/list/L1/M7 for list "L1" and member "M7", with only the
                // access-token header and no query string.
                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/product/list/" + shoppingListId + "/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .GetAsync();

                if (response.IsSuccessStatusCode)
                {
                    // The body is read only on a 2xx status and deserialized as a JSON array of
                    // Product. Newtonsoft turns a body of null into a null reference, which is
                    // then returned in place of the empty list.
                    string result = await response.Content.ReadAsStringAsync();
                    productList = JsonConvert.DeserializeObject<List<Product>>(result);
                    return productList;
                }
                else
                {
                    return productList;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while Get Products," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "GetProducts");
                return productList;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while Get Product List , in the method GetProducts -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "GetProducts");
                return productList;
            }
            catch (Exception ex)
            {
                // Any exception arrives here before productList is reassigned, so after the
                // context is attached and reported, the list handed back is the empty one created
                // above.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetProducts");
                return productList;
            }
        }

        /// <summary>
        /// Sends the given products as favorites for the current member with an HTTP PUT to the
        /// favorite add route, returning true only on a 2xx status. No store id is read, so this
        /// call goes ahead whatever the customer's store id holds.
        /// </summary>
        public async Task<bool> AddFavorite(List<Product> favoriteproducts)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException("Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return false;
                }

                // The favorites go in one JSON array body. For member "M7", the target is
                // /v1/favorite/add/M7 with no query string.
                var json = JsonConvert.SerializeObject(favoriteproducts);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/favorite/add/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .PutAsync(content);

                // The response body is ignored; false covers a non-success status as well as the
                // offline and exception paths.
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while Add Favorites," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "AddFavorite");
                return false;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while Add Favorites , in the method AddFavorite -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "AddFavorite");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "AddFavorite");
                return false;
            }

        }

        /// <summary>
        /// Loads the current member's favorites for their store as a list of Favorite. As with
        /// GetProducts, the list starts empty and comes back empty when offline, when the store id
        /// does not parse, on a non-success status and on any exception.
        /// </summary>
        public async Task<List<Favorite>> GetFavorites()
        {
            List<Favorite> favoriteList = new List<Favorite>();
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    // Offline hands back the empty list without probing the server or reporting.
                    return favoriteList;
                }

                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // The store id gate here returns the empty list instead of false, and again only
                // after the reachability probe has run.
                int storeId;
                if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId))
                {
                    //Store Id is not available
                    return favoriteList;
                }

                // The path keeps a trailing slash after the member id, so member "M7" at store 42
                // gives /v1/favorite/list/M7/?store_id=42.
                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/favorite/list/" + CustomerInfoHelper.Instance.GetCustomerMemberId() + "/")
                .SetQueryParam("store_id", storeId)
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .GetAsync();

                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    // The body is deserialized as a JSON array of Favorite, a different model from
                    // the Product items that AddFavorite sends. A null body returns null rather
                    // than the empty list.
                    favoriteList = JsonConvert.DeserializeObject<List<Favorite>>(result);
                    return favoriteList;
                }
                else
                {
                    return favoriteList;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while Get Favorties," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "GetFavorites");
                return favoriteList;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while Get Favorites , in the method GetFavorites -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "GetFavorites");
                return favoriteList;
            }
            catch (Exception ex)
            {
                // Exceptions are enriched with server and device context and reported under this
                // method's name; the list returned is still the empty one created above.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "GetFavorites");
                return favoriteList;
            }
        }

        /// <summary>
        /// Deletes one favorite for the current member with an HTTP DELETE and no body, returning
        /// true only on a 2xx status. Favorite "F3" for member "M7" targets
        /// /v1/favorite/delete/F3/M7, and no store id is read.
        /// </summary>
        public async Task<bool> RemoveFavorite(string favoriteId)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    // Offline returns false with no probe and no report.
                    return false;
                }

                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/favorite/delete/" + favoriteId + "/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .DeleteAsync();

                // Offline, non-success and exception paths all return false, so a refused delete
                // looks the same to the caller as a network problem.
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while Removing favorite," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "RemoveFavorite");
                return false;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while removing favorite , in the method RemoveFavorite -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "RemoveFavorite");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "RemoveFavorite");
                return false;
            }
        }

        /// <summary>
        /// Removes several favorites in one request by posting their ids as a JSON array to the
        /// favorite update route of the current member. It returns true only on a 2xx status, and
        /// false when offline, on any other status or on any exception.
        /// </summary>
        public async Task<bool> RemoveFavorites(List<string> favoriteIds)
        {            
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverIsReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverIsReachableAndRunning)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return false;
                }

                // The ids are serialized as plain strings, so ids "F1" and "F2" become the body
                // ["F1","F2"]. An empty list still sends [] and a request is made.
                var json = JsonConvert.SerializeObject(favoriteIds);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

                if (HTTPStrings.source == "qa")
                    flurlClient = UpdateClientForQAEnv(flurlClient, HTTPStrings.JALVIRIO.SSL_BASE_URL);

                // Unlike RemoveFavorite, this uses POST and puts only the member id in the path:
                // /v1/favorite/update/M7 for member "M7", with no store id.
                var response = await flurlClient.Request($"ShoppingListService{HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV}" + "/v1/favorite/update/" + CustomerInfoHelper.Instance.GetCustomerMemberId())
                .WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN)
                .AllowHttpStatus()
                .PostAsync(content);

                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException inae)
            {
                Console.WriteLine("Internet Not available while Removing favorites," + inae.ToString());
                ErrorHelper.ReportError(inae, false, "", "", false, "RemoveFavorites");
                return false;
            }
            catch (ServerNotReachableException snre)
            {
                Console.WriteLine("Server Not reachable while removing favorites , in the method RemoveFavorites -  with parameters -" + snre.ToString());
                ErrorHelper.ReportError(snre, false, "", "", false, "RemoveFavorites");
                return false;
            }
            catch (Exception ex)
            {
                // The same server and device context is attached as in the other calls, and the
                // exception is reported under this method's name before false is returned.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "RemoveFavorites");
                return false;
            }
        }
    }
}
