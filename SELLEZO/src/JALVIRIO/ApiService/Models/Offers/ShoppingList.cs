/*
 * Full shopping list: extends ShoppingListRequest (list id, name, Coupon fields, error fields)
 * with audit stamps, a transaction id and the ItemDetail entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ShoppingList : ShoppingListRequest
    {
        [DataMemberAttribute(Name = "createDate", EmitDefaultValue = false)]
        public string CreateDate { get; set; }

        [DataMemberAttribute(Name = "createdUserId", EmitDefaultValue = false)]
        public string CreatedUserId { get; set; }

        [DataMemberAttribute(Name = "modifiedDate", EmitDefaultValue = false)]
        public string ModifiedDate { get; set; }

        [DataMemberAttribute(Name = "modifiedUserId", EmitDefaultValue = false)]
        public string ModifiedUserId { get; set; }

        /// <summary>
        /// The wire name ItemDetail starts with a capital letter, unlike the camel-case members
        /// around it, so clients must match that exact spelling.
        /// </summary>
        [DataMemberAttribute(Name = "ItemDetail", EmitDefaultValue = false)]
        public List<ItemDetail> ItemDetail { get; set; }

        [DataMemberAttribute(Name = "transactionId", EmitDefaultValue = false)]
        public string TransactionId { get; set; }

        /// <summary>
        /// new hides ShoppingListRequest's ErrorCode and ErrorDescription with separate properties
        /// of the same wire names, so a value set through a ShoppingListRequest reference is not
        /// seen through a ShoppingList reference, and the reverse.
        /// </summary>
        [DataMemberAttribute(Name = "errorCode", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public new string ErrorCode { get; set; }

        [DataMemberAttribute(Name = "errorDescription", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public new string ErrorDescription { get; set; }
    }
}
