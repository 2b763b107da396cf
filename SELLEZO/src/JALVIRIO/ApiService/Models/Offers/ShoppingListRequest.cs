/*
 * Identifies a shopping list by id and name, inheriting Coupon's fields, and carries an error code
 * and description that are omitted when null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ShoppingListRequest : Coupon
    {
        [DataMemberAttribute(Name = "listId", EmitDefaultValue = false)]
        public string ListId { get; set; }

        [DataMemberAttribute(Name = "listName", EmitDefaultValue = false)]
        public string ListName { get; set; }

        /// <summary>
        /// ShoppingList redeclares both error members with new, so which storage is read depends on
        /// the static type of the reference used.
        /// </summary>
        [DataMemberAttribute(Name = "errorCode", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }

        [DataMemberAttribute(Name = "errorDescription", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorDescription { get; set; }
    }
}
