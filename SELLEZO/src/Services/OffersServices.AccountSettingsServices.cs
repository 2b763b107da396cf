using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class AccountSettingsServices
        {
            /// <summary>
            /// The customer data as the customer-info service takes it in encrypted_data: Base64 of
            /// the UTF-8 JSON of the dictionary.
            /// </summary>
            private static string GenerateEncryptedData(Dictionary<string, object> customerData)
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(customerData)));
            }
        }
    }
}
