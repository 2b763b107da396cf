/*
 * Groups plain data classes for adding and deleting deals. Send and Q_Send carry an offer to add,
 * keyed by offerId or offerCode, and AdHocSend carries a free-form item. Response and DeleteResult
 * wrap the results of an add or a delete. The classes only hold values, filled by serialization or
 * by calling code.
 */
using Newtonsoft.Json;

namespace SELLEZO
{
    public class AddDeleteDealsModel
    {
        public AddDeleteDealsModel() { }
        public class Send
        {
            public string offerId { get; set; }
            public string crossout { get; set; }
            public string quantity { get; set; }
            public string storeCodes { get; set; }
            public string source { get; set; }

            /// <summary>
            /// Joins all five fields into one line, and a null field adds nothing: offerId "7" with
            /// the rest null gives "Offer Id:7 crossout:  quantity:  storeCodes:  source: ".
            /// </summary>
            public override string ToString()
            {
                return "Offer Id:" + this.offerId + " crossout: " + this.crossout + " quantity: " + this.quantity + " storeCodes: " + this.storeCodes + " source: "+ source;
            }
        }

        public class ItemResult
        {
            public string success { get; set; }
            public string itemId { get; set; }
            public string listId { get; set; }

        }
        public class Response
        {
            public ItemResult ItemResult { get; set; }

        }

        public class DeleteItemResult
        {
            public string success { get; set; }
        }
        public class DeleteResult
        {
            public DeleteItemResult deleteItemResult { get; set; }
        }

        public class AdHocSend
        {
            public string name { get; set; }
            public int itemQuantity { get; set; }
            public string category { get; set; }
            public string source { get; set; }
            public string itemId { get; set; }
        }

        public class Q_Send
        {
            public string offerCode { get; set; }
            public string crossout { get; set; }
            public string quantity { get; set; }
            /// <summary>
            /// Unlike Send, storeCodes here is a nullable int, so ToString prints nothing for it
            /// when unset.
            /// </summary>
            public int? storeCodes { get; set; }
            public string source { get; set; }

            public override string ToString()
            {
                return "Offer Code:" + this.offerCode + " crossout: " + this.crossout + " quantity: " + this.quantity + " storeCodes: " + this.storeCodes + " source: " + source;
            }
        }
    }
}
