/*
 * Pair of product image references held in Product.ProdImage; Image1 and Image2 travel as
 * productImage1 and productImage2, and null entries are dropped.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Image
    {
        [DataMemberAttribute(Name = "productImage1", EmitDefaultValue = false)]
        public string Image1 { get; set; }

        [DataMemberAttribute(Name = "productImage2", EmitDefaultValue = false)]
        public string Image2 { get; set; }
    }
}
