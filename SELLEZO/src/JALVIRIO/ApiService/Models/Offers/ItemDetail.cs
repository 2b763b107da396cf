/*
 * Describes one entry in ShoppingList.ItemDetail: the item's name, value and quantity, its linked
 * offer, product, hierarchy and custom attributes, audit stamps and a per-item error. Several C#
 * names differ from their wire names, so any mapping must go through the DataMember names rather
 * than the property names.
 */
using System.Runtime.Serialization;


namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ItemDetail
    {
        [DataMemberAttribute(Name = "transactionId", EmitDefaultValue = false)]
        public string TransactionId { get; set; }

        /// <summary>
        /// Nested objects are written as child objects and dropped entirely when null, so an item
        /// without an offer or product just lacks those members.
        /// </summary>
        [DataMemberAttribute(Name = "customAttributes", EmitDefaultValue = false)]
        public CustomAttributes CustomAttributes { get; set; }

        [DataMemberAttribute(Name = "hierarchy", EmitDefaultValue = false)]
        public Hierarchy Hierarchy { get; set; }

        [DataMemberAttribute(Name = "offer", EmitDefaultValue = false)]
        public Offers Offer { get; set; }

        [DataMemberAttribute(Name = "product", EmitDefaultValue = false)]
        public Product Product { get; set; }

        /// <summary>
        /// Value and Quantity are strings, not numbers; nothing here checks or parses their format.
        /// </summary>
        [DataMemberAttribute(Name = "itemValue", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMemberAttribute(Name = "itemQuantity", EmitDefaultValue = false)]
        public string Quantity { get; set; }

        /// <summary>
        /// Count is a non-nullable int with EmitDefaultValue=false, so 0 is omitted and reads back
        /// as 0 when absent, while 3 is written as count: 3.
        /// </summary>
        [DataMemberAttribute(Name = "count", EmitDefaultValue = false)]
        public int Count { get; set; }

        /// <summary>
        /// The error fields ignore nulls in Json.NET as well, so an item with no error carries no
        /// errorCode or errorDescription.
        /// </summary>
        [DataMemberAttribute(Name = "errorCode", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }

        [DataMemberAttribute(Name = "itemName", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMemberAttribute(Name = "modifiedUserId", EmitDefaultValue = false)]
        public string ModifiedUserId { get; set; }

        [DataMemberAttribute(Name = "modifiedDate", EmitDefaultValue = false)]
        public string ModifiedDate { get; set; }

        [DataMemberAttribute(Name = "createdUserId", EmitDefaultValue = false)]
        public string CreatedUserId { get; set; }

        [DataMemberAttribute(Name = "createDate", EmitDefaultValue = false)]
        public string CreateDate { get; set; }

        /// <summary>
        /// UserId travels as userCode, Id as itemId and ParentListId as parent; renaming a property
        /// leaves the wire format unchanged, but changing a Name string breaks it.
        /// </summary>
        [DataMemberAttribute(Name = "userCode", EmitDefaultValue = false)]
        public string UserId { get; set; }

        [DataMemberAttribute(Name = "itemId", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMemberAttribute(Name = "parent", EmitDefaultValue = false)]
        public string ParentListId { get; set; }

        [DataMemberAttribute(Name = "errorDescription", EmitDefaultValue = false)]
        [Newtonsoft.Json.JsonPropertyAttribute(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorDescription { get; set; }
    }
}
