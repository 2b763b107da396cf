/*
 * Data contract for a shopping list request. It holds envelope fields (transaction, email, app
 * code and version), a list id, sort settings, an item id, and a nested ItemDetail from the API
 * offer models. Null members are omitted from the serialized output because EmitDefaultValue is
 * false. The class has no access modifier, so it is internal to its assembly.
 */
using JALVIRIO.ApiService.Models.Offers;
using System.Runtime.Serialization;

namespace SELLEZO.Helpers.JALVIRIO
{
    [DataContract]
    class ShoppingListItem
    {
        public ShoppingListItem()
        {
        }
        [DataMember(Name = "transactionID", EmitDefaultValue = false)]
        public string TransactionId
        {
            get;
            set;
        }  
        [DataMember(Name = "emailAddress", EmitDefaultValue = false)]
        public string EmailAddress
        {
            get;
            set;
        }
        [DataMember(Name = "listID", EmitDefaultValue = false)]
        public string ListID
        {
            get;
            set;
        }
        [DataMember(Name = "crcNumber", EmitDefaultValue = false)]
        public string CRCNumber
        {
            get;
            set;
        }
        [DataMember(Name = "appCode", EmitDefaultValue = false)]
        public string AppCode
        {
            get;
            set;
        }
        [DataMember(Name = "appVer", EmitDefaultValue = false)]
        public string AppVer
        {
            get;
            set;
        }
        /// <summary>
        /// The keys are the lower-case sortby and sortorder, so property casing does not carry over
        /// to the output.
        /// </summary>
        [DataMember(Name = "sortby", EmitDefaultValue = false)]
        public string SortBy
        {
            get;
            set;
        }
        [DataMember(Name = "sortorder", EmitDefaultValue = false)]
        public string SortOrder
        {
            get;
            set;
        }
        [DataMember(Name = "itemId", EmitDefaultValue = false)]
        public string ItemID
        {
            get;
            set;
        }
        [DataMember(Name = "itemDetail", EmitDefaultValue = false)]
        public ItemDetail ItemDetail
        {
            get;
            set;
        }
    }
}
