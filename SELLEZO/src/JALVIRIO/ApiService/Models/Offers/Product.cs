/*
 * Product record linked from an item detail, deriving through ProductInfo from Coupon so it also
 * carries the serialized AccessToken and AppId. Its one piece of logic normalizes the UPC on
 * assignment: the setter trims and pads, and the getter hands back the stored result. The rest are
 * string descriptors plus a Hierarchy and a list of Image entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Product : ProductInfo
    {
        /// <summary>
        /// Backing storage for UniversalProdCode; a private auto-property without DataMember, so it
        /// is never serialized on its own.
        /// </summary>
        private String upc { get; set; }



        [DataMemberAttribute(Name = "upc", EmitDefaultValue = false)]
        public string UniversalProdCode
        {
            // The getter returns the normalized value, so assigning it back drops another
            // character: "00001234567890" becomes "00000123456789".
            get { return upc; }

            // Deserialization goes through this setter too, so values read from JSON or XML arrive
            // already normalized.
            set
            {
                upc = value;
                // null and "" are stored as they are, which also keeps Remove from being called
                // with index -1 on an empty string, where it would throw.
                if (!string.IsNullOrEmpty(upc))
                {
                    // Drops the last character, then left-pads with zeros to 14: "012345678905"
                    // becomes "01234567890" then "00001234567890"; "7" becomes fourteen zeros, and
                    // input over 15 characters stays longer than 14 because PadLeft never
                    // truncates.
                    upc = upc.Remove(upc.Length - 1);
                    upc = upc.PadLeft(14, '0');
                }
            }
        }

        [DataMemberAttribute(Name = "plu", EmitDefaultValue = false)]
        public string PriceLookupCode { get; set; }

        [DataMemberAttribute(Name = "productName", EmitDefaultValue = false)]
        public string ProdName { get; set; }

        [DataMemberAttribute(Name = "productDescriptionShort", EmitDefaultValue = false)]
        public string PodShortDesc { get; set; }

        [DataMemberAttribute(Name = "productDescriptionLong", EmitDefaultValue = false)]
        public string ProdLongDesc { get; set; }

        [DataMemberAttribute(Name = "productStatus", EmitDefaultValue = false)]
        public string ProdStatus { get; set; }

        [DataMemberAttribute(Name = "productColor", EmitDefaultValue = false)]
        public string ProdColor { get; set; }

        [DataMemberAttribute(Name = "productSize", EmitDefaultValue = false)]
        public string ProdSize { get; set; }

        [DataMemberAttribute(Name = "packageSize", EmitDefaultValue = false)]
        public string PackageSize { get; set; }

        /// <summary>
        /// The regular price is a string; no currency or number parsing happens here.
        /// </summary>
        [DataMemberAttribute(Name = "regularPriceAmount", EmitDefaultValue = false)]
        public string RegularPriceAmt { get; set; }

        [DataMemberAttribute(Name = "brandName", EmitDefaultValue = false)]
        public string BrandName { get; set; }

        [DataMemberAttribute(Name = "manufacturerName", EmitDefaultValue = false)]
        public string ManufacturerName { get; set; }

        [DataMemberAttribute(Name = "vendorName", EmitDefaultValue = false)]
        public string VendorName { get; set; }

        [DataMemberAttribute(Name = "taxableFlag", EmitDefaultValue = false)]
        public string TaxableFlag { get; set; }

        [DataMemberAttribute(Name = "familyCode", EmitDefaultValue = false)]
        public string FamilyCode { get; set; }

        [DataMemberAttribute(Name = "hierarchy", EmitDefaultValue = false)]
        public Hierarchy Hieararchy { get; set; }

        /// <summary>
        /// A product can have several Image entries, each with two references; a null list is
        /// omitted.
        /// </summary>
        [DataMemberAttribute(Name = "productImage", EmitDefaultValue = false)]
        public System.Collections.Generic.List<Image> ProdImage { get; set; }

        [DataMemberAttribute(Name = "ingredients", EmitDefaultValue = false)]
        public string Ingredients { get; set; }

        [DataMemberAttribute(Name = "discontinuedDate", EmitDefaultValue = false)]
        public string DiscontinuedDate { get; set; }
    }
}
