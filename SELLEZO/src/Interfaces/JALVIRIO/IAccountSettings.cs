using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Interfaces.JALVIRIO
{
    /// <summary>
    /// The account settings calls of the mobile-first service: saving and searching the mobile
    /// customer record, and saving the customer.
    /// </summary>
    public interface IAccountSettings
    {
        Task<AzureCustomerSaveResponse> SaveMobileCustomerInfo(bool isSavePin, bool isSavePassword, Dictionary<string, object> saveCustomerData);
        Task<AzureCustomerSaveResponse> SearchMobileCustomerInfo(string aMemberIDData);
        Task<GetCustomerResponseV3> SaveCustomerInfo(bool isSavePin, bool isSavePassword, Dictionary<string, object> saveCustomerData);
    }
}
